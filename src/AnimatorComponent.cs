/// <summary>
/// Empty framework component, found through GameBase.GetComponent once its inherited Awake has run.
/// </summary>
public class AnimatorComponent : GameFrameworkComponent
{
}

/// <summary>
/// Empty framework component; the inherited Awake registers it with GameBase.
/// </summary>
public class AnimationCurveComponent : GameFrameworkComponent
{
}

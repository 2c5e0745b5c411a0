public class Constant
{
    /// <summary>
    /// Story scenes in play order; plot i plays in scene i + 1.
    /// </summary>
    public enum Scene
    {
        none,
        lifadian,
        lifajie,
        jiuloujie,
        xiulijie,
        xiaoxuelu,
        caihuadi,
        hean,
    }
}

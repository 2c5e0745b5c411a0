// Stand-in for Unity's AsyncOperation of a scene load: progress stays at 0.9 until
// allowSceneActivation, then the host's scene is built on a later frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; } = 0.9f;
        public bool isDone { get; internal set; }
    }
}

// Stand-in for Unity's AnimatorStateInfo: the current clip's name and normalized time.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return state == name;
        }
    }
}

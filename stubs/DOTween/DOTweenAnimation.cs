// Stand-in for DOTween (DG.Tweening): DOTweenAnimation, a tween set up on a GameObject and replayed.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// The host sets the fields; nothing plays until DORestart, which kills the previous run, puts
    /// the transform back at the local position it had on the first DORestart and plays again.
    /// LocalMove moves the local position to endValue; ShakePosition shakes it around the start
    /// by up to endValue on each axis, dying down to the start by the end.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType
        {
            LocalMove,
            ShakePosition
        }

        public AnimationType animationType;
        public float duration = 1f;
        public Vector3 endValue;
        public int loops = 1;
        public Ease easeType = Ease.OutQuad;

        Tween tween;
        bool hasStart;
        Vector3 start;

        public void DORestart()
        {
            tween.Kill();
            Transform t = transform;
            if (!hasStart)
            {
                start = t.localPosition;
                hasStart = true;
            }
            t.localPosition = start;
            Vector3 from = start;
            Vector3 to = endValue;
            if (animationType == AnimationType.LocalMove)
            {
                tween = new ValueTweener<Vector3>(t, () => from, p => t.localPosition = p, to, duration, DOTween.Lerp);
            }
            else
            {
                tween = new ValueTweener<float>(t, () => 0f, p =>
                {
                    float wave = (1f - p) * (float)Math.Sin(p * 20 * Math.PI);
                    float wave2 = (1f - p) * (float)Math.Cos(p * 20 * Math.PI);
                    t.localPosition = from + new Vector3(to.x * wave, to.y * wave2, to.z * wave);
                }, 1f, duration, DOTween.Lerp);
            }
            tween.SetLoops(loops).SetEase(easeType);
        }
    }
}

// Stand-in for DOTween (DG.Tweening): the chainable settings (ease, delay, loops, callbacks, look-at).
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>OutQuad is the default ease of a new tween.</summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutQuad
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.curve = null;
            return t;
        }

        /// <summary>The curve is evaluated over 0..1 of each loop; a null curve keeps the ease.</summary>
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween
        {
            t.curve = curve;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>loops = -1 repeats forever (OnComplete then never runs).</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Turns the transform (localEulerAngles.z) toward the path point lookAhead (0..1) ahead.</summary>
        public static PathTweener SetLookAt(this PathTweener t, float lookAhead)
        {
            t.lookAhead = lookAhead;
            return t;
        }
    }
}

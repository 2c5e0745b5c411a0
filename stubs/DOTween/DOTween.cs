// Stand-in for DOTween (DG.Tweening): the tween list that the frame loop steps, and DOTween.To.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener<float>(null, getter, setter, endValue, duration, Lerp);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(null, getter, setter, endValue, duration, Lerp);
        }

        internal static void Add(Tween tween)
        {
            tweens.Add(tween);
        }

        /// <summary>
        /// Called by the engine once per frame, after coroutines and before LateUpdate. Tweens made
        /// during this step (in callbacks) are started with no time passed, so that a zero
        /// duration lands at once; killed tweens are dropped at the end.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<Tween> list = tweens;
            int count = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Advance(i < count ? deltaTime : 0f);
            }
            tweens.RemoveAll(t => !t.active);
        }

        /// <summary>Drops every tween (the engine's reset between runs).</summary>
        internal static void Clear()
        {
            foreach (Tween t in tweens)
            {
                t.active = false;
            }
            tweens = new List<Tween>();
        }

        internal static float Lerp(float a, float b, float e)
        {
            return a + (b - a) * e;
        }

        internal static int Lerp(int a, int b, float e)
        {
            return (int)Math.Round(a + (b - a) * (double)e);
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return a + (b - a) * e;
        }

        internal static Color Lerp(Color a, Color b, float e)
        {
            return new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));
        }
    }
}

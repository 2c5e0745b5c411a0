// Stand-in for DOTween (DG.Tweening): the tween classes, their timing, easing and loops.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T pNewValue);

    /// <summary>
    /// A running tween. It registers itself when made, waits out its delay, reads its start value
    /// on the first step after the delay, then moves toward its end value with the frame time.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool active = true;
        bool started;
        float elapsed;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Add(this);
        }

        /// <summary>Reads the start value from the target.</summary>
        internal abstract void Begin();

        /// <summary>Sets the target to the eased position e (0 = start, 1 = end).</summary>
        internal abstract void Apply(float e);

        bool TargetGone
        {
            get { return !ReferenceEquals(target, null) && !target; }
        }

        internal void Advance(float deltaTime)
        {
            if (!active)
            {
                return;
            }
            if (TargetGone)
            {
                active = false;
                return;
            }
            if (delay > 0f)
            {
                delay -= deltaTime;
                if (delay > 0f)
                {
                    return;
                }
                deltaTime = -delay;
                delay = 0f;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += deltaTime;
            if (duration <= 0f || (loops >= 0 && elapsed >= duration * Math.Max(loops, 1)))
            {
                Complete();
                return;
            }
            int done = (int)(elapsed / duration);
            Apply(Evaluate((elapsed - done * duration) / duration));
            onUpdate?.Invoke();
        }

        /// <summary>Lands on the end of the last loop, then calls OnUpdate and OnComplete.</summary>
        internal void Complete()
        {
            if (!active)
            {
                return;
            }
            active = false;
            if (TargetGone)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            Apply(Evaluate(1f));
            onUpdate?.Invoke();
            onComplete?.Invoke();
        }

        float Evaluate(float p)
        {
            if (curve != null)
            {
                return curve.Evaluate(p);
            }
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutQuad:
                    return p * (2f - p);
                default:
                    return p;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration)
        {
        }
    }

    /// <summary>Tweens one value of type T through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T end;
        readonly Func<T, T, float, T> lerp;
        T start;

        internal ValueTweener(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration,
            Func<T, T, float, T> lerp) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.lerp = lerp;
        }

        internal override void Begin()
        {
            start = getter();
        }

        internal override void Apply(float e)
        {
            setter(lerp(start, end, e));
        }
    }

    /// <summary>
    /// Moves a transform's world position along straight lines from where it stands through the
    /// path's points, at an even speed; with SetLookAt it also turns toward the point ahead.
    /// </summary>
    public sealed class PathTweener : Tweener
    {
        readonly Transform transform;
        readonly Vector3[] waypoints;
        Vector3[] points;
        float[] lengths;
        internal float lookAhead = -1f;

        internal PathTweener(Transform transform, Vector3[] waypoints, float duration) : base(transform, duration)
        {
            this.transform = transform;
            this.waypoints = (Vector3[])waypoints.Clone();
        }

        internal override void Begin()
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = transform.position;
            Array.Copy(waypoints, 0, points, 1, waypoints.Length);
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
            {
                lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
            }
        }

        internal override void Apply(float e)
        {
            Vector3 pos = PointAt(e);
            transform.position = pos;
            if (lookAhead < 0f)
            {
                return;
            }
            // Near the end the direction is that of the path's last lookAhead stretch.
            float from = Math.Min(e, 1f - lookAhead);
            Vector3 dir = PointAt(from + lookAhead) - PointAt(from);
            if (dir.x != 0f || dir.y != 0f)
            {
                Vector3 angles = transform.localEulerAngles;
                transform.localEulerAngles = new Vector3(angles.x, angles.y, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
            }
        }

        Vector3 PointAt(float p)
        {
            int last = points.Length - 1;
            float d = Mathf.Clamp01(p) * lengths[last];
            for (int i = 1; i <= last; i++)
            {
                float segment = lengths[i] - lengths[i - 1];
                if (d <= lengths[i] && segment > 0f)
                {
                    return Vector3.Lerp(points[i - 1], points[i], (d - lengths[i - 1]) / segment);
                }
            }
            return points[last];
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween where it is.</summary>
        public static void Kill(this Tween t)
        {
            if (t == null)
            {
                return;
            }
            t.active = false;
        }
    }
}

// Stand-in for DOTween (DG.Tweening): the DOFade/DOColor/DOFillAmount/DOLocalMove/DOPath shortcuts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>The stand-in's path is straight lines between the points, whatever the type.</summary>
    public enum PathType
    {
        /// <summary>
        /// DOTween also has Linear and CubicBezier path types; this stub defines only CatmullRom.
        /// </summary>
        CatmullRom
    }

    public enum PathMode
    {
        /// <summary>
        /// DOTween also defines Ignore, Full3D and Sidescroller2D modes; this stub has only
        /// TopDown2D.
        /// </summary>
        TopDown2D
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a,
                a => target.color = WithAlpha(target.color, a), endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.color.a,
                a => target.color = WithAlpha(target.color, a), endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.alpha, a => target.alpha = a, endValue, duration,
                DOTween.Lerp);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new ValueTweener<Color>(target, () => target.color, c => target.color = c, endValue, duration,
                DOTween.Lerp);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.fillAmount, f => target.fillAmount = f, endValue,
                duration, DOTween.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new ValueTweener<Vector3>(target, () => target.localPosition, p => target.localPosition = p,
                endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new ValueTweener<float>(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, DOTween.Lerp);
        }

        /// <summary>Moves the world position from where it stands through the points.</summary>
        public static PathTweener DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType, PathMode pathMode)
        {
            // pathType and pathMode are ignored here, whereas in DOTween CatmullRom curves through
            // the points and the path mode decides how SetLookAt turns the target.
            return new PathTweener(target, path, duration);
        }

        static Color WithAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }
    }
}

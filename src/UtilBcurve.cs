/*
 * Moves a transform along a Bezier curve built from one or two control points, sampled into ten
 * points and passed to DOTween as a Catmull-Rom path.
 */
using DG.Tweening;
using UnityEngine;

public static class UtilBcurve
{
    public const float t = 0.1f;

    public static Tween CurveMove(this Transform tf, Vector3 startPos, Vector3 endPos, Vector3[] curvePoint,
        float duration)
    {
        // 1 / 0.1 gives 10 samples, at t = 0.1, 0.2 … 1.0; the start position is not sampled, and
        // the last sample equals endPos.
        var array = new Vector3[System.Convert.ToInt16(1 / t)];
        if (curvePoint.Length == 1)
        {
            for (var i = 0; i < array.Length; i++)
                array[i] = OnePoint((i + 1) * t, startPos, curvePoint[0], endPos);
        }
        else if (curvePoint.Length == 2)
        {
            for (var i = 0; i < array.Length; i++)
                array[i] = TwoPoint((i + 1) * t, startPos, curvePoint[0], curvePoint[1], endPos);
        }

        return tf.DOPath(array, duration, PathType.CatmullRom, PathMode.TopDown2D).SetLookAt(t);
    }

    /// <summary>
    /// Quadratic Bezier: at t = 0.5 the weights are 0.25, 0.5 and 0.25.
    /// </summary>
    public static Vector3 OnePoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        return (1 - t) * (1 - t) * p0 + 2 * t * (1 - t) * p1 + t * t * p2;
    }

    /// <summary>
    /// Cubic Bezier: at t = 0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
    /// </summary>
    public static Vector3 TwoPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        return (1 - t) * (1 - t) * (1 - t) * p0 + 3 * t * (1 - t) * (1 - t) * p1 + 3 * t * t * (1 - t) * p2 +
               t * t * t * p3;
    }
}

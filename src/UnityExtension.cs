/*
 * Extension helpers that change one axis of a transform's local position or scale, or fetch a
 * component and add it when it is missing.
 */
using UnityEngine;

public static class UnityExtension
{
    public static void SetLocalPositionX(this Transform transform, float x)
    {
        // Vector3 is a struct and localPosition returns a copy, so the copy is edited and then
        // assigned back.
        Vector3 v = transform.localPosition;
        v.x = x;
        transform.localPosition = v;
    }

    public static void SetLocalPositionY(this Transform transform, float y)
    {
        Vector3 v = transform.localPosition;
        v.y = y;
        transform.localPosition = v;
    }

    public static void SetLocalScaleX(this Transform transform, float x)
    {
        Vector3 v = transform.localScale;
        v.x = x;
        transform.localScale = v;
    }

    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        return component;
    }
}

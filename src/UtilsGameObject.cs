/*
 * Null-tolerant GameObject helpers that clone, toggle active or enabled state, reparent, build
 * hierarchy paths, fetch or add components and set positions. Each method returns or does nothing
 * when its target is null. ListExtension relies on Clone and SetActive to build scroll-view rows.
 */
using UnityEngine;

public class UtilsGameObject
{
    /// <summary>
    /// 克隆物体
    /// </summary>
    /// <param name="go"></param>
    /// <returns></returns>
    public static GameObject Clone(GameObject go, Transform parent = null)
    {
        // A null source returns null; with a parent, the clone is placed under it, otherwise at
        // the scene root.
        if (go == null) return null;

        if (parent != null)
            return UnityEngine.Object.Instantiate(go, parent);
        return UnityEngine.Object.Instantiate(go);
    }

    /// <summary>
    ///     设置物体是否可以交互
    /// </summary>
    public static void SetEnabled(MonoBehaviour wid, bool flag)
    {
        if (wid != null) wid.enabled = flag;
    }

    /// <summary>
    ///     激活或者隐藏游戏物体
    /// </summary>
    public static void SetActive(GameObject go, bool isActive)
    {
        if (go != null)
            go.SetActive(isActive);
    }

    /// <summary>
    /// 激活或者隐藏游戏物体
    /// </summary>
    /// <param name="com"></param>
    /// <param name="isActive"></param>
    public static void SetActive(Component com, bool isActive)
    {
        if (com != null)
            com.gameObject.SetActive(isActive);
    }

    /// <summary>
    ///     设置指定父节点
    /// </summary>
    public static void SetParent(GameObject go, GameObject parent, bool isSameLayer = true)
    {
        if (go != null && parent != null)
        {
            // Setting transform.parent keeps the world position, which would shift local scale and
            // position under a differently scaled parent; saving and restoring them keeps the
            // local values instead.
            var localScale = go.transform.localScale;
            var localPosition = go.transform.localPosition;

            go.transform.parent = parent.transform;
            go.transform.localScale = localScale;

            go.transform.localPosition = localPosition;

            if (isSameLayer)
                go.layer = parent.layer;
        }
    }

    public static string GetScenePath(GameObject go)
    {
        if (go != null)
        {
            var cur = go.transform;
            var curName = cur.name;
            // Walks up to the root, adding each name in front: a Button under Panel under Canvas
            // gives "Canvas/Panel/Button".
            while (cur.parent != null)
            {
                cur = cur.parent;
                curName = cur.name + "/" + curName;
            }

            return curName;
        }

        return "";
    }

    /// <summary>
    /// 获取或者添加组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="go"></param>
    /// <returns></returns>
    public static T GetOrAddComponent<T>(GameObject go) where T : Component
    {
        if (go != null)
        {
            var t = go.GetComponent<T>();
            if (t == null)
                t = go.AddComponent<T>();
            return t;
        }

        return null;
    }

    /// <summary>
    /// 设置位置的简易方法
    /// </summary>
    public static void SetPosition(GameObject go, Vector3 pos, bool isLocal)
    {
        if (go != null)
        {
            if (isLocal)
            {
                go.transform.localPosition = pos;
            }
            else
            {
                go.transform.position = pos;
            }
        }
    }
}

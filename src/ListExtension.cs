/*
 * Binds data to a scroll-view container by reusing the content transform's existing children and
 * cloning the prefab only when more rows are needed. Each data element renames one row after its
 * ToString value. Rows beyond the data count are deactivated rather than destroyed, so the
 * container keeps them for the next call.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtension
{
    /// <summary>
    /// 设置滚动视图的数据
    /// </summary>
    /// <returns>生成的transfrom列表</returns>
    /// <param name="list">采用out出参 软用缓存列表</param>
    /// <param name="data">传入的数组</param>
    /// <param name="content">容器</param>
    /// <param name="items">要生成的预制件</param>
    public static List<Transform> SetScrollViewData<T>(this List<Transform> list, List<T> data, Transform content,
        GameObject items)
    {
        // A new list is built on every call, and only the returned list holds the rows; the list
        // the method was called on is not filled.
        list = new List<Transform>();
        if (data != null)
        {
            for (var i = 0; i < data.Count; i++)
            {
                // Children are matched by index: with 2 children and 3 items, children 0 and 1 are
                // reused and activated, and a third row is cloned under content.
                if (content.childCount > i)
                {
                    UtilsGameObject.SetActive(content.GetChild(i).gameObject, true);
                    content.GetChild(i).gameObject.name = data[i].ToString();
                    list.Add(content.GetChild(i));
                }
                else
                {
                    var item = UtilsGameObject.Clone(items, content);
                    UtilsGameObject.SetActive(item, true);
                    item.name = data[i].ToString();
                    list.Add(item.transform);
                }
            }

            // With 5 children and 3 items, children 3 and 4 are hidden; null data returns an empty
            // list without touching content.
            if (data.Count < content.childCount)
            {
                for (var i = data.Count; i < content.childCount; i++)
                {
                    UtilsGameObject.SetActive(content.GetChild(i), false);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Same steps as the list overload, reading Length instead of Count.
    /// </summary>
    public static List<Transform> SetScrollViewData<T>(this List<Transform> list, T[] data, Transform content,
        GameObject items)
    {
        list = new List<Transform>();

        if (data != null)
        {
            for (var i = 0; i < data.Length; i++)
            {
                if (content.childCount > i)
                {
                    UtilsGameObject.SetActive(content.GetChild(i).gameObject, true);
                    content.GetChild(i).gameObject.name = data[i].ToString();
                    list.Add(content.GetChild(i));
                }
                else
                {
                    var item = UtilsGameObject.Clone(items, content);
                    UtilsGameObject.SetActive(item, true);
                    item.name = data[i].ToString();
                    list.Add(item.transform);
                }
            }

            if (data.Length < content.childCount)
            {
                for (var i = data.Length; i < content.childCount; i++)
                {
                    UtilsGameObject.SetActive(content.GetChild(i), false);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Calls the action with each element and its index.
    /// </summary>
    public static void ListDoSomething<T>(this IList<T> list, System.Action<T, int> action)
    {
        // Elements are passed with their index in list order, so the action can tell rows apart.
        for (var i = 0; i < list.Count; i++)
        {
            action(list[i], i);
        }
    }
}

/*
 * Both methods read from Resources; AssetBundleLoad joins path and name with '/' unless path is
 * empty, e.g. "ui" and "icon" give "ui/icon".
 */
using UnityEngine;

public class LoadResourcesComponent : GameFrameworkComponent
{
    public T ResourcesLoad<T>(string name) where T : UnityEngine.Object
    {
        return Resources.Load<T>(name);
    }

    public T AssetBundleLoad<T>(string path, string name) where T : UnityEngine.Object
    {
        return Resources.Load<T>((path != "" ? path + '/' : "") + name);
    }

}

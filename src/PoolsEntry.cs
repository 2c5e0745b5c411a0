/*
 * Pool of copies of one prefab: pools lists instances handed out, parented to poolsTs and active,
 * and idles lists returned ones, parented to idlesTs and inactive. GetPools reuses the oldest idle
 * instance or instantiates a new one; PutIdles and CleanPools move instances back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolsEntry
{
    public List<Transform> pools;
    public List<Transform> idles;
    public Transform poolsTs;
    public Transform idlesTs;
    public Transform prefab;

    public PoolsEntry(Transform _poolsTs, Transform _idlesTs, Transform _prefab)
    {
        pools = new List<Transform>();
        idles = new List<Transform>();
        poolsTs = _poolsTs;
        idlesTs = _idlesTs;
        prefab = _prefab;
    }

    public Transform GetPools()
    {
        Transform trans;
        if (idles?.Count > 0)
        {
            trans = idles[0];
            idles.RemoveAt(0);
            pools.Add(trans);
            trans.SetParent(poolsTs);
            UtilsGameObject.SetActive(trans, true);
            return trans;
        }

        trans = GameObject.Instantiate(prefab, poolsTs);
        pools.Add(trans);
        UtilsGameObject.SetActive(trans, true);
        return trans;
    }

    public void PutIdles(Transform item)
    {
        if (item != null)
        {
            pools.Remove(item);
            idles.Add(item);
            item.SetParent(idlesTs);
            UtilsGameObject.SetActive(item, false);
        }
    }

    public virtual void CleanPools()
    {
        // Every handed-out instance is parked; the list is replaced after the loop, so nothing is
        // removed while iterating.
        for (int i = 0; i < pools.Count; i++)
        {
            idles.Add(pools[i]);
            pools[i].SetParent(idlesTs);
            UtilsGameObject.SetActive(pools[i], false);
        }
        pools = new List<Transform>();
    }
}

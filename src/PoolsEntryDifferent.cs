/*
 * Pool keyed by string, where each key has its own handed-out and idle lists and the prefab is
 * passed in on each get, so one entry can hold instances of several prefabs. Handed-out instances
 * sit active under poolsTs, returned ones inactive under idlesTs; DestroyPools destroys both sets
 * and empties them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolsEntryDifferent
{
    public Dictionary<string,List<Transform>> pools;
    public Dictionary<string,List<Transform>> idles;
    public Transform poolsTs;
    public Transform idlesTs;

    public PoolsEntryDifferent(Transform _poolsTs, Transform _idlesTs)
    {
        pools = new Dictionary<string, List<Transform>>();
        idles = new Dictionary<string, List<Transform>>(); 
        poolsTs = _poolsTs;
        idlesTs = _idlesTs;
    }

    public Transform GetPools(string key , Transform prefab)
    {
        Transform trans;
        if (idles.ContainsKey(key) && idles[key].Count > 0)
        {
            trans = idles[key][0];
            idles[key].RemoveAt(0);
        }
        else
        {
            // The prefab is used only when the key has no idle instance, so a different prefab
            // under the same key still gets a reused object.
            trans = GameObject.Instantiate(prefab, poolsTs);
        }

        if (!pools.ContainsKey(key))
        {
            pools.Add(key, new List<Transform>());
        }

        pools[key].Add(trans);
        // Needed for reused instances coming from idlesTs; new ones are already created under
        // poolsTs.
        trans.SetParent(poolsTs);
        UtilsGameObject.SetActive(trans, true);
        return trans;
    }

    public void PutIdles(string key,Transform item)
    {
        // An item whose key was never handed out through GetPools is ignored and stays active
        // where it is.
        if (item != null && pools.ContainsKey(key))
        {
            pools[key].Remove(item);
            if (!idles.ContainsKey(key))
            {
                idles.Add(key, new List<Transform>());
            }
            idles[key].Add(item);
            item.SetParent(idlesTs);
            UtilsGameObject.SetActive(item, false);
        }
    }

    public virtual void CleanPools()
    {
        foreach (var item in pools)
        {
            if (!idles.ContainsKey(item.Key))
            {
                idles.Add(item.Key, new List<Transform>());
            }
            foreach (var trans in item.Value)
            {
                idles[item.Key].Add(trans);
                trans.SetParent(idlesTs);
                UtilsGameObject.SetActive(trans, false);
            }
        }
        // Replaced after the loop rather than changed inside it, since the dictionary is being
        // enumerated.
        pools = new Dictionary<string, List<Transform>>();
    }

    public void DestroyPools()
    {
        foreach (var item in pools)
        {
            foreach (var trans in item.Value)
            {
                GameObject.Destroy(trans.gameObject);
            }
        }
        foreach (var item in idles)
        {
            foreach (var trans in item.Value)
            {
                GameObject.Destroy(trans.gameObject);
            }
        }
        pools = new Dictionary<string, List<Transform>>();
        idles = new Dictionary<string, List<Transform>>();
    }
}

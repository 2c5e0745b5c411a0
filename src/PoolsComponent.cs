/*
 * Registry of object pools by PoolsType in two forms: PoolsEntry reuses copies of one prefab,
 * while PoolsEntryDifferent keeps separate lists per string key with the prefab given on each get.
 * Each Add method creates its dictionary on first use and keeps the first entry for a type,
 * ignoring later parents or prefab. The Has methods check for null, but Get, Put, Clean and
 * Destroy do not, so an Add of that kind must come first; for an unregistered type they return
 * null or do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 池子组件
/// </summary>
[DisallowMultipleComponent]
[AddComponentMenu("Game Framework/Pools")]
public class PoolsComponent : GameFrameworkComponent
{
    public Dictionary<PoolsType, PoolsEntry> pools;
    public Dictionary<PoolsType, PoolsEntryDifferent> differentPools;
    public bool HasPools(PoolsType key)
    {
        // False before the first AddPools, while pools is still null.
        return pools != null && pools.ContainsKey(key);
    }

    public void AddPools(PoolsType key,Transform _poolsTs, Transform _idlesTs, Transform _prefab)
    {
        if (pools == null)
        {
            pools = new Dictionary<PoolsType, PoolsEntry>();
        }

        if (!pools.ContainsKey(key))
        {
            PoolsEntry poolsEntry = new PoolsEntry(_poolsTs,_idlesTs,_prefab);
            pools.Add(key, poolsEntry);
        }
    }

    public Transform GetPools(PoolsType key)
    {
        if (pools.ContainsKey(key))
        {
            return  pools[key].GetPools();
        }

        return null;
    }

    public void PutPools(PoolsType key,Transform item)
    {
        if (pools.ContainsKey(key))
        {
            pools[key].PutIdles(item);
        }
    }

    public void CleanPools(PoolsType key)
    {
        if (pools.ContainsKey(key))
        {
            pools[key].CleanPools();
        }
    }


    public bool HasDifferentPools(PoolsType type)
    {
        return differentPools != null && differentPools.ContainsKey(type);
    }
    public void AddDifferentPools(PoolsType type, Transform _poolsTs, Transform _idlesTs)
    {
        if (differentPools == null)
        {
            differentPools = new Dictionary<PoolsType, PoolsEntryDifferent>();
        }

        if (!differentPools.ContainsKey(type))
        {
            PoolsEntryDifferent poolsEntry = new PoolsEntryDifferent(_poolsTs, _idlesTs);
            differentPools.Add(type, poolsEntry);
        }
    }

    public Transform GetDifferentPools(PoolsType type,string key,Transform prefab)
    {
        if (differentPools.ContainsKey(type))
        {
            return differentPools[type].GetPools(key , prefab);
        }

        return null;
    }

    public void PutDifferentPools(PoolsType type,string key, Transform item)
    {
        if (differentPools.ContainsKey(type))
        {
            differentPools[type].PutIdles(key,item);
        }
    }

    public void CleanDifferentPools(PoolsType type)
    {
        if (differentPools.ContainsKey(type))
        {
            differentPools[type].CleanPools();
        }
    }

    public void DestroyDifferentPools(PoolsType type)
    {
        if (differentPools.ContainsKey(type))
        {
            // Destroys every pooled object, then drops the entry so the type can be added again
            // with new parents.
            differentPools[type].DestroyPools();
            differentPools.Remove(type);
        }
    }
}

public enum PoolsType
{
    music,
    eff,
}

/*
 * Builds the table registry on Awake by reflection: for each DataType member it creates the class
 * named by the prefix plus the member name and calls its LoadDataTable; tables are then stored and
 * looked up by that member name.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 数据表组件
/// 继承GameFrameworkComponent
/// </summary>
[UnityEngine.DisallowMultipleComponent]
[UnityEngine.AddComponentMenu("Game Framework/Data Table")]
public class DataTableComponent : GameFrameworkComponent
{
    public enum DataType
    {
        Test,
    }

    /// <summary>
    /// 数据表
    /// key 数据表名 item 具体表数据
    /// </summary>
    public Dictionary<string, Dictionary<int, DRDataTableBase>> m_dataTable;

    /// <summary>
    /// 重写Awake
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Created before the loaders run, so any AddDataTable call they make has a dictionary to
        // write to.
        m_dataTable = new Dictionary<string, Dictionary<int, DRDataTableBase>>();
        //获取DataType的所有成员 然后拼接成类名 然后实例化该类 利用反射调用该类的LoadDataTable方法
        foreach (var item in Enum.GetValues(typeof(DataType)))
        {
            // E.g. DataType.Test gives "DRTest"; Type.GetType with an unqualified name searches
            // only the calling assembly and mscorlib, else returns null.
            Type type = Type.GetType(DataTableExtension.DataRowClassPrefixName + Enum.GetName(typeof(DataType), item));
            System.Reflection.MethodInfo methodInfo = type.GetMethod("LoadDataTable");
            object obj = Activator.CreateInstance(type);
            methodInfo.Invoke(obj, null);
        }
    }
    /// <summary>
    /// 添加数据表
    /// </summary>
    /// <param name="key">类型</param>
    /// <param name="dataTableBases">具体表数据</param>
    public void AddDataTable(string key,Dictionary<int, DRDataTableBase> dataTableBases)
    {
        // The first table for a key wins; later ones are ignored.
        if (!m_dataTable.ContainsKey(key))
        {
            m_dataTable.Add(key, dataTableBases);
        }
    }

    /// <summary>
    /// 获取数据表
    /// </summary>
    public Dictionary<int, DRDataTableBase> GetDataTable(DataType type)
    {
        // Tables must be added under the member's name, e.g. "Test"; an unknown one gives null.
        string key= Enum.GetName(typeof(DataType), type);
        if (m_dataTable.ContainsKey(key))
            return m_dataTable[key];
        return null;
    }
}

using System.Collections.Generic;

/// <summary>
/// 数据表基础类
/// </summary>
public class DRDataTableBase
{
    /// <summary>
    /// 表list
    /// </summary>
    public Dictionary<int, DRDataTableBase> list;

    /// <summary>
    /// Looks the component up on every access rather than caching it.
    /// </summary>
    public DataTableComponent dataTableComponent
    {
        get{ return GameBase.GetComponent<DataTableComponent>(); }
    }

    /// <summary>
    /// DataTableComponent.Awake calls this by reflection on a new instance of each DR class.
    /// </summary>
    public virtual void LoadDataTable()
    {

    }

    /// <summary>
    /// 数据处理
    /// </summary>
    /// <param name="dataRowSegment">分割的文本</param>
    public virtual void ParseDataRow(string dataRowSegment)
    {

    }
}

/*
 * Loads the Test table from a Resources text asset, parses each non-empty row into a DRTest and
 * registers the rows with the data table component under "Test".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 测试表
/// </summary>
public class DRTest : DRDataTableBase
{
    public int Id;
    public string Name;

    public override void LoadDataTable()
    {
        list = new Dictionary<int, DRDataTableBase>();
        TextAsset text = Resources.Load<TextAsset>("DataTables/Test");
        foreach (var row in text.text.Split(DataTableExtension.DataRowSeparators, System.StringSplitOptions.RemoveEmptyEntries))
        {
            DRTest dr = new DRTest();
            dr.ParseDataRow(row);
            // A later row with the same Id overwrites an earlier one, and a row whose first column
            // fails to parse gets Id 0.
            list[dr.Id] = dr;
        }
        dataTableComponent.AddDataTable("Test", list);
    }

    public override void ParseDataRow(string dataRowSegment)
    {
        string[] columns = dataRowSegment.Split(DataTableExtension.DataSplitSeparators);
        int.TryParse(columns[0], out Id);
        Name = columns.Length > 1 ? columns[1] : "";
    }
}

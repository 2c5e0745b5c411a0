/*
 * Checks that adding a DataTableComponent loads the Test table with no frame run: three rows, the
 * third (index 2) named Second.
 */
using Xunit;

public class DataTableTests : Engine
{
    [Fact]
    public void AwakeLoadsTheTestTableFromItsFile()
    {
        var tables = Node("DataTable", null, typeof(DataTableComponent)).GetComponent<DataTableComponent>();
        var rows = tables.GetDataTable(DataTableComponent.DataType.Test);
        Assert.Equal(3, rows.Count);
        Assert.Equal("Second", ((DRTest)rows[2]).Name);
    }
}

/*
 * Checks the save component and the table-data helpers against PlayerPrefs. An empty or
 * unparseable PlayerData entry leaves no data. A plot point set after NewGame survives a
 * PlayerPrefs reload into a second component, and each typed table reader returns what the
 * matching SaveDatas wrote. The last test pins how readers treat malformed pieces: unparseable
 * numbers become 0, a piece without a comma is skipped by the dictionary reader but read by the
 * list reader, and a repeated string key throws.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests : Engine
{
    /// <summary>
    /// Each call builds a new DataSave node, so a second call gives a separate component with none
    /// of the first one's in-memory state.
    /// </summary>
    DataSaveComponent Save()
    {
        return Node("DataSave", null, typeof(DataSaveComponent)).GetComponent<DataSaveComponent>();
    }

    [Fact]
    public void LoadOfMissingOrMalformedSaveStartsFresh()
    {
        var save = Save();
        save.Load();
        Assert.False(save.HasData());
        // A value that is not valid JSON is handled like no save at all: Load leaves HasData false
        // and the plot point at 0.
        PlayerPrefs.SetString("PlayerData", "{not json");
        save.Load();
        Assert.False(save.HasData());
        Assert.Equal(0, save.GetPlotPoint());
    }

    [Fact]
    public void PlotPointIsWrittenAndReadBackFromTheFile()
    {
        var save = Save();
        save.NewGame();
        save.SetPlotPoint(3);
        // Reloading before a new component loads shows that the value 3 reached PlayerPrefs, not
        // only the first component's memory.
        PlayerPrefs.Reload();
        var again = Save();
        again.Load();
        Assert.True(again.HasData());
        Assert.Equal(3, again.GetPlotPoint());
        // NewGame on the reading component clears the stored save too, so after another reload
        // Load finds no data.
        again.NewGame();
        PlayerPrefs.Reload();
        again.Load();
        Assert.False(again.HasData());
    }

    [Fact]
    public void TableDataRoundTrips()
    {
        UtilsTableData.SaveDatas("dic", new Dictionary<int, int> { { 1, 2 }, { 3, 4 } });
        Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 3, 4 } }, UtilsTableData.GetIntIntDatasFromCache("dic"));
        UtilsTableData.SaveDatas("rates", new Dictionary<int, double> { { 1, 2.5 } });
        Assert.Equal(2.5, UtilsTableData.GetIntDoubleDatasFromCache("rates")[1]);
        UtilsTableData.SaveDatas("names", new Dictionary<string, string> { { "a", "b" } });
        Assert.Equal("b", UtilsTableData.GetStringStringDatasFromCache("names")["a"]);
        UtilsTableData.SaveDatas("list", new List<long> { 5, 6 });
        Assert.Equal(new List<long> { 5, 6 }, UtilsTableData.GetLongListFromCache("list"));
        // A key that was never written reads back as an empty list rather than null.
        Assert.Empty(UtilsTableData.GetIntListFromCache("missing"));
    }

    [Fact]
    public void TableDataReadersTreatBadPiecesByTheirRules()
    {
        PlayerPrefs.SetString("bad", "x,7|2,y|3|");
        // "x,7" gives key 0 with value 7, and "2,y" gives key 2 with value 0. "3" has no comma and
        // is dropped, and the empty piece after the last bar adds nothing.
        Assert.Equal(new Dictionary<int, int> { { 0, 7 }, { 2, 0 } }, UtilsTableData.GetIntIntDatasFromCache("bad"));
        // The list reader parses each whole piece, so both comma pieces fail to 0, "3" reads as 3,
        // and the trailing empty piece is skipped.
        Assert.Equal(new List<int> { 0, 0, 3 }, UtilsTableData.GetIntListFromCache("bad"));
        PlayerPrefs.SetString("twice", "a,1|a,2|");
        // Duplicate keys within one entry are not merged: the string reader throws
        // ArgumentException.
        Assert.Throws<System.ArgumentException>(() => UtilsTableData.GetStringStringDatasFromCache("twice"));
    }
}

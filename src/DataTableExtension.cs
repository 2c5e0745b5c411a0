public static class DataTableExtension
{
    /// <summary>
    /// 数据表类名前缀
    /// </summary>
    public static string DataRowClassPrefixName = "DR";
    /// <summary>
    /// 数据表换行分隔符
    /// </summary>
    public static string DataRowSeparators = "\r\n";
    /// <summary>
    /// 数据表列分隔符
    /// </summary>
    public static char[] DataSplitSeparators = new char[] { ',' };
}

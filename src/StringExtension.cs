/// <summary>
/// Parses strings to int or float without throwing; null or unparsable input gives 0, because
/// TryParse leaves its out value at zero.
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// 字符串解析int（不抛出错误）
    /// </summary>
    public static int ParseInt(this string s)
    {
        int.TryParse(s, out var temp);
        return temp;
    }

    /// <summary>
    /// 字符串解析float（不抛出错误）
    /// </summary>
    public static float ParseFloat(this string s)
    {
        float.TryParse(s, out var temp);
        return temp;
    }
}

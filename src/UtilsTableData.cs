/*
 * Stores small dictionaries and lists in PlayerPrefs as delimited strings, where every entry ends
 * with '|' and a key and its value are joined with ','. The SaveDatas overloads write that format
 * and the Get...FromCache readers parse it back. Each reader returns an empty collection for a
 * null key or a missing pref. Keys and values must not contain '|' or ','.
 */
using System.Collections.Generic;
using UnityEngine;

public class UtilsTableData
{
    static char[] entrySeparator = { '|' };
    static char[] pairSeparator = { ',' };



    //string:string
    public static Dictionary<string, string> GetStringStringDatasFromCache(string key)
    {
        var dic = new Dictionary<string, string>();
        if (key == null)
            return dic;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            // SaveDatas ends every entry with '|', so the last split piece is the empty remainder
            // and is skipped: "1,2|3,4|" splits into "1,2", "3,4" and "", and the third piece is
            // ignored. A missing pref gives "", which is one empty piece, so the result is empty.
            if (ind != len - 1)
            {
                string[] kv = s.Split(pairSeparator);
                // Pieces without a comma are dropped, and any fields after the second are ignored.
                if (kv.Length >= 2)
                {
                    // Unlike the other readers, Add throws on a repeated key instead of keeping
                    // the last value.
                    dic.Add(kv[0], kv[1]);
                }
            }
        });
        return dic;
    }


    //int:int
    public static Dictionary<int, int> GetIntIntDatasFromCache(string key)
    {
        var dic = new Dictionary<int, int>();
        if (key == null)
            return dic;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            if (ind != len - 1)
            {
                string[] kv = s.Split(pairSeparator);
                if (kv.Length >= 2)
                {
                    // TryParse sets its out value to 0 when parsing fails, so unparseable entries
                    // become 0, can collide on key 0, and the later one wins.
                    int k = 0; int.TryParse(kv[0], out k);
                    int v = 0; int.TryParse(kv[1], out v);
                    dic[k] = v;
                }
            }
        });
        return dic;
    }

    //int:double
    public static Dictionary<int, double> GetIntDoubleDatasFromCache(string key)
    {
        var dic = new Dictionary<int, double>();
        if (key == null)
            return dic;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            if (ind != len - 1)
            {
                string[] kv = s.Split(pairSeparator);
                if (kv.Length >= 2)
                {
                    int k = 0; int.TryParse(kv[0], out k);
                    // Both this parse and the formatting in SaveDatas use the current culture.
                    double v = 0; double.TryParse(kv[1], out v);
                    dic[k] = v;
                }
            }
        });
        return dic;
    }


    //int:string
    public static Dictionary<int, string> GetIntStringDatasFromCache(string key)
    {
        var dic = new Dictionary<int, string>();
        if (key == null)
            return dic;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            if (ind != len - 1)
            {
                string[] kv = s.Split(pairSeparator);
                if (kv.Length >= 2)
                {
                    int k = 0; int.TryParse(kv[0], out k);
                    dic[k] = kv[1];
                }
            }
        });
        return dic;
    }

    //int:long
    public static Dictionary<int, long> GetIntLongDatasFromCache(string key)
    {
        var dic = new Dictionary<int, long>();
        if (key == null)
            return dic;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            if (ind != len - 1)
            {
                string[] kv = s.Split(pairSeparator);
                if (kv.Length >= 2)
                {
                    int k = 0; int.TryParse(kv[0], out k);
                    long v = 0; long.TryParse(kv[1], out v);
                    dic[k] = v;
                }
            }
        });
        return dic;
    }

    public static void SaveDatas<K, V>(string key, Dictionary<K, V> datas)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder("");
        datas.DicDoSomething((k, v) =>
        {
            // Each pair is written as "k,v|" using ToString, so {1:10, 2:20} becomes "1,10|2,20|"
            // and an empty dictionary stores an empty string.
            sb.AppendFormat("{0},{1}|", k, v);
        });
        PlayerPrefs.SetString(key, sb.ToString());
    }


    public static List<int> GetIntListFromCache(string key)
    {
        var list = new List<int>();
        if (key == null)
            return list;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            if (ind != len - 1)
            {
                // Each piece except the last is parsed whole, with no comma split, and a failed
                // parse adds 0 rather than skipping the entry, so "3|x|" reads back as [3, 0].
                int k = 0; int.TryParse(s, out k);
                list.Add(k);
            }
        });
        return list;
    }


    public static List<long> GetLongListFromCache(string key)
    {
        var list = new List<long>();
        if (key == null)
            return list;
        string[] entries = PlayerPrefs.GetString(key, "").Split(entrySeparator);
        int len = entries.Length;
        entries.ListDoSomething((s, ind) =>
        {
            if (ind != len - 1)
            {
                long k = 0; long.TryParse(s, out k);
                list.Add(k);
            }
        });
        return list;
    }

    public static void SaveDatas<T>(string key, List<T> list)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder("");
        list.ListDoSomething((k, v) =>
        {
            // As in the readers, the first lambda argument is the element and the second is its
            // index, which is unused here; [5, 7] is stored as "5|7|".
            sb.AppendFormat("{0}|", k);
        });
        PlayerPrefs.SetString(key, sb.ToString());
    }
}

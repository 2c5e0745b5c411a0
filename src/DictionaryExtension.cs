using System.Collections.Generic;

public static class DictionaryExtension
{
    /// <summary>
    /// Get by key
    /// </summary>
    public static TValue TryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
    {
        // Returns default(TValue), such as null or 0, when the key is absent.
        dict.TryGetValue(key, out var value);
        return value;
    }

    /// <summary>
    /// Calls the action with each key and value.
    /// </summary>
    public static void DicDoSomething<TKey, TValue>(this Dictionary<TKey, TValue> dict, System.Action<TKey, TValue> action)
    {
        foreach (var kv in dict)
        {
            action(kv.Key, kv.Value);
        }
    }
}

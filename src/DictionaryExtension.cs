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
}

using System.Collections.Generic;

namespace ZaldeRex
{
    /// <summary>
    /// TryAdd of newer frameworks, which net48 lacks.
    /// </summary>
    internal static class DictionaryExtensions
    {
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key))
                return false;
            dictionary.Add(key, value);
            return true;
        }
    }
}

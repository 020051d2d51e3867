/*
 * Adds a dictionary lookup that returns a fallback value when the key is absent.
 */
using System.Collections.Generic;

namespace GalroVex.Mobile.App.Helpers
{
    public static class DictionaryExtensions
    {
        public static TVal GetValueWithDefault<TKey, TVal>(this Dictionary<TKey, TVal> dict, TKey key, TVal defVal)
        {
            TVal val;
            dict.TryGetValue(key, out val);
            // A stored value equal to default(TVal), such as 0, null or false, is treated as
            // missing. For example, a key mapped to 0 with defVal 5 returns 5.
            return !Equals(val, default(TVal)) ? val : defVal;
        }
    }
}

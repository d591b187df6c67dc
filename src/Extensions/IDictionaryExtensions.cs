/*
 * Dictionary helpers in three groups. Writes go through the indexer, so an existing key is
 * overwritten instead of throwing. Typed reads check ContainsKey first, then convert the stored
 * value with System.Convert or ObjectExtensions.ConvertOrDefault, and fall back to the caller's
 * value when the key is missing or conversion throws. ToUrl and ToUtf8Url walk the pairs with the
 * ForEach extension, putting "&" before each pair and trimming the first one at the end. SortAscii
 * relies on ToSortedDictionary with AsciiCompareStrings, so keys are ordered by the ordinal order
 * of their string form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Clarity.Framework.Helper;

namespace Clarity.Framework.Extensions;

public static class IDictionaryExtensions
{
    public static IDictionary<TKey, TValue> AddOrCover<TKey, TValue>(this IDictionary<TKey, TValue> @this, KeyValuePair<TKey, TValue> value)
    {
        // Indexer assignment adds a missing key or replaces an existing one, where Add would throw
        // on a duplicate; the same dictionary is returned so calls can chain.
        @this[value.Key] = value.Value;
        return @this;
    }

    public static IDictionary<TKey, TValue> AddOrCover<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, TValue value)
    {
        @this[key] = value;
        return @this;
    }

    /// <summary>
    /// Later values win: every key in items overwrites the target's value, and a null items leaves
    /// the dictionary unchanged.
    /// </summary>
    public static IDictionary<TKey, TValue> AddRangeOrCover<TKey, TValue>(this IDictionary<TKey, TValue> @this, IDictionary<TKey, TValue> items)
    {
        if (items != null)
        {
            foreach (var item in items)
            {
                @this[item.Key] = item.Value;
            }
        }
        return @this;
    }

    public static TValue? GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, TValue? defaultValue)
    {
        // Only a missing key yields defaultValue; a key present with a null value returns that
        // null.
        return @this.TryGetValue(key, out TValue? value) ? value : defaultValue;
    }

    public static string GetStringValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key)
    {
        // With an empty default, a missing key and a stored null both read as "".
        return @this.GetStringValue(key, string.Empty);
    }
    public static string GetStringValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, string? yuan)
    {
        // A missing key returns yuan as given, possibly null, while a present key holding null
        // gives "", so the two cases can be told apart when yuan is null.
        if (!@this.ContainsKey(key)) return yuan;

        return @this[key]?.ToString() ?? "";
    }

    public static decimal GetDecimalValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, decimal yuan)
    {
        if (!@this.ContainsKey(key)) return yuan;

        try
        {
            // Convert.ToDecimal turns a null value into 0, not yuan; a string such as "abc" or an
            // out-of-range value throws and yuan is returned.
            return Convert.ToDecimal(@this[key]);
        }
        catch
        {
            return yuan;
        }
    }

    public static int GetIntValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, int yuan)
    {
        if (!@this.ContainsKey(key)) return yuan;

        try
        {
            // Convert rounds fractional numbers to even, so a stored 2.5 reads as 2 and 3.5 as 4,
            // but the string "2.5" fails to parse and gives yuan.
            return Convert.ToInt32(@this[key]);
        }
        catch
        {
            return yuan;
        }
    }

    public static long GetLongValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, long yuan)
    {
        if (!@this.ContainsKey(key)) return yuan;

        try
        {
            return Convert.ToInt64(@this[key]);
        }
        catch
        {
            return yuan;
        }
    }

    public static bool GetBoolValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, bool yuan)
    {
        if (!@this.ContainsKey(key)) return yuan;

        try
        {
            // Strings must be "true" or "false" in any case; numbers give true when non-zero;
            // other values throw and give yuan.
            return Convert.ToBoolean(@this[key]);
        }
        catch
        {
            return yuan;
        }
    }

    /// <summary>
    /// Tests the stored value for equality with compare instead of converting it. A bool argument
    /// binds to the overload above, so this one is reached with non-bool compare values. The stored
    /// value's own Equals decides, so a boxed int 1 does not equal 1L.
    /// </summary>
    public static bool GetBoolValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, object compare)
    {
        if (!@this.ContainsKey(key)) return false;

        if (@this[key] == null) return compare == null;
        return @this[key].Equals(compare);
    }

    public static DateTime GetDateTimeValue<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, DateTime yuan)
    {
        if (!@this.ContainsKey(key)) return yuan;

        try
        {
            // Strings are parsed with the current culture's date rules.
            return Convert.ToDateTime(@this[key]);
        }
        catch
        {
            return yuan;
        }
    }

    public static T GetEnumValue<T, TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, T yuan) where T : struct, IComparable, IFormattable, IConvertible
    {
        if (!@this.ContainsKey(key)) return yuan;

        // Null values stop here; otherwise ConvertOrDefault accepts, for an enum T, an int, a
        // numeric string or a member name, and returns yuan on failure.
        if (@this[key] == null) return yuan;

        return @this[key].ConvertOrDefault(yuan);
    }

    public static TValue GetValueOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> @this, TKey key, Func<TValue> defaultValue)
    {
        // The factory runs only on a miss and its result is stored, so a later call with the same
        // key returns that value without calling it again.
        if (@this.TryGetValue(key, out var result)) return result;

        @this[key] = result = defaultValue.Invoke();
        return result;
    }

    public static string ToUrl<TKey, TValue>(this IDictionary<TKey, TValue> @this, bool isEncode = true, bool isUpper = false)
    {
        string url = "";

        if (@this != null && @this.Any())
        {
            @this.ForEach(item =>
            {
                string value = item.Value?.ToString() ?? "";
                if (isEncode)
                {
                    if (isUpper)
                    {
                        value = EncodingHelper.UrlEncodeUpper(value);
                    }
                    else
                    {
                        value = EncodingHelper.UrlEncode(value);
                    }
                }

                // Only values are encoded, keys go in raw and a null key adds an empty name; e.g.
                // {a:"1", b:null} gives "&a=1&b=" before trimming.
                url += "&" + item.Key?.ToString() + "=" + value;
            });
            // Drops the "&" put before the first pair; this runs only when there is at least one
            // pair.
            url = url.Substring(1);
        }

        return url;
    }

    /// <summary>
    /// Same layout as ToUrl, but every value goes through ToUtf8 and keys stay raw.
    /// </summary>
    public static string ToUtf8Url<TKey, TValue>(this IDictionary<TKey, TValue> @this)
    {
        string url = "";

        if (@this != null && @this.Any())
        {
            @this.ForEach(item =>
            {
                string value = item.Value?.ToString() ?? "";
                value = ToUtf8(value);
                url += "&" + item.Key?.ToString() + "=" + value;
            });
            url = url.Substring(1);
        }

        return url;
    }

    /// <summary>
    /// Percent-encodes the string's UTF-8 bytes, with a space as "+", so "a b&中" gives
    /// "a+b%26%e4%b8%ad".
    /// </summary>
    static string ToUtf8(string str)
    {
        UTF8Encoding utf8Encoding = new UTF8Encoding();
        Byte[] encodedBytes = utf8Encoding.GetBytes(str);
        return System.Web.HttpUtility.UrlEncode(encodedBytes);
    }

    public static Dictionary<TKey, TValue> SortAscii<TKey, TValue>(this IDictionary<TKey, TValue> @this)
    {
        if (@this == null)
        {
            return new Dictionary<TKey, TValue>();
        }

        // Keys are sorted by their string form while the original keys and values are kept; keys
        // "b","B","a" come out as "B","a","b" since uppercase codes are lower. Two keys with the
        // same string form make ToDictionary throw ArgumentException.
        return @this
            .ToDictionary(x => x.Key?.ToString() ?? "")
            .ToSortedDictionary(new AsciiCompareStrings())
            .ToDictionary(x => x.Value.Key, x => x.Value.Value);

    }

    /// <summary>
    /// A null source gives an empty SortedDictionary that still keeps the comparer; without a
    /// comparer the key type's default ordering is used. Keys that compare equal under the comparer
    /// throw while copying.
    /// </summary>
    public static SortedDictionary<TKey, TValue> ToSortedDictionary<TKey, TValue>(this IDictionary<TKey, TValue>? @this, IComparer<TKey>? comparer = null)
    {
        if (@this == null)
        {
            if (comparer == null)
            {
                return new SortedDictionary<TKey, TValue>(new Dictionary<TKey, TValue>());
            }

            return new SortedDictionary<TKey, TValue>(new Dictionary<TKey, TValue>(), comparer);
        }
        else
        {
            if (comparer == null)
            {
                return new SortedDictionary<TKey, TValue>(@this);
            }

            return new SortedDictionary<TKey, TValue>(@this, comparer);
        }
    }

}



public class AsciiCompareStrings : IComparer<string>
{
    public int Compare(string s1, string s2)
    {
        // Compares UTF-16 code unit values and ignores culture, so "Z" sorts before "a".
        return string.CompareOrdinal(s1, s2);
    }
}

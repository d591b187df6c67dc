/*
 * Helpers for the non-generic IEnumerable, where each element is cast to T inside the foreach, so
 * an element of another type throws InvalidCastException. The action helpers return the source
 * unchanged for chaining.
 */
using System.Collections;

namespace Clarity.Framework.Extensions;

public static class IEnumerableExtensions
{
    public static IEnumerable ForEach<T>(this IEnumerable elements, Action<T> action)
    {
        if (elements != null)
        {
            foreach (T element in elements)
            {
                action.Invoke(element);
            }
        }
        return elements;
    }

    public static IEnumerable ForEach<T>(this IEnumerable elements, Action<int, T> action)
    {
        if (elements != null)
        {
            var i = 0;
            foreach (T element in elements)
            {
                action.Invoke(i++, element);
            }
        }
        return elements;
    }

    /// <summary>
    /// Despite the name, the first element is returned and the rest are never read; a null or empty
    /// source gives default(T).
    /// </summary>
    public static T? SingleOrDefault<T>(this IEnumerable elements)
    {
        var result = default(T);
        if (elements != null)
        {
            foreach (T element in elements)
            {
                result = element;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Iterator: nothing runs until enumeration. An index out of range yields every item, and a
    /// null source yields a single null rather than nothing.
    /// </summary>
    public static IEnumerable RemoveAt(this IEnumerable source, int index)
    {
        if (source != null)
        {
            int i = 0;
            foreach (var item in source)
            {
                if (i != index) yield return item;
                i++;
            }
        }
        else
        {
            yield return null;
        }
    }
}

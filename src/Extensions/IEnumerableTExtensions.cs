/*
 * Generic sequence helpers built on LINQ. They cover ForEach over a null-tolerant source, taking
 * the first element, appending with Concat, and removing duplicates or sorting through caller
 * delegates. The delegate-based Distinct and Sort wrap the delegates in the ListCompare and
 * SortCompare comparers.
 */
namespace Clarity.Framework.Extensions;

public static class IEnumerableTExtensions
{
    public static IEnumerable<T> ForEach<T>(this IEnumerable<T>? elements, Action<T> action)
    {
        if (elements != null)
        {
            foreach (T element in elements)
            {
                action.Invoke(element);
            }
        }
        // A null source is handed back as null, so a chained call still receives null.
        return elements;
    }

    public static IEnumerable<T> ForEach<T>(this IEnumerable<T>? elements, Action<int, T> action)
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
    /// Returns the first element rather than checking that there is only one.
    /// </summary>
    public static T? SingleOrDefault<T>(this IEnumerable<T>? elements)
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
    /// 添加一个值到末尾
    /// </summary>
    public static IEnumerable<T> Append<T>(this IEnumerable<T>? source, T element)
    {
        // Concat is lazy: the element is added only when the result is enumerated, and source is
        // enumerated again on each pass.
        return source.Concat(new T[] { element });
    }

    /// <summary>
    /// 添加一个数组值到末尾
    /// </summary>
    public static IEnumerable<T> Append<T>(this IEnumerable<T>? source, IEnumerable<T>? elements)
    {
        return source.Concat(elements);
    }
    public static IEnumerable<T> AppendNotNull<T>(this IEnumerable<T>? source, T element)
    {
        // A null element returns the very same source object.
        if (element != null)
        {
            return source.Concat(new T[] { element });
        }
        return source;
    }

    /// <summary>
    /// 去重复
    /// </summary>
    public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T>? source, Func<T, TKey> keySelector)
    {
        // Builds the result eagerly and keeps the first item for each key, in source order; e.g.
        // keyed by length, "ab","cd","e" gives "ab","e".
        List<T> result = new List<T>();
        if (source != null)
        {
            var set = new HashSet<TKey>();

            foreach (var item in source)
            {
                // Null items never reach keySelector; the Contains check keeps at most one null.
                if (item is null)
                {
                    if (!result.Contains(item))
                    {
                        result.Add(item);
                    }
                    continue;
                }

                if (set.Add(keySelector(item)))
                {
                    result.Add(item);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 去重复
    /// </summary>
    public static IEnumerable<T> Distinct<T>(this IEnumerable<T>? source, Func<T, T, bool> equalsComparer)
    {
        List<T> result = new List<T>();
        if (source != null)
        {
            // The result is LINQ's lazy Distinct, unlike the key-based overload, which fills its
            // list up front.
            return source.Distinct(new ListCompare<T>(equalsComparer));
        }
        return result;
    }

    /// <summary>
    /// 排序
    /// </summary>
    public static IEnumerable<T> Sort<T>(this IEnumerable<T>? source, Func<T, T, long> sortComparer)
    {
        if (source != null)
        {
            // Sorting works on a copy, so the source keeps its order; List.Sort is unstable, so
            // equal items may swap places.
            var rows = source.ToList();
            rows.Sort(new SortCompare<T>(sortComparer));
            return rows;
        }
        else
        {
            return source;
        }
    }
}

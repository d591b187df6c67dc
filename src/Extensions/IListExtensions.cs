/*
 * Index search and positional insertion for IList, plus range adds that accept null input. The
 * forward and backward searches clamp their start index and return -1 when nothing matches. The
 * insertion helpers use those results to insert before the first match or after the last, and
 * without a match they fall back to the list's start or its end. AddRangeDistinct copies the list,
 * clears it, and writes back the de-duplicated union through AddRange and the Distinct overloads
 * of IEnumerableTExtensions.
 */
using System.Collections.Generic;
using System.Linq;

namespace Clarity.Framework.Extensions;

public static class IListExtensions
{
    public static int FindIndex<T>(this IList<T> @this, Predicate<T> match, int startIndex)
    {
        // A negative start is raised to 0; a start at or past Count finds nothing.
        if (startIndex < 0)
        {
            startIndex = 0;
        }
        for (var i = startIndex; i < @this.Count; i++)
        {
            if (match(@this[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public static int FindIndex<T>(this IList<T> @this, Predicate<T> match)
    {
        return @this.FindIndex(match, 0);
    }

    public static int FindLastIndex<T>(this IList<T> @this, Predicate<T> match, int startIndex)
    {
        // A start past the end is lowered to the last index. On an empty list it becomes -1 and
        // the loop does not run.
        if (startIndex > @this.Count - 1)
        {
            startIndex = @this.Count - 1;
        }
        for (var i = startIndex; i >= 0; i--)
        {
            if (match(@this[i]))
            {
                return i;
            }
        }
        return -1;
    }

    public static int FindLastIndex<T>(this IList<T> @this, Predicate<T> match)
    {
        return @this.FindLastIndex(match, @this.Count - 1);
    }

    public static IList<T> AddBefore<T>(this IList<T> @this, Predicate<T> before, T obj)
    {
        var index = @this.FindIndex(x => before(x));
        // Without a match the item goes in at position 0, before everything.
        if (index < 0)
        {
            index = 0;
        }
        @this.Insert(index, obj);

        return @this;
    }

    public static IList<T> AddBefore<T>(this IList<T> @this, Predicate<T> before, IEnumerable<T>? items)
    {
        var index = @this.FindIndex(x => before(x));
        if (index < 0)
        {
            index = 0;
        }
        if (items != null)
        {
            // Inserting at one fixed index from last to first keeps the items' order: [x,y] before
            // b in [a,b] inserts y then x at 1, giving [a,x,y,b]. ElementAt on a non-list sequence
            // walks from the start each time.
            for (int i = items.Count(); i > 0; i--)
            {
                @this.Insert(index, items.ElementAt(i - 1));
            }
        }
        return @this;
    }

    public static IList<T> AddAfter<T>(this IList<T> @this, Predicate<T> after, T obj)
    {
        var index = @this.FindLastIndex(x => after(x));
        if (index < 0)
        {
            index = @this.Count - 1;
        }
        @this.Insert(index + 1, obj);
        return @this;
    }

    public static IList<T> AddAfter<T>(this IList<T> @this, Predicate<T> after, IEnumerable<T>? items)
    {
        var index = @this.FindLastIndex(x => after(x));
        if (index < 0)
        {
            index = @this.Count - 1;
        }
        if (items != null)
        {
            // Same reverse insertion: [x,y] after a in [a,b] inserts y then x at 1, giving
            // [a,x,y,b].
            for (int i = items.Count(); i > 0; i--)
            {
                @this.Insert(index + 1, items.ElementAt(i - 1));
            }
        }
        return @this;
    }

    /// <summary>
    /// 带去重合操作,组合后写回原集合
    /// </summary>
    public static IList<T> AddRangeDistinct<T>(this IList<T> @this, IEnumerable<T>? items, Func<T, T, bool> equalFun)
    {
        var list = new List<T>();
        // Existing items go into the copy first, so Distinct, which keeps first occurrences,
        // favours items already in the list over new ones.
        list.AddRange(@this);
        @this.Clear();
        if (items != null)
        {
            list.AddRange(items);
        }
        @this.AddRange(list.Distinct(equalFun));
        return @this;
    }
    public static IList<T> AddRangeDistinct<T, TKey>(this IList<T> @this, IEnumerable<T>? items, Func<T, TKey> equalFun)
    {
        // Same rebuild, de-duplicated by key: of the items sharing a key, the earliest one
        // survives.
        var list = new List<T>();
        list.AddRange(@this);
        @this.Clear();
        if (items != null)
        {
            list.AddRange(items);
        }
        @this.AddRange(list.Distinct(equalFun));
        return @this;
    }

    /// <summary>
    /// 添加不为null的集合
    /// </summary>
    public static IList<T> AddRangeNotNull<T>(this IList<T> @this, IEnumerable<T>? items)
    {
        if (items != null)
        {
            @this.AddRange(items);
        }
        return @this;
    }

    /// <summary>
    /// 添加不为null的值
    /// </summary>
    public static IList<T> AddNotNull<T>(this IList<T> @this, T item)
    {
        // For a non-nullable value type T this check always passes, so every value is added.
        if (item != null)
        {
            @this.Add(item);
        }
        return @this;
    }
    public static IList<T> AddRange<T>(this IList<T> @this, IEnumerable<T>? items)
    {
        if (items != null)
        {
            // Adds one at a time through IList.Add, so a fixed-size list such as an array throws
            // NotSupportedException.
            foreach (var item in items)
            {
                @this.Add(item);
            }
        }
        return @this;
    }
}

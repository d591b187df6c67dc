/*
 * Adds a sequence to a set and returns how many items were new, because ISet.Add returns false for
 * a duplicate; null input adds nothing.
 */
using System.Collections.Generic;

namespace Clarity.Framework.Extensions;

public static class ISetExtensions
{
    /// <summary>
    /// 添加一个集合
    /// </summary>
    public static long AddRange<T>(this ISet<T> @set, IEnumerable<T>? items)
    {
        long count = 0;
        if (items != null)
        {
            foreach (var item in items)
            {
                count += @set.Add(item) ? 1 : 0;
            }
        }
        return count;
    }
}

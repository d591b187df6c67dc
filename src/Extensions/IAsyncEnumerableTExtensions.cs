/*
 * Drains an async sequence into a list by awaiting each element in order; a null sequence gives
 * null rather than an empty list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Clarity.Framework.Extensions;

public static class IAsyncEnumerableTExtensions
{
    public static async Task<List<T>> ToList<T>(this IAsyncEnumerable<T> elements)
    {
        if (elements != null)
        {
            var res = new List<T>();

            await foreach (var element in elements)
            {
                res.Add(element);
            }
            return res;
        }
        return null;
    }
}

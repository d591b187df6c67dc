/*
 * Adapts a delegate returning Int64 into an IComparer by clamping its sign to -1, 0 or 1, so
 * differences beyond Int32 range still order correctly. Nulls sort before everything, and a
 * missing delegate makes all items equal.
 */
using System;
using System.Collections.Generic;

namespace Clarity.Framework.Extensions;

public class SortCompare<T> : IComparer<T>
{
    private Func<T, T, Int64> _sortComparer;

    public SortCompare(Func<T, T, Int64> sortComparer)
    {
        _sortComparer = sortComparer;
    }

    public Int32 Compare(T x, T y)
    {
        if (ReferenceEquals(x, null))
        {
            return ReferenceEquals(y, null) ? 0 : -1;
        }

        if (ReferenceEquals(y, null))
        {
            return 1;
        }

        if (!ReferenceEquals(_sortComparer, null))
        {
            Int64 result = _sortComparer(x, y);
            if (result > 0)
            {
                return 1;
            }
            else if (result < 0)
            {
                return -1;
            }

            return 0;
        }

        return 0;
    }
}

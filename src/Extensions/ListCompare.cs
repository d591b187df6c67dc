using System;
using System.Collections.Generic;

namespace Clarity.Framework.Extensions;

public class ListCompare<T> : IEqualityComparer<T>
{
    /// <summary>
    /// A null comparer makes every pair unequal except two nulls.
    /// </summary>
    private Func<T, T, Boolean> _equalsComparer;

    public ListCompare(Func<T, T, Boolean> equalsComparer)
    {
        _equalsComparer = equalsComparer;
    }

    /// <summary>
    /// Equality comes from the supplied function.
    /// </summary>
    public Boolean Equals(T x, T y)
    {
        if (ReferenceEquals(x, null))
        {
            return ReferenceEquals(y, null);
        }

        if (!ReferenceEquals(_equalsComparer, null))
        {
            return _equalsComparer(x, y);
        }

        return false;
    }

    /// <summary>
    /// Items the function treats as equal must hash alike, and nothing but the function tells which
    /// those are, so every item shares one hash and Distinct or dictionaries compare them all.
    /// </summary>
    public Int32 GetHashCode(T obj)
    {
        if (!ReferenceEquals(obj, null))
        {
            return 0;
        }

        return String.Empty.GetHashCode();
    }
}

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
    /// Equality comes from the supplied function, while hashing uses the object's own GetHashCode.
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
    /// Items the function treats as equal but whose hashes differ are never compared by Distinct or
    /// dictionaries, so the two must agree.
    /// </summary>
    public Int32 GetHashCode(T obj)
    {
        if (!ReferenceEquals(obj, null))
        {
            return obj.GetHashCode();
        }

        return String.Empty.GetHashCode();
    }
}

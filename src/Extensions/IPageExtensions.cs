/*
 * One-based paging over in-memory sequences and IQueryable sources, with an optional total count.
 * The counting overloads find the page count by ceiling division and return an empty list for an
 * empty source or a page past the end. The other overloads go straight to Skip and Take. For
 * IQueryable, the count and the page are two separate queries.
 */
using System.Linq;

namespace Clarity.Framework.Extensions;

public static class IPageExtensions
{
    public static IList<T> ToPageList<T>(this IEnumerable<T>? @this, int pageNumber, int pageSize, out long count)
    {
        if (@this != null)
        {
            count = @this.LongCount();
            var pageCount = 0L;
            // Ceiling division: 25 items at size 10 give 2 remainder 5, so 3 pages. A pageSize of
            // 0 throws DivideByZeroException.
            if (count % pageSize == 0)
            {
                pageCount = count / pageSize;
            }
            else
            {
                pageCount = count / pageSize + 1;
            }
            // Page numbers below 1 are not rejected here. Page 0 asks Skip for a negative count,
            // which skips nothing, so the first page comes back.
            if (pageNumber > pageCount || pageCount == 0)
            {
                return new List<T>();
            }
            else
            {
                // Page 3 at size 10 skips 20 and takes up to 10, here items 21 to 25.
                return @this.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            }
        }
        else
        {
            count = 0;
            return new List<T>();
        }
    }

    public static IList<T> ToPageList<T>(this IEnumerable<T>? @this, int pageNumber, int pageSize)
    {
        // Rejects page numbers below 1 but counts nothing, so a page past the end just comes back
        // empty.
        if (@this == null || pageNumber <= 0)
        {
            return new List<T>();
        }
        else
        {
            return @this.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }
    }

    public static IList<T> ToPageList<T>(this IQueryable<T>? @this, int pageNumber, int pageSize, out long count)
    {
        if (@this != null)
        {
            // The count runs as its own query before the page is fetched, so data changed in
            // between can make the two disagree.
            count = @this.LongCount();
            var pageCount = 0L;
            if (count % pageSize == 0)
            {
                pageCount = count / pageSize;
            }
            else
            {
                pageCount = count / pageSize + 1;
            }
            if (pageNumber > pageCount || pageCount == 0)
            {
                return new List<T>();
            }
            else
            {
                return @this.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
            }
        }
        else
        {
            count = 0;
            return new List<T>();
        }
    }

    public static IList<T> ToPageList<T>(this IQueryable<T>? @this, int pageNumber, int pageSize)
    {
        if (@this == null || pageNumber <= 0)
        {
            return new List<T>();
        }
        else
        {
            return @this.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }
    }

}

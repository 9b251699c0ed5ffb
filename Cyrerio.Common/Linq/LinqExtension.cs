/*
 * Adds a predicate-based IndexOf that returns the zero-based position of the first matching
 * element, or -1 when nothing matches or the sequence is empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace System.Linq
{
    public static class LinqExtension
    {
        public static int IndexOf<TSource>(this IEnumerable<TSource> enumerable, Func<TSource, bool> condition)
        {
            return enumerable.Select((item, index) => new
            {
                item,
                index
            }).FirstOrDefault(item => condition(item.item))?.index ?? -1;
        }
    }
}

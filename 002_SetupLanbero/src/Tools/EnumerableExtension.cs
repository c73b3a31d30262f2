/*
 * Adds IsEmpty to any sequence. It relies on Count(), so a lazy sequence is enumerated to the end.
 */
using System.Collections.Generic;
using System.Linq;

namespace Tools
{
    public static class EnumerableExtension
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source.Count() == 0;
        }
    }
}

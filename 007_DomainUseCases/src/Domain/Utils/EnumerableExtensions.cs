using System.Collections.Generic;
using System.Linq;

namespace Domain.Utils
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when the sequence has no element.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> source) => !source.Any();
    }
}

using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TeltaNia.ExtensionMethods
{
    internal static class ManagementObjectCollectionExtensions
    {
        /// <summary>
        /// Gives the query's rows as a list, for access by index.
        /// </summary>
        public static List<ManagementBaseObject> CastToList(this ManagementObjectCollection collection)
        {
            return collection.Cast<ManagementBaseObject>().ToList();
        }
    }
}

/*
 * Lists the installed products WMI knows, with their name and install source. A product is
 * uninstalled by querying WMI again for its name and invoking Uninstall on each match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    /// <summary>
    /// Represents the Win32_Product WMI class in C#.
    /// </summary>
    /// <remarks>
    /// Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa394378.aspx
    /// Uninstall example: http://msdn.microsoft.com/en-us/library/aa391014(v=vs.85).aspx
    /// </remarks>
    public sealed class Win32Product : WmiObject
    {
        /// <summary>
        /// Private, so instances come only from Get.
        /// </summary>
        private Win32Product()
        {
        }

        public string Name { get; private set; }

        public string InstallSource { get; private set; }

        public static List<Win32Product> Get()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Product"))
            {
                // Name calls ToString without a null check, so a product with no Name throws;
                // InstallSource uses ?. and stays null.
                var products =
                    searcher.Get()
                        .Cast<ManagementObject>()
                        .Select(mObject => new Win32Product
                        {
                            WmiPath = mObject.Path.Path,
                            Name = GetPropertyOrDefault(mObject, "Name",null).ToString(),
                            InstallSource = GetPropertyOrDefault(mObject, "InstallSource", null)?.ToString()
                        });


                return products.ToList();
            }
        }
    }

    public static class Win32ProductExtensions
    {
        public static void Uninstall(this Win32Product product)
        {
            // Backslashes are doubled before quotes are escaped, so the name fits inside the
            // quoted WQL literal; for example, a\b's becomes a\\b\'s. A null Name gives Name='' in
            // the query.
            var name = product.Name?.Replace("\\", "\\\\").Replace("'", "\\'");
            var query = "SELECT * FROM Win32_Product WHERE Name='"+name+"' ";
            using (var searcher = new ManagementObjectSearcher(query))
            {
                // Every product with this exact name has Uninstall invoked, one after another.
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    var result = managementObject.InvokeMethod("Uninstall", null);
                }
            }
        }
    }
}

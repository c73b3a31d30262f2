/*
 * Lists the user accounts WMI reports, keeping each account's name and WMI path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    /// <summary>
    /// Represents the Win32_UserAccount WMI class in C#.
    /// </summary>
    /// <remarks>
    /// Reference: http://msdn.microsoft.com/en-us/library/aa394507(v=vs.85).aspx
    /// </remarks>
    public sealed class Win32UserAccount : WmiObject
    {
        /// <summary>
        /// Private, so Get is the only way to create instances.
        /// </summary>
        private Win32UserAccount()
        {
            
        }
        public string Name { get; private set; }

        public static IEnumerable<Win32UserAccount> Get()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_UserAccount"))
            {
                // Name calls ToString on the raw value, so an account whose Name is null or cannot
                // be read throws here instead of getting null.
                var accounts = searcher.Get().Cast<ManagementObject>().Select(mObject => new Win32UserAccount()
                    {
                        WmiPath = mObject.Path.Path, 
                        Name = GetPropertyOrDefault(mObject, "Name", null).ToString()
                    });


                // ToList builds the whole list before the searcher is disposed.
                return accounts.ToList();
            }
        }
    }
}

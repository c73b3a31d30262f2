/*
 * Reads SCSI controllers from WMI in two ways. An instance method returns the PNP device IDs of
 * controllers with status OK whose caption contains Intel. A static method copies every
 * controller's descriptive fields into IWin32StorageController objects. Both gather their results
 * before the searcher is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    public sealed class Win32ScsiController : WmiObject, IWin32StorageController
    {
        public string Caption { get; private set; }
        public string CreationClassName { get; private set; }
        public string DeviceID { get; private set; }
        public string DriverName { get; private set; }
        public string Manufacturer { get; private set; }
        public string Name { get; private set; }
        public string PNPDeviceID { get; private set; }
        public string Status { get; private set; }

        /// <summary>
        /// Throws when nothing matches, so a caller never receives an empty list. A matching object
        /// with a null Caption or PNPDeviceID makes ToString throw. The method reads no instance
        /// state, yet it must be called on an instance.
        /// </summary>
        public List<string> GetDeviceIdForIntelAdapters()
        {
            var deviceIds = new List<string>();

            string caption = null;
            string pnpDeviceId = null;

            // LIKE '%Intel%' matches Intel anywhere in the caption. Status='OK' drops controllers
            // that report any other state.
            var query = $"SELECT * FROM Win32_SCSIController WHERE Status='OK' AND Caption LIKE '%Intel%'";

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            {
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    caption = managementObject["Caption"].ToString();
                    pnpDeviceId = managementObject["PNPDeviceID"].ToString();
                    deviceIds.Add(pnpDeviceId);
                }

                // Count is never negative, so this throws only when the list is empty.
                if (deviceIds.Count <= 0)
                    throw new Exception("Unable to find any SCSIController for this query: " + query);

                return deviceIds;
            }
        }

        /// <summary>
        /// Queries the local ROOT\cimv2 namespace explicitly. The query runs before the searcher is
        /// disposed.
        /// </summary>
        public static IEnumerable<IWin32StorageController> GetAllControllers()
        {
            using var searcher =
                new ManagementObjectSearcher(new ManagementScope(@"\\.\ROOT\cimv2"),
                    new ObjectQuery("SELECT * FROM Win32_SCSIController"));

            // nameof makes each WMI property name the same as the C# property name, so renaming a
            // property here also changes the WMI field that is read. WmiPath is left unset for
            // these objects.
            var controllers = searcher.Get().Cast<ManagementObject>().Select(controllerObj => new Win32ScsiController
            {
                DeviceID = (string)GetPropertyOrDefault(controllerObj, nameof(DeviceID), null),
                PNPDeviceID = (string)GetPropertyOrDefault(controllerObj, nameof(PNPDeviceID), null),
                Name = (string)GetPropertyOrDefault(controllerObj, nameof(Name), null),
                Status = (string)GetPropertyOrDefault(controllerObj, nameof(Status), null),
                CreationClassName = (string)GetPropertyOrDefault(controllerObj, nameof(CreationClassName), null),
                DriverName = (string)GetPropertyOrDefault(controllerObj, nameof(DriverName), null),
                Manufacturer = (string)GetPropertyOrDefault(controllerObj, nameof(Manufacturer), null),
                Caption = (string)GetPropertyOrDefault(controllerObj, nameof(Caption), null)
            });


            return controllers.ToList();

        }
    }
}

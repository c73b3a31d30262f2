/*
 * Lists the signed Plug and Play driver records whose DeviceClass is SCSIADAPTER and copies each
 * one into an object whose properties cannot be changed from outside. Every field is read through
 * the base class's GetPropertyOrDefault, so a property the WMI object lacks becomes null instead
 * of an exception. The WMI path is kept in the inherited WmiPath.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    public sealed class Win32PnPSignedDriver : WmiObject
    {
        public string DeviceID { get; private set; }

        public string HardwareID { get; private set; }

        public string CompatID { get; private set; }

        public string Description { get; private set; }

        public string DeviceClass { get; private set; }

        public string DeviceName { get; private set; }

        public string DriverVersion { get; private set; }

        public string InfName { get; private set; }

        public bool IsSigned { get; private set; }

        public string Location { get; private set; }

        public string Manufacturer { get; private set; }

        public string PDO { get; private set; }
        
        /// <summary>
        /// Returns a fully built list, which is empty rather than null when no driver matches.
        /// IsSigned turns a missing or null value into false, so false cannot tell an unsigned
        /// driver from one with no data.
        /// </summary>
        public static IEnumerable<Win32PnPSignedDriver> GetScsiPnPSignedDrivers()
        {
            // The class filter is a fixed literal, and the $ prefix interpolates nothing. Both the
            // searcher and the result collection are disposed when the method returns.
            using (var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_PnPSignedDriver WHERE DeviceClass='SCSIADAPTER'"))
            using (var results = searcher.Get())
            {
                // Select is followed by ToList, so objects are built here before the query is
                // disposed.
                var  drivers = results.Cast<ManagementObject>().Select(softwareDevice => new Win32PnPSignedDriver
                {
                    WmiPath = softwareDevice.Path.Path,
                    DeviceID = (string) GetPropertyOrDefault(softwareDevice, "DeviceID", null),
                    HardwareID = (string)GetPropertyOrDefault(softwareDevice, "HardwareID", null),
                    CompatID = (string)GetPropertyOrDefault(softwareDevice, "CompatID", null),
                    Description = (string)GetPropertyOrDefault(softwareDevice, "Description", null),
                    DeviceClass = (string)GetPropertyOrDefault(softwareDevice, "DeviceClass", null),
                    DeviceName = (string)GetPropertyOrDefault(softwareDevice, "DeviceName", null),
                    DriverVersion = (string)GetPropertyOrDefault(softwareDevice, "DriverVersion", null),
                    InfName = (string)GetPropertyOrDefault(softwareDevice, "InfName", null),
                    IsSigned = (bool?)GetPropertyOrDefault(softwareDevice, "IsSigned", null) ?? false,
                    Location = (string)GetPropertyOrDefault(softwareDevice, "Location", null),
                    Manufacturer = (string)GetPropertyOrDefault(softwareDevice, "Manufacturer", null),
                    PDO = (string)GetPropertyOrDefault(softwareDevice, "PDO", null),
                }).ToList();
                    
                return drivers;
            }
        }
    }
}

/*
 * Copies every Win32_SCSIControllerDevice association in the local ROOT\cimv2 namespace into an
 * Antecedent/Dependent string pair. Each field is read through GetPropertyOrDefault, so a missing
 * property yields null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    public sealed class Win32ScsiControllerDevice : WmiObject, IWin32StorageControllerDevice
    {
        public string Antecedent { get; private set; }
        public string Dependent { get; private set; }

        public static IEnumerable<IWin32StorageControllerDevice> GetAllControllersDevices()
        {
            using var searcher = new ManagementObjectSearcher(new ManagementScope(@"\\.\ROOT\cimv2"),
                    new ObjectQuery("SELECT * FROM Win32_SCSIControllerDevice "));

            // nameof ties each WMI property name to the C# property of the same name. The ToList
            // call on return builds all pairs before the using declaration disposes the searcher.
            var controllerDevices = searcher.Get().Cast<ManagementObject>().Select(controllerObj => new Win32ScsiControllerDevice
            {
                Antecedent = (string)GetPropertyOrDefault(controllerObj, nameof(Antecedent), null),
                Dependent = (string)GetPropertyOrDefault(controllerObj, nameof(Dependent), null),                
            });


            return controllerDevices.ToList();

        }
    }
}

/*
 * Holds a driver's version and provider name, and IsIntel checks that name for "intel" regardless
 * of case.
 */
using System;
using SetupCore.Interfaces.Hardware;

namespace SetupCore.Hardware
{
    public class Driver : IDriver
    {
        public Version Version { get; set; }
        public string DriverProviderName { get; set; }
        public bool IsIntel => DriverProviderName.ToLower().Contains("intel");

        public override string ToString()
        {
            return $"{DriverProviderName} {Version}";
        }
    }
}

/*
 * Describes a driver's version and provider name, with one read-only flag.
 */
using System;

namespace SetupCore.Interfaces.Hardware
{
    public interface IDriver
    {
        Version Version { get; set; }

        string DriverProviderName { get; set; }

        bool IsIntel { get; }
    }
}

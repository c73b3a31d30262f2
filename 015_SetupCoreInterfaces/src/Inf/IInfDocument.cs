/*
 * A read-only view of a parsed INF file: its name, path, load state, device IDs, driver version
 * and date, class and target OS.
 */
using System;
using System.Collections.Generic;

namespace SetupCore.Interfaces.Inf
{
    public interface IInfDocument
    {
        string InfFileName { get; }

        bool IsLoaded { get; }

        IEnumerable<string> DeviceIds { get; }

        Version DriverVersion { get; }

        DateTime DriverDate { get; }

        string ClassName { get; }

        /// <summary>
        /// This is nullable, so a document may carry no extension ID.
        /// </summary>
        Guid? ExtensionId { get; }

        string Path { get; }

        IEnumerable<string> DriverFiles { get; }

        string CatFile { get; }

        IInfTargetOsVersion TargetOsVersion { get; }
    }
}

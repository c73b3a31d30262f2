/*
 * Platform state tied to an INF document. DetectPlatformConfiguration returns nothing, so its
 * results can surface only through the read-only properties: device compatibility, OS support, the
 * INF OS version and the version change.
 */
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.Platform
{
    public interface IPlatformConfiguration
    {
        bool CompatibleDeviceFound { get; }

        bool IsOsSupported { get; }

        System.Version InfOsVersion { get; }

        VersionChange VersionChange { get; }

        void DetectPlatformConfiguration(IInfDocument infDocument);

        Task<IEnumerable<IDevice>> GetNotMatchedByInfDevices(IInfDocument document);
    }
}

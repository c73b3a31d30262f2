/*
 * Loads telemetry license text asynchronously and exposes it through TelemetryLicenseContent.
 */
using System.Threading.Tasks;

namespace Interfaces
{
    public interface ITelemetryLicenseLoader
    {
        Task LoadLicenseAsync();

        string TelemetryLicenseContent { get; }
    }
}

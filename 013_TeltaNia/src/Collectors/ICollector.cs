/*
 * Contract for each collector: fill its part of the shared telemetry object.
 */
using ClientApp.Dto;

namespace TeltaNia.Collectors
{
    internal interface ICollector
    {
        void Collect(TelemetryDto data);
    }
}

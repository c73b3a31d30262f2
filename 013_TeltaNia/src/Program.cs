/*
 * Sets up a console logger, fills a TelemetryDto through CollectorsRunner, logs the whole object
 * destructured, then flushes the logger before exiting.
 */
using ClientApp.Dto;
using Serilog;
using TeltaNia.Collectors;

namespace TeltaNia
{
    internal static class Program
    {
        private static void Main()
        {
            Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();

            var data = new TelemetryDto();
            CollectorsRunner.Run(data);
            Log.ForContext(typeof(Program)).Information("Collected {@Telemetry}", data);

            Log.CloseAndFlush();
        }
    }
}

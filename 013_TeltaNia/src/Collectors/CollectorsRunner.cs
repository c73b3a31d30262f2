/*
 * Finds every type in the running assembly that implements ICollector. Each one is created with
 * its parameterless constructor and its Collect method is called by reflection, so all collectors
 * fill the same TelemetryDto. A failing collector is logged and skipped. In a development
 * configuration the exception is rethrown instead, which stops the run.
 */
using ClientApp.Dto;
using Serilog;
using TeltaNia.Config;
using System;
using System.Linq;
using System.Reflection;

namespace TeltaNia.Collectors
{
    /// <summary>
    /// Class responsible for retrieving all TelemetryDto objects from configured Collectors.
    /// </summary>
    internal class CollectorsRunner
    {
        private static ILogger _log = Log.ForContext(typeof(CollectorsRunner));

        /// <summary>
        /// Fetches all data gathered from configured collectors.
        /// </summary>
        public static void Run(TelemetryDto data)
        {
            _log.Verbose("Running all collectors");

            foreach (var collectorType in Assembly.GetExecutingAssembly()
                         .GetTypes()
                         .Where(type => type.GetInterfaces().Contains(typeof(ICollector))))
            {
                _log.Verbose($"Running {collectorType}");

                try
                {
                    // Invoke wraps exceptions thrown inside Collect in a
                    // TargetInvocationException, so that wrapper is what the catch logs and
                    // rethrows.
                    collectorType.GetMethod("Collect")
                             .Invoke(Activator.CreateInstance(collectorType), new object[] { data });
                }
                catch (Exception exception)
                {
                    _log.Error(exception,$"Exception was thrown while running collector: {collectorType}");

                    if (new AppConfigProvider().IsDevelopment())
                    {
                        throw;
                    }
                }
            }
        }
    }
}

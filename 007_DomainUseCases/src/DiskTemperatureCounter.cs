/*
 * Wraps a temperature provider as a counter: it forwards the provider's enabled state, reads
 * degrees Celsius, and turns a failed read into a sentinel value.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class DiskTemperatureCounter : IDiskTemperatureCounter
    {
        private ILogger _logger;
        private IDiskTemperatureProvider _diskTemperatureProvider;

        public bool IsEnabled => _diskTemperatureProvider.IsEnabled;

        public DiskTemperatureCounter(ILogger logger, IDiskTemperatureProvider diskTemperatureProvider)
        {
            _logger = logger;
            _diskTemperatureProvider = diskTemperatureProvider;
        }

        public double GetValue()
        {
            try
            {
                return _diskTemperatureProvider.GetDiskTemperatureCelsius();
            }
            catch (Exception ex)
            {
                _logger.Error("Exception occured during getting temperature for drive \nException:\n" + ex.Message);
                // double.MinValue marks a failed read, so consumers must tell it apart from a real
                // temperature.
                return double.MinValue;
            }
        }

        public async Task<double> GetValueAsync()
        {
            // Runs the synchronous read on the thread pool. Because GetValue catches its own
            // exceptions, the task completes with the sentinel rather than faulting.
            return await Task.Run(() => GetValue());
        }
    }
}

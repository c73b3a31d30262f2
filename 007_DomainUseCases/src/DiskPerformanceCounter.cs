/*
 * Reads a disk performance counter through an injected provider and converts the raw number to
 * kilobytes. On any failure it logs the provider's disk id and returns 0. The async variant runs
 * the same synchronous read on the thread pool.
 */
using System;
using System.Threading.Tasks;
using Domain.Interfaces;
using Domain.DataInterfaces;
using Domain.Utils;

namespace Domain.UseCases
{
    public class DiskPerformanceCounter : IDiskPerformanceCounter
    {
        public DiskPerformanceCounter(ILogger logger, IDiskPerformanceCounterProvider perfCounterProvider)
        {
            _logger = logger;
            _perfCounterProvider = perfCounterProvider;
        }
        public double GetValue()
        {
            double value = 0;
            try
            {
                // The provider value is cast to ulong before BytesToKb. If this throws, value
                // keeps its initial 0, so a failed read cannot be told apart from a real zero.
                value = ((ulong)_perfCounterProvider.GetValue()).BytesToKb();
            }
            catch (Exception e)
            {
                _logger.Error($"Cannot get value from PerformanceCounter for disk {_perfCounterProvider.DiskId}\nException:\n{e.Message}");
            }

            return value;
        }

        public async Task<double> GetValueAsync()
        {
            return await Task.Run(() => {
                return GetValue();
            });
        }

        private readonly ILogger _logger;
        private IDiskPerformanceCounterProvider _perfCounterProvider;
    }
}

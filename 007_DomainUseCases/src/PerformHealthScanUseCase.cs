/*
 * Runs a health scan for a storage device through the feature executor and returns a result object
 * from the injected factory, which is handed to the executor. HealthScanResultDto starts both
 * values at -1, so values that are never set read as not applicable.
 */
using Domain.Interfaces;
using System;
using Domain.DataInterfaces;

namespace Domain.UseCases
{
    public class HealthScanResultDto : IHealthScanResultDto
    {
        private const int NotApplicable = -1;

        public int DeviceHealth { get; set; } = NotApplicable;
        public int DeviceLifeRemaining { get; set; } = NotApplicable;
    }

    public class PerformHealthScanUseCase : IPerformHealthScanUseCase
    {
        private Func<IHealthScanResultDto> _heathScanResultCreator;
        private ILogger _logger;
        private IFeatureExecutor _featureExecutor;

        public PerformHealthScanUseCase
        (
            Func<IHealthScanResultDto> healthEntityFunc,
            IFeatureExecutor featureExecutor,
            ILogger logger
        )
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(healthEntityFunc);
            ArgumentNullException.ThrowIfNull(featureExecutor);

            _heathScanResultCreator = healthEntityFunc;
            _featureExecutor = featureExecutor;
            _logger = logger;
        }

        /// <summary>
        /// Executes HealthScan feature
        /// </summary>
        /// <param name="storageDeviceEntity">IStorageDeviceEntity</param>
        /// <returns>Returns result from packed with IHealthScanResultDto</returns>
        public IHealthScanResultDto PerformHealthScan(IStorageDeviceEntity storageDeviceEntity)
        {
            // The result is created before the try and returned even when the scan throws, so
            // callers get whatever was filled in, or the initial values if nothing was.
            IHealthScanResultDto result = _heathScanResultCreator.Invoke();

            try
            {
                _logger.Info($"Executing PerformHealthScan for drive: {storageDeviceEntity.DeviceNumber}");
                // The same object created above is passed in, and it is also the one returned.
                _featureExecutor.ExecuteHealthScan(storageDeviceEntity.DeviceNumber, false, result);
                _logger.Info($"Completed PerformHealthScan for drive: {storageDeviceEntity.DeviceNumber}");
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Failed to Perform HealthScan for device {storageDeviceEntity.DeviceNumber}");
            }

            return result;
        }
    }
}

/*
 * Queries host memory buffer data for a storage device through the feature executor, which
 * receives a result object made by the injected factory. HmbResultDto starts as unsupported,
 * disabled and size 0 until those values are set.
 */
using System;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class HmbResultDto : IHmbResultDto
    {
        public bool IsHmbSupported { get; set; }
        public bool IsEnabled { get; set; }
        public ulong HmbSize { get; set; }
    }

    public class PerformHostMemoryBufferUseCase : IPerformHostMemoryBufferUseCase
    {
        private Func<IHmbResultDto> _hmbResultDtoFactory;
        private IFeatureExecutor _featureExecutor;
        private ILogger _logger;

        public PerformHostMemoryBufferUseCase
        (
            IFeatureExecutor featureExecutor,
            Func<IHmbResultDto> hmbResultDtoFactory,
            ILogger logger
        )
        {
            ArgumentNullException.ThrowIfNull(featureExecutor);
            ArgumentNullException.ThrowIfNull(hmbResultDtoFactory);
            ArgumentNullException.ThrowIfNull(logger);

            _featureExecutor = featureExecutor;
            _hmbResultDtoFactory = hmbResultDtoFactory;
            _logger = logger;
        }

        /// <summary>
        /// Performs HostMemoryBuffer feature
        /// </summary>
        /// <param name="storageDevice">IStorageDeviceEntity</param>
        /// <param name="hmbResult">Returns IHmbResultDto with result</param>
        /// <returns>Returns either feature was executed (true) or not (false)</returns>
        public bool PerformHostMemoryBuffer(IStorageDeviceEntity storageDevice, out IHmbResultDto hmbResult)
        {
            // Assigned before the try so the out parameter is set on every path. On false the
            // caller still gets this object, holding whatever was written to it before the
            // exception.
            hmbResult = _hmbResultDtoFactory.Invoke();

            try
            {
                _logger.Info($"Executing PerformHostMemoryBuffer for drive: {storageDevice.DeviceNumber}");
                _featureExecutor.ExecuteHostMemoryBuffer(storageDevice.DeviceNumber, false, hmbResult);
                _logger.Info($"Completed PerformHostMemoryBuffer for drive: {storageDevice.DeviceNumber}");
                // true only means the executor returned without an exception; whether the buffer
                // is supported or enabled is read from hmbResult.
                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Exception throws at PerformHostMemoryBuffer for device {storageDevice.DeviceNumber}");
            }

            return false;
        }
    }
}

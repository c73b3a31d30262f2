/*
 * Creates one runnable clear-write-cache use case per device returned by GetStorageNvmeDevicesDto,
 * keyed by device number. It uses the injected factory. Any exception stops the loop, is logged,
 * and makes the method return false.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;

namespace Domain.UseCases
{
    public class ShowClearWriteCacheUseCase : IShowClearWriteCacheUseCase
    {
        public ShowClearWriteCacheUseCase(ILogger logger, IDeviceMapper deviceMapper, Func<IStorageDeviceDto, IExclusiveRunnableUseCase> clearWriteCacheCreator)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(deviceMapper);
            ArgumentNullException.ThrowIfNull(clearWriteCacheCreator);
            _logger = logger;
            _deviceMaper = deviceMapper;
            _clearWriteCacheUseCaseCreator = clearWriteCacheCreator;
        }

        public bool PopulateClearWriteCacheUseCases(out Dictionary<uint, IExclusiveRunnableUseCase> clearWriteCacheUseCases)
        {
            // The dictionary is created before the try, so the caller always gets a non-null
            // dictionary. After a failure it holds the entries added so far.
            clearWriteCacheUseCases = new Dictionary<uint, IExclusiveRunnableUseCase>();
            try
            {
                _logger.InfoWithSeparator("Executing PopulateClearWriteCacheUseCases");
                var devices = _deviceMaper.GetStorageNvmeDevicesDto();
                foreach (var device in devices)
                {
                    var clearWriteCacheUseCase = _clearWriteCacheUseCaseCreator(device);
                    // Dictionary.Add throws if two devices report the same device number. That
                    // exception is caught below and turns the whole call into a failure.
                    clearWriteCacheUseCases.Add(device.DeviceNumber, clearWriteCacheUseCase);
                }
                _logger.Info("Completed PopulateClearWriteCacheUseCases");
            }
            catch (Exception e)
            {
                _logger.Error("Exception occurred during populating clear write cache use cases " + e.Message);
                return false;
            }

            return true;
        }

        private ILogger _logger;
        private IDeviceMapper _deviceMaper;
        private Func<IStorageDeviceDto, IExclusiveRunnableUseCase> _clearWriteCacheUseCaseCreator;
    }
}

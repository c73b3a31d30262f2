/*
 * Builds one firmware update view model for each storage device the device mapper reports, keyed
 * by device number. For each device it first creates a use case from the shared feature executor,
 * the device number and the logger. It then passes that use case to the view model factory, so
 * each view model gets its own use case.
 */
namespace Presentation.ViewModels
{
    using Domain.DataInterfaces;
    using Domain.Interfaces;
    using Presentation.Interfaces;
    using System;
    using System.Collections.Generic;

    public class FirmwareUpdateViewModelProvider : IFirmwareUpdateViewModelProvider
    {
        /// <summary>
        /// Called once per device, after the use case factory, with the device number and the use
        /// case just built.
        /// </summary>
        private Func<uint, IPerformFirmwareUpdateUseCase, 
            IFirmwareUpdateViewModel> _firmwareUpdateViewModelCreator;

        private Func<IFeatureExecutor, uint,
            ILogger, IPerformFirmwareUpdateUseCase> _firmwareUpdateUsecaseCreator;

        /// <summary>
        /// The same executor instance is given to every use case this provider creates.
        /// </summary>
        private IFeatureExecutor _featureExecutor;

        private ILogger _logger;

        private IDeviceMapper _deviceMapper;
        
        public FirmwareUpdateViewModelProvider(ILogger logger,
                                               IDeviceMapper driveDataProvider,
                                               Func<uint, 
                                                   IPerformFirmwareUpdateUseCase, 
                                                   IFirmwareUpdateViewModel> firmwareUpdateViewModelCreator,
                                               IFeatureExecutor featureExecutor,
                                               Func<IFeatureExecutor,
                                                    uint,
                                                    ILogger,
                                                    IPerformFirmwareUpdateUseCase> firmwareUpdateUsecaseCreator)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(driveDataProvider, nameof(driveDataProvider));
            ArgumentNullException.ThrowIfNull(firmwareUpdateViewModelCreator, nameof(firmwareUpdateViewModelCreator));
            ArgumentNullException.ThrowIfNull(featureExecutor, nameof(featureExecutor));
            ArgumentNullException.ThrowIfNull(firmwareUpdateUsecaseCreator, nameof(firmwareUpdateUsecaseCreator));
            _logger = logger;
            _deviceMapper = driveDataProvider;
            _firmwareUpdateViewModelCreator = firmwareUpdateViewModelCreator;
            _featureExecutor = featureExecutor;
            _firmwareUpdateUsecaseCreator = firmwareUpdateUsecaseCreator;
        }

        /// <summary>
        /// Returns a new dictionary on each call, and an empty device list gives an empty
        /// dictionary. Any exception, including one from a factory, stops the whole build and
        /// returns null rather than a partial map. For example, two devices both reporting number 3
        /// make Add throw, so the caller gets null.
        /// </summary>
        public IDictionary<uint, IFirmwareUpdateViewModel> GetFirmwareUpdateViewModels()
        {
            Dictionary<uint, IFirmwareUpdateViewModel> firmwareUpdateViewModels = new Dictionary<uint, IFirmwareUpdateViewModel>();
            try
            {
                IEnumerable<IStorageDeviceDto> storageDevices = this._deviceMapper.GetStorageDevicesDto();
                foreach(IStorageDeviceDto storage in storageDevices)
                {
                    uint deviceNumber = storage.DeviceNumber;
                    IPerformFirmwareUpdateUseCase useCase = _firmwareUpdateUsecaseCreator.Invoke(_featureExecutor, deviceNumber, _logger);
                    firmwareUpdateViewModels.Add(deviceNumber, _firmwareUpdateViewModelCreator.Invoke(deviceNumber, useCase));
                }
            }
            catch(Exception e)
            {
                // Only the exception message goes into the log text, not the exception object or
                // its stack trace.
                this._logger.Error("Exception occurred during populating firmware update use cases " + e.Message);
                return null;
            }

            return firmwareUpdateViewModels;
        }
    }
}

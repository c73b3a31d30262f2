/*
 * Builds, for each device returned by GetStorageNvmeDevicesDto, a pair that a caller can use to
 * show and apply a customize FastLane profile. It fetches the device's data provider from the
 * feature executor and maps the device's partitions through the partition factory. It then reads
 * whether the provider can run and its current status, and combines these into a display entity.
 * It also creates the use case that performs the change, passing on the logger, the file-system
 * and hint factories, and the device number. Failures are handled per device, so one bad device
 * does not stop the others.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;

namespace Domain.UseCases
{
    public class ShowCustomizeFastLaneUseCase : IShowCustomizeFastLaneUseCase
    {
        public ShowCustomizeFastLaneUseCase(IDeviceMapper deviceMapper, IFeatureExecutor featureExecutor, ILogger logger, 
        Func<string, IFileSystemInfoWrapper> fileSystemInfoWrapperFactory, Func<string, bool, long, string, string, IHintEntity> hintFactory,
        Func<bool, CustomizeFastLaneStatus, IEnumerable<IPartitionEntity>, ICustomizeFastLaneEntity> customizeFastLaneFactory, 
        Func<ICustomizeFastLaneDataProvider, ILogger, Func<string, IFileSystemInfoWrapper> , Func<string , bool, long, string, string, IHintEntity >, uint, IPerformCustomizeFastLaneUseCase> performCustomizeFastLaneUseCaseFactory,
        Func<IPartitionDto, IPartitionEntity> partitionEntityFactory)
        {
            ArgumentNullException.ThrowIfNull(deviceMapper);
            ArgumentNullException.ThrowIfNull(featureExecutor);
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(fileSystemInfoWrapperFactory);
            ArgumentNullException.ThrowIfNull(hintFactory);
            ArgumentNullException.ThrowIfNull(customizeFastLaneFactory);
            ArgumentNullException.ThrowIfNull(performCustomizeFastLaneUseCaseFactory);
            ArgumentNullException.ThrowIfNull(partitionEntityFactory);
            _deviceMapper = deviceMapper;
            _featureExecutor = featureExecutor;
            _logger = logger;

            _fileSystemInfoWrapperFactory = fileSystemInfoWrapperFactory;
            _hintFactory = hintFactory;
            _performCustomizeFastLaneUseCaseFactory = performCustomizeFastLaneUseCaseFactory;
            _customizeFastLaneFactory = customizeFastLaneFactory;
            _partitionEntityFactory = partitionEntityFactory;
        }

        public bool PopulateCustomizeFastLaneData(out Dictionary<uint, (ICustomizeFastLaneEntity, IPerformCustomizeFastLaneUseCase)> customizeFastLaneData)
        {
            customizeFastLaneData = new Dictionary<uint, (ICustomizeFastLaneEntity, IPerformCustomizeFastLaneUseCase)>();
            _logger.InfoWithSeparator("Executing PopulateCustomizeFastLaneData");
            // This call is outside the try. An exception while listing devices reaches the caller
            // instead of giving false.
            var devices = _deviceMapper.GetStorageNvmeDevicesDto();
            // Becomes false if any device fails. The result is false even when other devices were
            // added successfully.
            bool success = true;

            foreach (var device in devices)
            {
                // Declared outside the try so that the catch can log the last operation status. If
                // the failure happens before GetCustomizeFastLaneStatus, it stays null and the log
                // shows empty fields.
                IOperationStatus? operationStatus = null;

                try
                {
                    var customizeFastLaneDataProvider = _featureExecutor.GetCustomizeFastLaneDataProvider(device.DeviceNumber);
                    var partitionsDto =  _deviceMapper.GetPartitionsDto(device.DeviceNumber, true);
                    var partitions = new List<IPartitionEntity>();
                    foreach (var partitionDto in partitionsDto)
                    {
                        partitions.Add(_partitionEntityFactory(partitionDto));
                    }

                    // Whether a profile can be applied depends only on the IsSuccess flag of
                    // CanRun. The rest of that result is not used.
                    var canApplyProfile = customizeFastLaneDataProvider.CanRun().IsSuccess;
                    // The status comes from the out parameter. The returned operation status is
                    // kept only so the catch block can report it.
                    operationStatus = customizeFastLaneDataProvider.GetCustomizeFastLaneStatus(out CustomizeFastLaneStatus status);
                    var customizeFastLaneEntity = _customizeFastLaneFactory(canApplyProfile, status, partitions);
                    var performCustomizeFastLaneUseCase =
                        _performCustomizeFastLaneUseCaseFactory(customizeFastLaneDataProvider, _logger,
                            _fileSystemInfoWrapperFactory, _hintFactory, device.DeviceNumber);

                    // A failing device is left out of the dictionary. A repeated device number
                    // makes Add throw, which counts as that device's failure.
                    customizeFastLaneData.Add(device.DeviceNumber, (customizeFastLaneEntity, performCustomizeFastLaneUseCase));
                }
                catch (Exception e)
                {
                    // The device number and model number are logged with the operation data so the
                    // failing device can be identified.
                    string deviceInfo = $"device number: {device.DeviceNumber} device model number {device.ModelNumber}";
                    string operationData = $"operation code:{operationStatus?.Code} message:{operationStatus?.Message} category: {operationStatus?.Category} is success:{operationStatus?.IsSuccess}";
                    _logger.Error(e, $"Exception occurred during ShowCustomizeFastlaneUseCase for device: {deviceInfo}  operation data: {operationData}");
                    success = false;
                }
            }
            _logger.InfoWithSeparator("Completed PopulateCustomizeFastLaneData");
            return success;
        }

        private IDeviceMapper _deviceMapper;
        private IFeatureExecutor _featureExecutor;
        private ILogger _logger;
        private Func<string, IFileSystemInfoWrapper> _fileSystemInfoWrapperFactory;
        private Func<string, bool, long, string, string, IHintEntity> _hintFactory;
        private Func<bool, CustomizeFastLaneStatus, IEnumerable<IPartitionEntity>, ICustomizeFastLaneEntity> _customizeFastLaneFactory;
        private Func<ICustomizeFastLaneDataProvider, ILogger, Func<string, IFileSystemInfoWrapper>, Func<string, bool, long, string, string, IHintEntity>, uint, IPerformCustomizeFastLaneUseCase> _performCustomizeFastLaneUseCaseFactory;

        private Func<IPartitionDto, IPartitionEntity> _partitionEntityFactory;
    }
}

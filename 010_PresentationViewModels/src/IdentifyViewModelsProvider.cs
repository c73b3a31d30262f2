/*
 * Builds one identify view model per NVMe storage device reported by the device mapper, keyed by
 * device number, using the injected factory for each.
 */
using System;
using Presentation.Interfaces;
using System.Collections.Generic;
using Domain.DataInterfaces;

namespace Presentation.ViewModels
{
    public class IdentifyViewModelsProvider : IIdentifyViewModelsProvider
    {
        private readonly Func<uint, IIdentifyViewModel> _identifyVmCreator;
        private readonly IDeviceMapper _deviceMapper;

        public IdentifyViewModelsProvider(Func<uint, IIdentifyViewModel> identifyVmCreator,IDeviceMapper deviceMapper)
        {
            ArgumentNullException.ThrowIfNull(identifyVmCreator);
            ArgumentNullException.ThrowIfNull(deviceMapper);

            _identifyVmCreator = identifyVmCreator;
            _deviceMapper = deviceMapper;
        }

        public IDictionary<uint,IIdentifyViewModel> GetIdentifyViewModels()
        {
            Dictionary<uint,IIdentifyViewModel> identifyVmDictionary = new();
            var storageDevicesDtos = _deviceMapper.GetStorageNvmeDevicesDto();

            foreach (var device in storageDevicesDtos)
            {
                // Dictionary.Add throws ArgumentException if two devices report the same number.
                // The factory runs once per device on every call to GetIdentifyViewModels, so each
                // call yields fresh view models.
                identifyVmDictionary.Add(device.DeviceNumber,_identifyVmCreator(device.DeviceNumber));

            }

            return identifyVmDictionary;
        }
    }
}

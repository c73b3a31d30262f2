using System;
using System.Collections.Generic;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.Entities
{
    /// <summary>
    /// A driver for one drive: the one it runs on, or the packaged one it could run on. The IDs
    /// and the provider come from the drive; the version and provider type are given.
    /// </summary>
    public class DriverEntity : IDriverEntity
    {
        public DriverEntity(IStorageDeviceDto storageDeviceDto, Version version, ProviderType providerType)
        {
            DeviceNumber = storageDeviceDto.DeviceNumber;
            Provider = storageDeviceDto.DriverProvider;
            HardwareIds = storageDeviceDto.HardwareIds;
            CompatibleIds = storageDeviceDto.CompatibleIds;
            Version = version;
            ProviderType = providerType;
        }

        public IList<string> CompatibleIds { get; }
        public string Provider { get; }
        public Version Version { get; }
        public IList<string> HardwareIds { get; }
        public uint DeviceNumber { get; }
        public ProviderType ProviderType { get; }
    }
}

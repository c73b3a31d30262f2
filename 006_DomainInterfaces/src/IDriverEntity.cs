/*
 * Describes a driver for one device: provider name and type, version, and hardware and compatible
 * IDs; IShowDriverInfoUseCase pairs an installed and a new one per device.
 */
using System;
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IDriverEntity
    {
        IList<string> CompatibleIds { get; }
        string Provider { get; }
        Version Version { get; }
        IList<string> HardwareIds { get; }
        uint DeviceNumber { get; }
        ProviderType ProviderType { get; }
    }
}

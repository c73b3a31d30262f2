/*
 * Pairs a device model number with the identify items read for that device.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IDeviceIdentifyEntity
    {
        string DeviceModelNumber { get; }
        List<IIdentifyItemEntity> IdentifyItems { get; }
    }
}

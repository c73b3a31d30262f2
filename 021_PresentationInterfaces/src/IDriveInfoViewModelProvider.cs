/*
 * Supplies each drive's entity paired with its view model, in a dictionary keyed by uint.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IDriveInfoViewModelProvider
    {
        IDictionary<uint, (IStorageDeviceEntity storageDeviceEntity, IDriveViewModel driveViewModel)> GetStorageDeviceViewModels();
    }
}

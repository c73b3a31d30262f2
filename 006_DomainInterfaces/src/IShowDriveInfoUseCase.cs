/*
 * Lists storage device entities through out and returns success.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowDriveInfoUseCase
    {
        bool PopulateStorageDevices(out IList<IStorageDeviceEntity> storageDevices);
    }
}

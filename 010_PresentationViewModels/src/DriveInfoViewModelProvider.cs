/*
 * Builds one drive view model per storage device. It first asks the drive-info use case to fill a
 * list of storage devices. It then asks the driver-info use case for a map of driver-entity pairs
 * keyed by device number. Each device is passed to the creator delegate with the first entity of
 * its pair, and the result maps each device number to the device and its view model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Presentation.Interfaces;
using Domain.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveInfoViewModelProvider : IDriveInfoViewModelProvider
    {
        private IShowDriveInfoUseCase _showDriveInfoUseCase;
        private Func<IStorageDeviceEntity, IShowDriveInfoUseCase, IDriverEntity, IDriveViewModel> _storageDeviceViewModelCreator;
        private IShowDriverInfoUseCase _showDriverInfoUseCase;

        public DriveInfoViewModelProvider(
            IShowDriveInfoUseCase showDriveInfoUseCase,
            Func<IStorageDeviceEntity, IShowDriveInfoUseCase, IDriverEntity, IDriveViewModel> storageDeviceViewModelCreator,
            IShowDriverInfoUseCase showDriverInfoUseCase)
        {
            ArgumentNullException.ThrowIfNull(showDriveInfoUseCase);
            ArgumentNullException.ThrowIfNull(storageDeviceViewModelCreator);
            ArgumentNullException.ThrowIfNull(showDriverInfoUseCase);

            _showDriveInfoUseCase = showDriveInfoUseCase;
            _storageDeviceViewModelCreator = storageDeviceViewModelCreator;
            _showDriverInfoUseCase = showDriverInfoUseCase;
        }

        public IDictionary<uint, (IStorageDeviceEntity storageDeviceEntity, IDriveViewModel driveViewModel)> GetStorageDeviceViewModels()
        {
            IDictionary<uint, (IStorageDeviceEntity storageDevice, IDriveViewModel storageDeiceVm)> storageDeviceViewModels
                                = new Dictionary<uint, (IStorageDeviceEntity storageDevice, IDriveViewModel storageDeiceVm)>();

            _showDriveInfoUseCase.PopulateStorageDevices(out IList<IStorageDeviceEntity> storageDevices);

            // OrderBy on !IsOsDrive puts false before true, so OS drives come first; OrderBy is
            // stable, so the other drives keep the order the use case gave them.
            var orderedStorageDevices = storageDevices.OrderBy(x => !x.IsOsDrive);

            _showDriverInfoUseCase.PopulateDriverEntities(out IDictionary<uint, (IDriverEntity, IDriverEntity)> driveDriverTuple);

            foreach (IStorageDeviceEntity device in orderedStorageDevices)
            {
                // The indexer throws KeyNotFoundException if a device's number has no entry in the
                // driver map, which aborts the whole call.
                IDriveViewModel deviceViewModel = _storageDeviceViewModelCreator.Invoke(device, _showDriveInfoUseCase,
                                                                                        driveDriverTuple[device.DeviceNumber].Item1);
                // Add throws ArgumentException if two devices report the same device number.
                storageDeviceViewModels.Add(device.DeviceNumber, (device, deviceViewModel));
            }
            return storageDeviceViewModels;
        }
    }
}

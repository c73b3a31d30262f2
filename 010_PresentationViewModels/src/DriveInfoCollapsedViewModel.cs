/*
 * Wraps a single drive view model for the collapsed drive-info view, rejecting null at
 * construction so StorageDeviceViewModel is never null.
 */
using System;
using Presentation.Interfaces;
using Domain.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveInfoCollapsedViewModel : IDriveInfoCollapsedViewModel
    {
        public DriveInfoCollapsedViewModel(IDriveViewModel storageDeviceViewModel)
        {
            ArgumentNullException.ThrowIfNull(storageDeviceViewModel);
            StorageDeviceViewModel = storageDeviceViewModel;
        }

        public IDriveViewModel StorageDeviceViewModel { get; }
    }
}

/*
 * Per-drive feature page view model: exposes the drive information and one view model per feature,
 * from diagnostic scans and secure erase to trim, firmware and driver updates, FastLane, write
 * cache, SMART, identify data and over-provisioning.
 */
using System;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IDriveFeaturesViewModel : INotifyPropertyChanged
    {
        IDriveViewModel DriveInfoViewModel { get; }
        IDiagnosticScanSelectionViewModel DiagnosticScanSelector { get; }
        ISecureEraseViewModel DiskSecureEraseViewModel { get; }
        ITrimViewModel TrimViewModel { get; }
        IFirmwareUpdateViewModel FirmwareUpdateViewModel { get; }
        IFastLaneContainerViewModel FastLaneContainerViewModel { get; }
        IClearWriteCacheViewModel ClearWriteCacheViewModel { get; }
        ISmartInformationViewModel SmartInformationViewModel { get; }
        IDriverUpdateViewModel DriverUpdateViewModel { get; }
        IIdentifyViewModel IdentifyViewModel { get; }
        IUserOverprovisioningViewModel UserOverprovisioningViewModel { get; }
        /// <summary>
        /// The selection is a System.Type rather than an instance or enum value, and it can be set
        /// from outside.
        /// </summary>
        Type SelectedFeature { get; set; }
    }
}

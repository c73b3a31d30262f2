/*
 * Holds one drive's feature view models, picked by feature name from a list of (name, view model)
 * pairs and cast to their specific interfaces. Two composite view models are built through
 * supplied factory delegates, but only when both of their parts are present. The fast lane
 * container needs the standard and custom fast lane view models, and the diagnostic scan selector
 * needs the extended and short scans. SelectedFeature stays writable so DriveContainerViewModel
 * can save and restore it across rebuilds.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveFeaturesViewModel : NotifyPropertyChanged, IDriveFeaturesViewModel
    {
        private bool _isAnyFeatureRunning;

        public DriveFeaturesViewModel(
                IDriveViewModel storageDeviceViewModel,
                ISmartInformationViewModel smartInformationViewModel,
                IIdentifyViewModel identifyViewModel,
                List<(FeatureName, IExclusiveFeatureViewModel)> exclusiveFeatureVms,
                Func<IFastLaneViewModel, ICustomizeFastLaneViewModel, IFastLaneContainerViewModel> fastLaneContainerVmFactory,
                Func<uint, IDictionary<DiagnosticScanType, IDiagnosticScanViewModel>,
                 IDiagnosticScanSelectionViewModel> diagnosticScanSelectionVmCreator)
        {
            // Only these three are required; a null smart information or identify view model just
            // leaves its property null.
            ArgumentNullException.ThrowIfNull(storageDeviceViewModel, nameof(storageDeviceViewModel));
            ArgumentNullException.ThrowIfNull(fastLaneContainerVmFactory, nameof(fastLaneContainerVmFactory));
            ArgumentNullException.ThrowIfNull(diagnosticScanSelectionVmCreator, nameof(diagnosticScanSelectionVmCreator));

            DriveInfoViewModel = storageDeviceViewModel;
            SmartInformationViewModel = smartInformationViewModel;
            IdentifyViewModel = identifyViewModel;
            // For a missing name, FirstOrDefault returns the default tuple, whose Item2 is null,
            // so the property becomes null. A present entry of the wrong type makes the explicit
            // cast throw InvalidCastException.
            DiskSecureEraseViewModel = (ISecureEraseViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.SecureErase).Item2;
            UserOverprovisioningViewModel = (IUserOverprovisioningViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.UserOverProvisioning).Item2;
            DriverUpdateViewModel = (IDriverUpdateViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.DriverUpdate).Item2;
            FirmwareUpdateViewModel = (IFirmwareUpdateViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.FirmwareUpdate).Item2;
            ClearWriteCacheViewModel = (IClearWriteCacheViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.ClearWriteCache).Item2;
            TrimViewModel = (ITrimViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.Trim).Item2;

            // Both scans arrive under FeatureName.DiagnosticScan, so the ScanType test separates
            // them. The as-cast with ?. makes a non-scan entry compare false instead of throwing.
            var extendedScanViewModel = (IDiagnosticScanViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.DiagnosticScan && (t.Item2 as IDiagnosticScanViewModel)?.ScanType == DiagnosticScanType.Extended).Item2;
            var quickScanViewModel = (IDiagnosticScanViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.DiagnosticScan && (t.Item2 as IDiagnosticScanViewModel)?.ScanType == DiagnosticScanType.Short).Item2;
            var standardFastLaneVM = (IFastLaneViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.FastLane).Item2;
            var customFastLaneVM = (ICustomizeFastLaneViewModel)exclusiveFeatureVms.FirstOrDefault(t => t.Item1 == FeatureName.CustomizeFastLane).Item2;

            // Built only when both fast lane parts exist; otherwise the property is null and the
            // factory is never called.
            FastLaneContainerViewModel = standardFastLaneVM is null || customFastLaneVM is null ? null
                    : fastLaneContainerVmFactory(standardFastLaneVM, customFastLaneVM);

            // Uses the extended scan's DeviceNumber and maps each scan type to its view model. If
            // either scan is missing, no selector is created and the property is null.
            DiagnosticScanSelector = extendedScanViewModel is null || quickScanViewModel is null ? null : diagnosticScanSelectionVmCreator(extendedScanViewModel.DeviceNumber,
                                    new Dictionary<DiagnosticScanType, IDiagnosticScanViewModel>
                                    {
                                        {DiagnosticScanType.Extended, extendedScanViewModel },
                                        {DiagnosticScanType.Short, quickScanViewModel }
                                    });
        }

        public IDriveViewModel DriveInfoViewModel { get; }

        public IDiagnosticScanSelectionViewModel DiagnosticScanSelector { get; }

        public ISecureEraseViewModel DiskSecureEraseViewModel { get; }
        public ITrimViewModel TrimViewModel { get; }
        public IFirmwareUpdateViewModel FirmwareUpdateViewModel { get; }
        public IFastLaneContainerViewModel FastLaneContainerViewModel { get; }
        public IClearWriteCacheViewModel ClearWriteCacheViewModel { get; }
        public ISmartInformationViewModel SmartInformationViewModel { get; }
        public IDriverUpdateViewModel DriverUpdateViewModel { get; }
        public IIdentifyViewModel IdentifyViewModel { get; }
        public IUserOverprovisioningViewModel UserOverprovisioningViewModel { get; }

        /// <summary>
        /// Starts null despite the non-nullable type. DriveContainerViewModel writes it back after
        /// each refresh and sets null for a drive with no saved selection.
        /// </summary>
        public Type SelectedFeature { get; set; } = null!;
    }
}

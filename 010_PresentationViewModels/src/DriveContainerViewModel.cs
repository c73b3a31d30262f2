/*
 * Builds one drive switch view model per detected drive. It asks each feature provider for its
 * per-drive view models, matches them to each drive info entry by key, and passes them to a
 * features factory and a switch provider. The constructor builds the list once, synchronously.
 * Each later UpdateAsync rebuilds it on a worker task and then swaps the contents of the bound
 * collection. Because a rebuild replaces every view model, each drive's selected feature is saved
 * by device number before it and reapplied after it. The over-provisioning and secure erase view
 * models are handed to their providers first.
 */
using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Presentation.ViewModels
{
    public class DriveContainerViewModel : RefreshableBase, IDriveContainerViewModel
    {
        private ILogger _logger;
        private readonly IDriveDiagnosticScanViewModelsProvider _diskDiagnosticScanViewModelsProvider;
        private readonly ISecureEraseViewModelsProvider _diskSecureEraseViewModelsProvider;
        private readonly ITrimViewModelsProvider _trimViewModelsProvider;
        private readonly IFirmwareUpdateViewModelProvider _firmwareUpdateViewModelsProvider;
        private readonly IFastLaneContainerViewModelProvider _fastLaneContainerViewModelProvider;
        private readonly IClearWriteCacheViewModelsProvider _clearWriteCacheViewModelProvider;
        private readonly IDriveInfoViewModelProvider _driveInfoViewModelProvider;
        private readonly ISmartInformationViewModelsProvider _smartInformationViewModelsProvider;
        /// <summary>
        /// Working list that GetData clears and fills. DriveSwitchViewModelList is a separate
        /// collection copied from it, so a rebuild does not change what is exposed until
        /// UpdateAsync copies the results over.
        /// </summary>
        private IList<IDriveSwitchViewModel> _driveSwitchViewModels;
        private IDriveFeaturesViewModelFactory _driveFeatureVMCreator;
        private IDriveSwitchViewModelProvider _driveSwitchViewModelProvider;
        private IDriverUpdateViewModelProvider _driverUpdateViewModelProvider;
        private IIdentifyViewModelsProvider _identifyViewModelsProvider;
        private IUserOverprovisioningViewModelsProvider _userProvisioningViewModelsProvider;

        /// <summary>
        /// Maps device number to selected feature type only during one update.
        /// SaveSelectedFeaturesList fills it, and LoadSelectedFeaturesList reads it and then
        /// empties it.
        /// </summary>
        private Dictionary<uint, Type> _savedSelectedFeatures = new Dictionary<uint, Type>();

        public DriveContainerViewModel(ILogger logger,
                IDriveInfoViewModelProvider driveInfoViewModelProvider,
                IDriveDiagnosticScanViewModelsProvider diskDiagnosticScanViewModelsProvider,
                ISecureEraseViewModelsProvider diskSecureEraseViewModelsProvider,
                ITrimViewModelsProvider trimViewModelsProvider,
                IFirmwareUpdateViewModelProvider firmwareUpdateViewModelsProvider,
                IFastLaneContainerViewModelProvider fastLaneViewModelProvider,
                IClearWriteCacheViewModelsProvider clearWriteCacheViewModelProvider,
                IDriveFeaturesViewModelFactory driveFeatureVmFactory,
                ISmartInformationViewModelsProvider smartInformationViewModelsProvider,
                ITransferSpeedConverter transferSpeedConverter,
                ITemperatureConverter temperatureConverter,
                IEventNotifier eventNotifier,
                IDriveSwitchViewModelProvider driveSwitchViewModelProvider,
                IDriverUpdateViewModelProvider driverUpdateViewModelProvider,
                IIdentifyViewModelsProvider identifyViewModelsProvider,
                IUserOverprovisioningViewModelsProvider userProvisioningViewModelsProvider)
                : base(eventNotifier)
        {
            // Every dependency except the event notifier, which goes straight to the base class,
            // is checked here. A missing one therefore fails at construction rather than on first
            // use.
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(driveInfoViewModelProvider, nameof(driveInfoViewModelProvider));
            ArgumentNullException.ThrowIfNull(diskDiagnosticScanViewModelsProvider, nameof(diskDiagnosticScanViewModelsProvider));
            ArgumentNullException.ThrowIfNull(diskSecureEraseViewModelsProvider, nameof(diskSecureEraseViewModelsProvider));
            ArgumentNullException.ThrowIfNull(trimViewModelsProvider, nameof(trimViewModelsProvider));
            ArgumentNullException.ThrowIfNull(firmwareUpdateViewModelsProvider, nameof(firmwareUpdateViewModelsProvider));
            ArgumentNullException.ThrowIfNull(fastLaneViewModelProvider, nameof(fastLaneViewModelProvider));
            ArgumentNullException.ThrowIfNull(clearWriteCacheViewModelProvider, nameof(clearWriteCacheViewModelProvider));
            ArgumentNullException.ThrowIfNull(driveFeatureVmFactory, nameof(driveFeatureVmFactory));
            ArgumentNullException.ThrowIfNull(smartInformationViewModelsProvider, nameof(smartInformationViewModelsProvider));
            ArgumentNullException.ThrowIfNull(transferSpeedConverter, nameof(transferSpeedConverter));
            ArgumentNullException.ThrowIfNull(temperatureConverter, nameof(temperatureConverter));
            ArgumentNullException.ThrowIfNull(driveSwitchViewModelProvider, nameof(driveSwitchViewModelProvider));
            ArgumentNullException.ThrowIfNull(driverUpdateViewModelProvider, nameof(driverUpdateViewModelProvider));
            ArgumentNullException.ThrowIfNull(identifyViewModelsProvider, nameof(identifyViewModelsProvider));
            ArgumentNullException.ThrowIfNull(userProvisioningViewModelsProvider, nameof(userProvisioningViewModelsProvider));

            _logger = logger;
            _diskDiagnosticScanViewModelsProvider = diskDiagnosticScanViewModelsProvider;
            _diskSecureEraseViewModelsProvider = diskSecureEraseViewModelsProvider;
            _trimViewModelsProvider = trimViewModelsProvider;
            _firmwareUpdateViewModelsProvider = firmwareUpdateViewModelsProvider;
            _fastLaneContainerViewModelProvider = fastLaneViewModelProvider;
            _clearWriteCacheViewModelProvider = clearWriteCacheViewModelProvider;
            _smartInformationViewModelsProvider = smartInformationViewModelsProvider;
            _driveInfoViewModelProvider = driveInfoViewModelProvider;
            _driveFeatureVMCreator = driveFeatureVmFactory;
            // The two converters are only stored and exposed as public properties; nothing else in
            // this class uses them.
            TransferSpeedConverter = transferSpeedConverter;
            TemperatureConverter = temperatureConverter;
            _driveSwitchViewModelProvider = driveSwitchViewModelProvider;
            _driverUpdateViewModelProvider = driverUpdateViewModelProvider;
            _identifyViewModelsProvider = identifyViewModelsProvider;
            _userProvisioningViewModelsProvider = userProvisioningViewModelsProvider;

            _driveSwitchViewModels = new List<IDriveSwitchViewModel>();
            // The first load runs synchronously on the constructing thread. If it throws, GetData
            // logs the error and the working list keeps only the drives built before the failure,
            // possibly none.
            GetData();

            // The ObservableCollection constructor copies the items, so later changes to the
            // working list stay invisible here until UpdateAsync re-adds them.
            DriveSwitchViewModelList = new ObservableCollection<IDriveSwitchViewModel>(_driveSwitchViewModels);
        }

        public ITransferSpeedConverter TransferSpeedConverter { get; }
        public ITemperatureConverter TemperatureConverter { get; }
        public ObservableCollection<IDriveSwitchViewModel> DriveSwitchViewModelList { get; private set; }
        public uint? SelectedDeviceNumber { get; set; }

        protected override async Task UpdateAsync()
        {
            // Must run before GetData: the rebuild creates new features view models, so the
            // current selections can only be read from the old ones still in the collection.
            SaveSelectedFeaturesList();

            // Hands the current over-provisioning and secure erase view models to their providers
            // before they are replaced. Select passes any null view model through unchanged.
            _userProvisioningViewModelsProvider.SaveUopStatusesList(DriveSwitchViewModelList.Select(x => x.DriveFeaturesViewModel.UserOverprovisioningViewModel));
            _diskSecureEraseViewModelsProvider.SaveSecureEraseStatusesList(DriveSwitchViewModelList.Select(x => x.DriveFeaturesViewModel.DiskSecureEraseViewModel));

            // GetData runs on a thread-pool thread so the provider queries do not block the
            // caller. It touches only the working list, and the bound collection is changed after
            // the await.
            await Task.Run(() => { GetData(); });

            // Clearing and re-adding the same collection instance keeps existing references to it
            // valid. It raises one reset notification and then one add notification per drive.
            DriveSwitchViewModelList.Clear();

            foreach (var viewModel in _driveSwitchViewModels)
            {
                DriveSwitchViewModelList.Add(viewModel);
            }

            // Runs last because it looks up each new view model by device number. Drives that
            // existed before the refresh get their previous feature back.
            LoadSelectedFeaturesList();
        }


        /// <summary>
        /// Indexer assignment overwrites, so if two entries report the same device number the later
        /// one's selection wins.
        /// </summary>
        private void SaveSelectedFeaturesList()
        {
            foreach (var d in DriveSwitchViewModelList)
            {
                uint deviceNumber = d.DriveFeaturesViewModel.DriveInfoViewModel.DeviceNumber;
                var selectedFeature = d.DriveFeaturesViewModel.SelectedFeature;

                _savedSelectedFeatures[deviceNumber] = selectedFeature;
            }
        }

        /// <summary>
        /// Example: before a refresh drives 0 and 1 had selections, and after it drives 1 and 2
        /// exist. Drive 1 gets its saved type back. For drive 2 TryGetValue misses, so
        /// SelectedFeature becomes null. Drive 0's entry is dropped by the Clear.
        /// </summary>
        private void LoadSelectedFeaturesList()
        {
            foreach (var d in DriveSwitchViewModelList)
            {
                _savedSelectedFeatures.TryGetValue(d.DriveFeaturesViewModel.DriveInfoViewModel.DeviceNumber, out var selectedFeature);
                d.DriveFeaturesViewModel.SelectedFeature = selectedFeature;
            }

            // Emptying the map means a drive that disappears and comes back in a later update does
            // not get a stale selection; each update saves afresh from the current collection.
            _savedSelectedFeatures.Clear();
        }

        /// <summary>
        /// Queries each provider once for a dictionary keyed like the drive info dictionary, then
        /// builds one switch view model per drive info entry, in the order the drive info
        /// dictionary enumerates.
        /// </summary>
        protected override void GetData()
        {
            try
            {
                // Cleared first so repeated calls replace rather than append. An exception later
                // in the method leaves the list partly filled.
                _driveSwitchViewModels.Clear();
                var driveInfoVms = _driveInfoViewModelProvider.GetStorageDeviceViewModels();
                var diskDiagnosticScanViewModelsList = _diskDiagnosticScanViewModelsProvider.GetDriveDiagnosticScanViewModels();
                var diskSecureEraseViewModelsList =_diskSecureEraseViewModelsProvider.GetDriveSecureEraseViewModels();
                var trimViewModelsList = _trimViewModelsProvider.GetTrimViewModels();
                var firmwareUpdateViewModelsList = _firmwareUpdateViewModelsProvider.GetFirmwareUpdateViewModels();
                var smartInformationViewModels = _smartInformationViewModelsProvider.GetSmartInformationViewModels();
                var fastLaneViewModels = _fastLaneContainerViewModelProvider.GetFastLaneViewModels();
                var clearWriteCacheViewModels = _clearWriteCacheViewModelProvider.GetClearWriteCacheViewModels();
                var driverUpdateViewModels = _driverUpdateViewModelProvider.GetDriverUpdateViewModels();
                var identifyViewModels = _identifyViewModelsProvider.GetIdentifyViewModels();

                foreach (var kv in driveInfoVms)
                {
                    // When a provider has no entry for this drive, TryGetValue returns false and
                    // leaves the out variable at its default instead of throwing.
                    diskDiagnosticScanViewModelsList.TryGetValue(kv.Key, out var diskDiagnosticScanViewModels);
                    diskSecureEraseViewModelsList.TryGetValue(kv.Key, out var diskSecureEraseViewModel);
                    trimViewModelsList.TryGetValue(kv.Key, out var diskTrimViewModel);
                    firmwareUpdateViewModelsList.TryGetValue(kv.Key, out var firmwareUpdateViewModel);
                    smartInformationViewModels.TryGetValue(kv.Key, out var smartInfoVM);
                    fastLaneViewModels.TryGetValue(kv.Key, out var fastLaneViewModel);
                    clearWriteCacheViewModels.TryGetValue(kv.Key, out var writeCacheViewModel);
                    driverUpdateViewModels.TryGetValue(kv.Key, out var driverUpdateViewModel);
                    identifyViewModels.TryGetValue(kv.Key, out var identifyViewModel);

                    // Over-provisioning is requested per drive from its storage device entity
                    // instead of being looked up in a prefetched dictionary.
                    var uopViewModel = _userProvisioningViewModelsProvider.GetUserOverprovisioningViewModel(kv.Value.storageDeviceEntity);

                    // Both diagnostic scans share FeatureName.DiagnosticScan.
                    // DriveFeaturesViewModel tells them apart by each view model's ScanType, while
                    // the two fast lane view models get separate names.
                    var driveFeaturesViewModel = _driveFeatureVMCreator.CreateInstance(kv.Value.driveViewModel,
                    smartInfoVM,
                    identifyViewModel,
                    new List<(FeatureName, IExclusiveFeatureViewModel)>
                    {
                        (FeatureName.SecureErase, diskSecureEraseViewModel),
                        (FeatureName.UserOverProvisioning, uopViewModel),
                        (FeatureName.FastLane, fastLaneViewModel!.StandardFastLaneVM),
                        (FeatureName.CustomizeFastLane, fastLaneViewModel.CustomFastLaneVM),
                        (FeatureName.FirmwareUpdate, firmwareUpdateViewModel),
                        (FeatureName.DriverUpdate, driverUpdateViewModel),
                        (FeatureName.DiagnosticScan, diskDiagnosticScanViewModels.extendedTestVM),
                        (FeatureName.DiagnosticScan, diskDiagnosticScanViewModels.quickTestVM),
                        (FeatureName.ClearWriteCache, writeCacheViewModel),
                        (FeatureName.Trim, diskTrimViewModel)
                    });

                    // The same drive view model goes both into the features view model and
                    // directly to the switch provider.
                    var driveSwitchViewModel = _driveSwitchViewModelProvider.GetDriveSwitchViewModel(driveFeaturesViewModel, kv.Value.driveViewModel);

                    _driveSwitchViewModels.Add(driveSwitchViewModel);
                }
            }
            catch (Exception e)
            {
                // Any exception from a provider, the factory or the switch provider ends the whole
                // build here. It is logged, not rethrown, so the constructor and UpdateAsync carry
                // on with whatever was already added.
                _logger.Error(e, "Exception thrown at GetData()");
            }
        }
    }
}

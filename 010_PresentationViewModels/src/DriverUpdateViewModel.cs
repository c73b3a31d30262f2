/*
 * Drives the update screen for one driver. It decides a status from the installed driver, an
 * optional new driver and a stored update timestamp, then lets the view start an update, restart
 * now or restart later. Every status change goes through SetStatus, which keeps DriverStatus as
 * decided but can replace the visual status while another exclusive feature runs. The stored
 * timestamp is the state shared across runs: RebootLater writes it, and later evaluations clear it
 * after a reboot or keep reporting the update as pending. Exclusive-feature notifications re-run
 * the status check only in the two states that offer a newer or provider-switching driver.
 */
using Domain.Interfaces;
using Presentation.Interfaces;
using System.Windows.Input;

namespace Presentation.ViewModels
{
    public class DriverUpdateViewModel : ExclusiveFeatureViewModelBase, IDriverUpdateViewModel
    {
        private IDriverEntity _installedDriver;
        private IDriverEntity? _newDriver;
        private IPerformDriverUpdateUseCase _performDriverUpdateUseCase;
        private IRestartSystemUseCase _restartSystemUseCase;
        private DriverUpdateStatus _driverUpdateStatus;
        private DriverUpdateVisualStatus _visualStatus;
        private ISaveLoadAppSettingsUseCase _saveLoadAppSettingsUse;
        private ILogger _logger;
        private ProviderType _currentDriverProvider;
        private string _driverVersionCurrent;
        /// <summary>
        /// Passed to every update call; nothing in this class changes it.
        /// </summary>
        private bool _forceUpdateOnDevice = true;
        private bool _showRestartPopup;

        /// <summary>
        /// The event notifier is not checked here because the base constructor, which runs first,
        /// rejects a null notifier and a null update use case. newDriver may be null, which
        /// InitializeUpdateStatus turns into NotAvailable.
        /// </summary>
        public DriverUpdateViewModel(IDriverEntity installedDriver,
                                     IDriverEntity? newDriver,
                                     IPerformDriverUpdateUseCase performDriverUpdateUseCase,
                                     IRestartSystemUseCase restartSystemUseCase,
                                     ISaveLoadAppSettingsUseCase saveLoadAppSettingsUseCase,
                                     ILogger logger,
                                     IResourceFetcher resourceFetcher,
                                     IEventNotifier eventNotifier) : base(eventNotifier, performDriverUpdateUseCase)
        {
            ArgumentNullException.ThrowIfNull(installedDriver);
            ArgumentNullException.ThrowIfNull(performDriverUpdateUseCase);
            ArgumentNullException.ThrowIfNull(restartSystemUseCase);
            ArgumentNullException.ThrowIfNull(saveLoadAppSettingsUseCase);
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(resourceFetcher);

            _installedDriver = installedDriver;
            _newDriver = newDriver;
            _performDriverUpdateUseCase = performDriverUpdateUseCase;
            _restartSystemUseCase = restartSystemUseCase;
            _saveLoadAppSettingsUse = saveLoadAppSettingsUseCase;
            _logger = logger;

            InitializeUpdateStatus();

            // A missing installed version shows the localized not-available text fetched by
            // resource key.
            DriverVersionCurrent = _installedDriver.Version == null ? resourceFetcher.Fetch(ResourceKeys.NotAvailable) : _installedDriver.Version.ToString();
            CurrentDriverProvider = _installedDriver.ProviderType;
        }

        /// <summary>
        /// The order of checks matters. A missing new driver ends the check, and a stored update
        /// timestamp takes priority over comparing versions. An equal or lower version, or a switch
        /// to any provider other than Lanbero, ends as UpToDate. DriverVersionNew and
        /// NewDriverProvider are set only in the two update branches.
        /// </summary>
        private void InitializeUpdateStatus()
        {
            // No info available about new driver
            if (_newDriver == null)
            {
                SetStatus(DriverUpdateStatus.NotAvailable, DriverUpdateVisualStatus.None);
            }
            else if (_saveLoadAppSettingsUse.SettingExists(AppSettingsKeys.LastDriverUpdateTimeStamp) == true)
            {
                (var status, var visualStatus) = GetStatusBasedOnLastRebootDate();
                SetStatus(status, visualStatus);
            }
            else if (_installedDriver.ProviderType == _newDriver.ProviderType && _installedDriver.Version < _newDriver.Version)
            {
                // Same provider, new version is higher -> update available
                SetStatus(DriverUpdateStatus.OutOfDate, DriverUpdateVisualStatus.UpdateAvailable);
                DriverVersionNew = _newDriver.Version.ToString();
                NewDriverProvider = _newDriver.ProviderType;
            }
            else if (_installedDriver.ProviderType != _newDriver.ProviderType && _newDriver.ProviderType == ProviderType.Lanbero)
            {
                // Different providers, new provider is Lanbero
                SetStatus(DriverUpdateStatus.InboxDriver, DriverUpdateVisualStatus.ProviderUpdateAvailable);
                DriverVersionNew = _newDriver.Version?.ToString();
                NewDriverProvider = _newDriver.ProviderType;
            }
            else
            {
                SetStatus(DriverUpdateStatus.UpToDate, DriverUpdateVisualStatus.UpToDate);
            }
        }

        public string DriverVersionCurrent
        {
            get => _driverVersionCurrent;
            private set
            {
                if (value != _driverVersionCurrent)
                {
                    _driverVersionCurrent = value;
                    OnPropertyChanged(nameof(DriverVersionCurrent));
                }
            }
        }

        public ProviderType CurrentDriverProvider
        {
            get => _currentDriverProvider;
            private set
            {
                if (value != _currentDriverProvider)
                {
                    _currentDriverProvider = value;
                    OnPropertyChanged(nameof(CurrentDriverProvider));
                }
            }
        }
        public string? DriverVersionNew { get; private set; }

        public ProviderType? NewDriverProvider { get; private set; }

        public bool IsLanberoDriver { get; }

        public DriverUpdateStatus DriverStatus
        {
            get => _driverUpdateStatus;
            private set
            {
                if (value != _driverUpdateStatus)
                {
                    _driverUpdateStatus = value;
                    OnPropertyChanged(nameof(DriverStatus));
                }
            }
        }
        public DriverUpdateVisualStatus VisualStatus
        {
            get => _visualStatus;
            private set
            {
                if (value != _visualStatus)
                {
                    _visualStatus = value;
                    OnPropertyChanged(nameof(VisualStatus));
                }
            }
        }

        /// <summary>
        /// True only for OutOfDate and InboxDriver, the two states where InitializeUpdateStatus
        /// found a newer or provider-switching driver.
        /// </summary>
        public bool IsDotUpdateVisible => DriverStatus == DriverUpdateStatus.OutOfDate ||
                                          DriverStatus == DriverUpdateStatus.InboxDriver;

        public bool ShowRestartPopup
        {
            get => _showRestartPopup;
            private set
            {
                if (value != _showRestartPopup)
                {
                    _showRestartPopup = value;
                    OnPropertyChanged(nameof(ShowRestartPopup));
                }
            }
        }

        // Commands
        public ICommand UpdateDriverCommand => new RelayCommand(UpdateDriverAsync);
        public ICommand BackToStartViewAfterFailCommand => new RelayCommand(BackToStartViewAfterFail);
        public ICommand RebootCommand => new RelayCommand(RebootAsync);
        public ICommand RebootLaterCommand => new RelayCommand(RebootLater);

        /// <summary>
        /// InboxDriver always re-runs the check, while OutOfDate re-runs it only when the update
        /// use case reports this change affects it. In every other state, including Updating,
        /// UpdatePass and UpdateFail, notifications leave the status alone, so a running update or
        /// a pending restart is not overwritten.
        /// </summary>
        public override void OnExclusiveFeatureStatusChanged(object? sender,
                                                             (FeatureName FeatureName, bool IsRunning, List<uint>? AffectedFeatureInstances) e)
        {
            if (DriverStatus == DriverUpdateStatus.InboxDriver ||
                (DriverStatus == DriverUpdateStatus.OutOfDate &&
                 _performDriverUpdateUseCase.IsCurrentFeatureAffected(e)))
            {
                InitializeUpdateStatus();
            }
        }

        private (DriverUpdateStatus DriverStatus, DriverUpdateVisualStatus VisualStatus) GetStatusBasedOnLastRebootDate()
        {
            // The result is compared with null and then cast, so an existing key may still yield
            // no value.
            var lastUpdateDate = _saveLoadAppSettingsUse.LoadSetting<DateTimeOffset>(AppSettingsKeys.LastDriverUpdateTimeStamp);
            if (lastUpdateDate == null)
            {
                _logger.Error("We have detected a key for LastDriverUpdateTimeStamp but value is null. Setting state to out of date");
                return (DriverUpdateStatus.OutOfDate, DriverUpdateVisualStatus.UpdateAvailable);
            }

            // After a reboot later than the stored time, the key is removed so later evaluations
            // compare versions again; until then every evaluation reports the pending-restart
            // pair.
            if (_restartSystemUseCase.HasRebootOccuredSince((DateTimeOffset)lastUpdateDate))
            {
                _saveLoadAppSettingsUse.RemoveSetting(AppSettingsKeys.LastDriverUpdateTimeStamp);
                return (DriverUpdateStatus.UpToDate, DriverUpdateVisualStatus.UpToDate);
            }
            else
            {
                return (DriverUpdateStatus.UpdatePass, DriverUpdateVisualStatus.UpdatingNotInstalled);
            }
        }

        /// <summary>
        /// DriverStatus always takes the given value; only the visual status can be swapped.
        /// Example: with OtherRunningFeatureName set to a feature other than DriverUpdate,
        /// SetStatus(OutOfDate, UpdateAvailable) gives DriverStatus OutOfDate but VisualStatus
        /// BlockedByOtherFeature; with it null or DriverUpdate, VisualStatus is UpdateAvailable.
        /// </summary>
        private void SetStatus(DriverUpdateStatus driverStatus, DriverUpdateVisualStatus visualStatus)
        {
            DriverStatus = driverStatus;
            VisualStatus = (_performDriverUpdateUseCase.OtherRunningFeatureName != null &&
                            _performDriverUpdateUseCase.OtherRunningFeatureName != FeatureName.DriverUpdate)
                ? DriverUpdateVisualStatus.BlockedByOtherFeature
                : visualStatus;
        }

        private async void UpdateDriverAsync()
        {
            // Setting Updating before the await means notifications arriving during the update do
            // not re-run InitializeUpdateStatus, since the handler reacts only to InboxDriver and
            // OutOfDate.
            SetStatus(DriverUpdateStatus.Updating, DriverUpdateVisualStatus.Updating);
            _eventNotifier.ExclusiveFeatureStatusChanged -= OnExclusiveFeatureStatusChanged;

            var driverUpdateStatus = await _performDriverUpdateUseCase.UpdateDriverAsync(_forceUpdateOnDevice);

            _eventNotifier.ExclusiveFeatureStatusChanged += OnExclusiveFeatureStatusChanged;
            // Only UpdatePass counts as success. Any other returned status is shown as
            // UpdateFailed.
            if (driverUpdateStatus == DriverUpdateStatus.UpdatePass)
            {
                // On success the shown version and provider switch to the new driver while
                // DriverStatus stays Updating until a restart choice is made. A null new version
                // shows as an empty string.
                DriverVersionCurrent = _newDriver!.Version?.ToString() ?? string.Empty;
                CurrentDriverProvider = _newDriver.ProviderType;
                ShowRestartPopup = true;
            }
            else
            {
                SetStatus(DriverUpdateStatus.UpdateFail, DriverUpdateVisualStatus.UpdateFailed);
            }
        }

        private async void RebootAsync()
        {
            // Removing the timestamp before restarting makes the version comparison, not the
            // pending-restart branch, decide the status afterwards.
            if (_saveLoadAppSettingsUse.SettingExists(AppSettingsKeys.LastDriverUpdateTimeStamp) == true)
            {
                _saveLoadAppSettingsUse.RemoveSetting(AppSettingsKeys.LastDriverUpdateTimeStamp);
            }
            await _restartSystemUseCase.RestartSystem();
        }

        private void BackToStartViewAfterFail()
        {
            // Re-running the full check discards UpdateFail; with no timestamp stored, a still
            // newer driver on the same provider shows as OutOfDate again.
            InitializeUpdateStatus();
        }

        private void RebootLater()
        {
            // The time is stored in UTC so GetStatusBasedOnLastRebootDate can compare it with the
            // last reboot on later evaluations.
            _saveLoadAppSettingsUse.SaveSetting(AppSettingsKeys.LastDriverUpdateTimeStamp,
                                                DateTimeOffset.UtcNow);
            // This is the same pair GetStatusBasedOnLastRebootDate returns while no reboot has
            // happened, so the screen shows the same state now and after the view model is
            // rebuilt.
            SetStatus(DriverUpdateStatus.UpdatePass, DriverUpdateVisualStatus.UpdatingNotInstalled);
            ShowRestartPopup = false;
        }
    }
}

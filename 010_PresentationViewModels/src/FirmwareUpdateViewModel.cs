/*
 * Drives the firmware update screen for one device. It reads the current and target firmware, the
 * progress and the state from the update use case, runs the update, and handles a reboot now or
 * later. A saved LastFirmwareUpdateTimeStamp setting carries the state across new instances:
 * RebootLater writes it, InitializeUpdateStatus reads it to choose UpdatePass or UpdateSuccess,
 * and RebootAsync or a detected reboot removes it. Progress and completion arrive through use case
 * events, attached when an update starts or is found running and detached on completion. SetStatus
 * is where both statuses change.
 */
namespace Presentation.ViewModels
{
    using Domain.Interfaces;
    using Presentation.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    public class FirmwareUpdateViewModel : ExclusiveFeatureViewModelBase, IFirmwareUpdateViewModel
    {
        private uint _deviceNumber;
        private int _firmwarePercentageProcess;
        /// <summary>
        /// Passed unchanged to UpdateDiskAsync on each run.
        /// </summary>
        private int _interval = 100;
        private string _firmwareVersion = String.Empty;
        private string _targetFirmwareVersion = String.Empty;

        private bool _showRestartPopup;
        private FirmwareUpdateVisualStatus _visualStatus;

        /// <summary>
        /// Domain status, kept alongside VisualStatus. The two can differ: VisualStatus can be
        /// FeatureIsBlocked while this stays OutOfDate.
        /// </summary>
        private FirmwareUpdateStatus _firmwareDiskStatus;

        private ILogger _logger;
        private ISaveLoadAppSettingsUseCase _saveLoadAppSettingsUse;
        private IPerformFirmwareUpdateUseCase _performUpdateFirmwareDiskUseCase;
        private IRestartSystemUseCase _restartSystemUseCase;

        public FirmwareUpdateViewModel(uint                         deviceNumber,
                                       IPerformFirmwareUpdateUseCase performUpdateFirmwareDiskUseCase,
                                       IRestartSystemUseCase         restartSystemUseCase,
                                       ILogger                       logger,
                                       ISaveLoadAppSettingsUseCase   saveLoadAppSettingsUse,
                                       IEventNotifier                eventNotifier)
                                       : base(eventNotifier, performUpdateFirmwareDiskUseCase)
        {
            ArgumentNullException.ThrowIfNull(performUpdateFirmwareDiskUseCase, nameof(performUpdateFirmwareDiskUseCase));
            ArgumentNullException.ThrowIfNull(restartSystemUseCase, nameof(restartSystemUseCase));
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(saveLoadAppSettingsUse, nameof(saveLoadAppSettingsUse));

            _performUpdateFirmwareDiskUseCase   = performUpdateFirmwareDiskUseCase;
            this._restartSystemUseCase          = restartSystemUseCase;
            this._logger                        = logger;
            this._saveLoadAppSettingsUse        = saveLoadAppSettingsUse;
            this._deviceNumber                  = deviceNumber;
            // Progress is read before the status is set up, so an update already running shows its
            // current percentage before event updates arrive.
            UpdateFirmwareDiskProgress          = _performUpdateFirmwareDiskUseCase.GetDiskProgress();
            InitializeUpdateStatus();
            FirmwareVersion                     = _performUpdateFirmwareDiskUseCase.GetDiskCurrentFirmware();
            TargetFirmwareVersion               = _performUpdateFirmwareDiskUseCase.GetDiskTargetFirmware();
        }

        public ICommand UpdateFirmwareDiskCommand => new RelayCommand(this.UpdateFirmwareDiskFirmwareAsync);

        public ICommand BackToStartViewAfterFailCommand => new RelayCommand(this.BackToStartViewAfterFail);
        public ICommand RebootCommand => new RelayCommand(this.RebootAsync);

        public ICommand RebootLaterCommand => new RelayCommand(this.RebootLater);

        public int UpdateFirmwareDiskProgress
        {
            get
            {
                return _firmwarePercentageProcess;
            }
            private set
            {
                if (value != _firmwarePercentageProcess)
                {
                    this._firmwarePercentageProcess = value;
                    this.OnPropertyChanged(nameof(this.UpdateFirmwareDiskProgress));
                }
            }
        }
        
        public FirmwareUpdateStatus FirmwareDiskStatus
        {
            get
            {
                return _firmwareDiskStatus;
            }
            private set
            {
                if(value != _firmwareDiskStatus)
                {
                    _firmwareDiskStatus = value;
                    OnPropertyChanged(nameof(this.FirmwareDiskStatus));
                }
            }
        }

        public FirmwareUpdateVisualStatus VisualStatus
        {
            get
            {
                return _visualStatus;
            }
            private set
            {
                if (value != _visualStatus)
                {
                    _visualStatus = value;
                    OnPropertyChanged(nameof(this.VisualStatus));
                }
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return _firmwareVersion;
            }
            private set
            {
                if (value != _firmwareVersion)
                {
                    _firmwareVersion = value;
                    OnPropertyChanged(nameof(this.FirmwareVersion));
                }
            }
        }

        public string TargetFirmwareVersion
        {
            get
            {
                return _targetFirmwareVersion;
            }
            private set
            {
                if (value != _targetFirmwareVersion)
                {
                    _targetFirmwareVersion = value;
                    OnPropertyChanged(nameof(this.TargetFirmwareVersion));
                }
            }
        }

        public bool ShowRestartPopup
        {
            get
            {
                return _showRestartPopup;
            }
            private set
            {
                if (value != _showRestartPopup)
                {
                    _showRestartPopup = value;
                    OnPropertyChanged(nameof(this.ShowRestartPopup));
                }
            }
        }

        /// <summary>
        /// Two sources decide the status. If a reboot-later timestamp is saved for this device, the
        /// status comes from whether a reboot has happened since then; otherwise the use case's
        /// disk state is used. Finding an update already running attaches the handlers, so this
        /// instance follows it to completion.
        /// </summary>
        private void InitializeUpdateStatus()
        {
            if(this._saveLoadAppSettingsUse.SettingExists(AppSettingsKeys.LastFirmwareUpdateTimeStamp, this._deviceNumber) == true)
            {
                FirmwareUpdateStatus removePowerCyclestatus = GetStatusBasedOnLastRebootDate();
                SetStatus(removePowerCyclestatus, MapToVisualStatus(removePowerCyclestatus));
            }
            else
            {
                FirmwareUpdateStatus status = _performUpdateFirmwareDiskUseCase.GetDiskState();

                if (status == FirmwareUpdateStatus.Updating)
                {
                    SubscribeRunUpdateFirmwareDiskEvents();
                }
                SetStatus(status, MapToVisualStatus(status));
            }
        }

        private FirmwareUpdateStatus GetStatusBasedOnLastRebootDate()
        {
            // The device number scopes the setting, so each device keeps its own timestamp.
            DateTimeOffset? lastFirmwareUpdateTimestamp = this._saveLoadAppSettingsUse.LoadSetting<DateTimeOffset>(AppSettingsKeys.LastFirmwareUpdateTimeStamp, this._deviceNumber);
            // A key that exists but loads no value is treated as if no update had been applied.
            if (!lastFirmwareUpdateTimestamp.HasValue)
            {
                this._logger.Error("We have detected a key for LastFirmwareUpdateTimeStamp but value is null. Setting state to out of date");
                return FirmwareUpdateStatus.OutOfDate;
            }
            
            // If RebootLater saved a time and the machine restarted afterwards, the key is removed
            // and UpdateSuccess is reported; the next check then falls back to the disk state.
            // With no reboot since then, the status stays UpdatePass, which maps to
            // UpdateReadyToReboot.
            if(this._restartSystemUseCase.HasRebootOccuredSince(lastFirmwareUpdateTimestamp.Value))
            {
                this._saveLoadAppSettingsUse.RemoveSetting(AppSettingsKeys.LastFirmwareUpdateTimeStamp, this._deviceNumber);
                return FirmwareUpdateStatus.UpdateSuccess;
            }
            else
            {
                return FirmwareUpdateStatus.UpdatePass;
            }
        }

        /// <summary>
        /// Handlers are attached before the status changes and before the update starts, so no
        /// event from this run is missed. The command can't await this method, so results come only
        /// through OnCompleted.
        /// </summary>
        private async void UpdateFirmwareDiskFirmwareAsync()
        {
            SubscribeRunUpdateFirmwareDiskEvents();
            SetStatus(FirmwareUpdateStatus.Updating, FirmwareUpdateVisualStatus.InProgress);
            await _performUpdateFirmwareDiskUseCase.UpdateDiskAsync(this._interval);
        }

        /// <summary>
        /// The timestamp is removed before restarting, so after the reboot InitializeUpdateStatus
        /// reads the disk state instead of reporting UpdateSuccess.
        /// </summary>
        private async void RebootAsync()
        {
            if (this._saveLoadAppSettingsUse.SettingExists(AppSettingsKeys.LastFirmwareUpdateTimeStamp, this._deviceNumber) == true)
            {
                this._saveLoadAppSettingsUse.RemoveSetting(AppSettingsKeys.LastFirmwareUpdateTimeStamp, this._deviceNumber);
            }
            await _restartSystemUseCase.RestartSystem();
        }

        /// <summary>
        /// Goes back to the update-required view, setting the domain status to OutOfDate without
        /// asking the use case.
        /// </summary>
        private void BackToStartViewAfterFail()
        {
            SetStatus(FirmwareUpdateStatus.OutOfDate, FirmwareUpdateVisualStatus.UpdateRequired);
        }

        /// <summary>
        /// Saving the current UTC time lets a later instance ask HasRebootOccuredSince whether the
        /// pending reboot has happened.
        /// </summary>
        private void RebootLater()
        {
            this._saveLoadAppSettingsUse.SaveSetting(AppSettingsKeys.LastFirmwareUpdateTimeStamp, DateTimeOffset.UtcNow, this._deviceNumber);
            SetStatus(FirmwareUpdateStatus.UpdatePass, FirmwareUpdateVisualStatus.UpdateReadyToReboot);
            ShowRestartPopup = false;
        }
        
        /// <summary>
        /// Each run attaches the handlers once and OnCompleted detaches them once, so each run
        /// keeps a single subscription.
        /// </summary>
        private void SubscribeRunUpdateFirmwareDiskEvents()
        {
            _performUpdateFirmwareDiskUseCase.RunCompleted += OnCompleted;
            _performUpdateFirmwareDiskUseCase.PercentUpdated += UpdatePercent;
        }

        private void UnsubscribeRunUpdateFirmwareDiskEvents()
        {
            _performUpdateFirmwareDiskUseCase.RunCompleted -= OnCompleted;
            _performUpdateFirmwareDiskUseCase.PercentUpdated -= UpdatePercent;
        }

        /// <summary>
        /// UpdatePass only raises the popup; the status stays Updating until the user picks reboot
        /// now or later. Statuses other than UpdatePass and UpdateFail change nothing here.
        /// Handlers are always detached, so a later update must subscribe again.
        /// </summary>
        private void OnCompleted(object sender, FirmwareUpdateStatus status)
        {
            if (status == FirmwareUpdateStatus.UpdatePass)
            {
                ShowRestartPopup = true;
            }
            else if (status == FirmwareUpdateStatus.UpdateFail)
            {
                SetStatus(FirmwareUpdateStatus.UpdateFail, FirmwareUpdateVisualStatus.UpdateFailed);
            }
            UnsubscribeRunUpdateFirmwareDiskEvents();
        }

        private void UpdatePercent(object sender, int progress)
        {
            UpdateFirmwareDiskProgress = progress;
        }

        /// <summary>
        /// Only the idle states OutOfDate and UpdatePass are re-read when another feature's state
        /// changes, so a running update, a failure or a success view stays as it is.
        /// </summary>
        public override void OnExclusiveFeatureStatusChanged(object sender, (FeatureName FeatureName, bool IsRunning, List<uint> AffectedFeatureInstances) e)
        {
            if(FirmwareDiskStatus == FirmwareUpdateStatus.OutOfDate || FirmwareDiskStatus == FirmwareUpdateStatus.UpdatePass)
            {
                InitializeUpdateStatus();
            }
        }

        /// <summary>
        /// The domain status is always stored as given. The visual status becomes FeatureIsBlocked
        /// whenever a different feature is running; a running FirmwareUpdate does not block itself.
        /// </summary>
        private void SetStatus(FirmwareUpdateStatus firmwareStatus, FirmwareUpdateVisualStatus visualStatus)
        {
            FirmwareDiskStatus = firmwareStatus;
            if(_performUpdateFirmwareDiskUseCase.OtherRunningFeatureName != null && _performUpdateFirmwareDiskUseCase.OtherRunningFeatureName != FeatureName.FirmwareUpdate )
            {
                VisualStatus = FirmwareUpdateVisualStatus.FeatureIsBlocked;
            }
            else
            {
                VisualStatus = visualStatus;
            }
        }

        /// <summary>
        /// UpToDate and any status not listed both map to Initial.
        /// </summary>
        private FirmwareUpdateVisualStatus MapToVisualStatus(FirmwareUpdateStatus status)
        {
            switch (status)
            {
                case FirmwareUpdateStatus.UpToDate:
                    return FirmwareUpdateVisualStatus.Initial;
                case FirmwareUpdateStatus.OutOfDate:
                    return FirmwareUpdateVisualStatus.UpdateRequired;
                case FirmwareUpdateStatus.Updating:
                    return FirmwareUpdateVisualStatus.InProgress;
                case FirmwareUpdateStatus.UpdateSuccess:
                    return FirmwareUpdateVisualStatus.UpdateSuccess;
                case FirmwareUpdateStatus.UpdatePass:
                    return FirmwareUpdateVisualStatus.UpdateReadyToReboot;
                case FirmwareUpdateStatus.UpdateFail:
                    return FirmwareUpdateVisualStatus.UpdateFailed;
                default:
                    return FirmwareUpdateVisualStatus.Initial;
            }
        }
    }
}

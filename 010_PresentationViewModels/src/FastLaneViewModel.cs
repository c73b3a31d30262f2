/*
 * Presents the fast lane feature for one device. It turns the use case's support, blocking and
 * status answers into one visual status and a toggle, runs enable and disable requests, and offers
 * a reboot now or later. SetToggleState is the only place the status is derived. The constructor,
 * Enable, Disable, both reboot commands and the exclusive feature notification all call it, so the
 * view matches the use case after each action. ShowRestartPopup is raised after an enable or
 * disable call returns and is cleared only by RebootLater. InProgress brackets each enable or
 * disable call.
 */
namespace Presentation.ViewModels
{
    using Domain.Interfaces;
    using Presentation.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    
    public class FastLaneViewModel : ExclusiveFeatureViewModelBase, IFastLaneViewModel
    {
        private uint _deviceNumber;

        /// <summary>
        /// The same instance is handed to the base constructor, so this class and its base query
        /// one use case.
        /// </summary>
        private IPerformFastLaneUseCase _performFastLaneUseCase;
        private IRestartSystemUseCase _restartSystemUseCase;

        /// <summary>
        /// Nullable backing field; the property setter notifies only when the value actually
        /// changes.
        /// </summary>
        private FastLaneVisualStatus? _fastLaneVisualStatus;
       
        private ILogger _logger;
        
        private bool _toggleState;
        
        private bool _showRestartPopup;

        private bool _inProgress;

        public FastLaneViewModel(uint                      deviceNumber,
                                 IPerformFastLaneUseCase   performFastLaneUseCase,
                                 IRestartSystemUseCase     restartSystemUseCase,
                                 ILogger                   logger,
                                 IEventNotifier            eventNotifier)
                                 : base(eventNotifier, performFastLaneUseCase)
        {
            // The base constructor has already run with performFastLaneUseCase by this point.
            ArgumentNullException.ThrowIfNull(performFastLaneUseCase, nameof(performFastLaneUseCase));
            ArgumentNullException.ThrowIfNull(restartSystemUseCase, nameof(restartSystemUseCase));
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));

            DeviceNumber          = deviceNumber;
            InProgress            = false;
            _performFastLaneUseCase = performFastLaneUseCase;
            _restartSystemUseCase = restartSystemUseCase;
            _logger               = logger;
            // Derives the first visual status and toggle from the use case, so the view shows the
            // current device state before any command runs.
            SetToggleState();
        }

        /// <summary>
        /// A new RelayCommand is built on every read of this property. RebootAsync returns void, so
        /// whoever runs the command can't await the restart.
        /// </summary>
        public System.Windows.Input.ICommand RebootCommand => new RelayCommand(this.RebootAsync);

        public System.Windows.Input.ICommand RebootLaterCommand => new RelayCommand(this.RebootLater);

        public FastLaneVisualStatus? FastLaneVisualStatus
        {
            get
            {
                return _fastLaneVisualStatus;
            }
            set
            {
                if (_fastLaneVisualStatus != value)
                {
                    _fastLaneVisualStatus = value;
                    OnPropertyChanged(nameof(FastLaneVisualStatus));
                }
            }
        }

        /// <summary>
        /// The setter raises no change notification, unlike the other properties here.
        /// </summary>
        public uint DeviceNumber
        {
            get
            {
                return _deviceNumber;
            }

            set
            {
                _deviceNumber = value;
            }
        }

        public bool ToggleState
        {
            get
            {
                return _toggleState;
            }
            set
            {
                if (value != _toggleState)
                {
                    _toggleState = value;
                    this.OnPropertyChanged(nameof(this.ToggleState));
                }
            }
        }
        public bool InProgress
        {
            get
            {
                return _inProgress;
            }
            set
            {
                if (_inProgress != value)
                {
                    _inProgress = value;
                    this.OnPropertyChanged(nameof(this.InProgress));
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
                    this.OnPropertyChanged(nameof(this.ShowRestartPopup));
                }
            }
        }

        /// <summary>
        /// Sets InProgress for the length of the call and returns the use case's result. The catch
        /// logs and falls through, so an exception yields false and still clears InProgress. The
        /// popup is shown whenever EnableFastLaneAsync returns, even when it returns false.
        /// </summary>
        public async Task<bool> Enable()
        {
            bool isSuccess = false;
            this.InProgress = true;

            try
            {
                isSuccess = await _performFastLaneUseCase.EnableFastLaneAsync();
                // Refreshing before the popup makes the toggle and status match what the use case
                // now reports. For example, RebootPendingAfterEnablingInMetadata becomes
                // ToBeEnabled with the toggle on.
                SetToggleState();
                ShowRestartPopup = true;
            }
            catch (Exception ex)
            {
                this._logger.Error(ex,
                                   $"Exception occurred during fast lane " +
                                   $"enable.");
            }

            this.InProgress = false;
            return isSuccess;
        }

        /// <summary>
        /// Mirrors Enable but calls DisableFastLaneAsync. The same rules hold for InProgress, for
        /// the popup and for a false result on exception.
        /// </summary>
        public async Task<bool> Disable()
        {
            bool isSuccess = false;
            this.InProgress = true;
            try
            {
                isSuccess = await _performFastLaneUseCase.DisableFastLaneAsync();
                SetToggleState();
                ShowRestartPopup = true;
            }
            catch (Exception ex)
            {
                this._logger.Error(ex,
                                   $"Exception occurred during fast lane " +
                                   $"disable.");
            }

            this.InProgress = false;
            return isSuccess;
        }

        /// <summary>
        /// Recomputes only when the feature is supported and the use case judges the notification
        /// relevant. Once the status is FeatureNotSupported, notifications no longer trigger a
        /// refresh.
        /// </summary>
        public override void OnExclusiveFeatureStatusChanged(object sender, (FeatureName FeatureName, bool IsRunning, List<uint> AffectedFeatureInstances) e)
        {
            if(FastLaneVisualStatus != Interfaces.FastLaneVisualStatus.FeatureNotSupported && _performFastLaneUseCase.IsCurrentFeatureAffected(e))
            {
                SetToggleState();
            }
        }

        /// <summary>
        /// Picks the visual status in priority order: unsupported, then blocked by another running
        /// feature, then mapped from GetFastLaneStatus. Only Enabled and
        /// RebootPendingAfterEnablingInMetadata turn the toggle on, and only the default branch
        /// turns it off. The other listed cases leave the toggle as it was.
        /// </summary>
        private void SetToggleState()
        {
            // Anything other than true counts as unsupported.
            if (_performFastLaneUseCase.IsFastLaneSupported() != true)
            {
                FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.FeatureNotSupported;
                return;
            }
            // Any other running feature blocks fast lane, whatever its status would be.
            if(_performFastLaneUseCase.OtherRunningFeatureName.HasValue)
            {
                FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.FeatureIsBlocked;
                return;
            }
            FastLaneStatus? status = _performFastLaneUseCase.GetFastLaneStatus();
            // A null status sets UnknownError and then reaches the switch's default branch, which
            // turns the toggle off.
            if(!status.HasValue)
            {
                FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.UnknownError;
            }
            switch (status)
            {
                case FastLaneStatus.RebootPendingAfterEnablingInMetadata:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.ToBeEnabled;
                    ToggleState = true;
                    break;
                case FastLaneStatus.RebootPendingAfterDisablingInMetadata:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.ToBeDisabled;
                    break;
                case FastLaneStatus.FailedToEnable:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.EnableFailed;
                    break;
                case FastLaneStatus.DisableFailed:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.DisableFailed;
                    break;
                case FastLaneStatus.BIOSLocked:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.BIOSLocked;
                    break;
                case FastLaneStatus.NTCBBlocked:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.NTCBBlocked;
                    break;
                case FastLaneStatus.NTCBBlockedNeedReboot:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.NTCBBlockedNeedReboot;
                    break;
                case FastLaneStatus.Enabled:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.Enabled;
                    ToggleState = true;
                    break;
                case FastLaneStatus.DisabledInMetadata:
                    FastLaneVisualStatus = Interfaces.FastLaneVisualStatus.Disabled;
                    break;
                // Reached for a null status and for any status not listed above; the visual status
                // keeps whatever the earlier steps set.
                default:
                    ToggleState = false;
                    break;
            }
        }
        /// <summary>
        /// Refreshes the view first, then awaits the restart request.
        /// </summary>
        private async void RebootAsync()
        {
            SetToggleState();
            await _restartSystemUseCase.RestartSystem();
        }

        /// <summary>
        /// Hides the popup without restarting; the refreshed status still shows pending states such
        /// as ToBeEnabled or ToBeDisabled.
        /// </summary>
        private void RebootLater()
        {
            SetToggleState();
            ShowRestartPopup = false;
        }

    }
}

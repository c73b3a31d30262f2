/*
 * Drives the state shown for the write-cache-clearing feature of one device. SetVisualStatus
 * derives the visual status from the inherited Status, or sets Disabled when another exclusive
 * feature is running. The view model listens to the notifier's exclusive-feature event. While its
 * own run is in progress it ignores that event; otherwise IsRaisedFromOtherFeature decides whether
 * the change came from this device's own clear or from elsewhere, and the visual status is
 * recomputed.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class ClearWriteCacheViewModel : SingleFeatureRunnerViewModelBase, IClearWriteCacheViewModel
    {
        private IEventNotifier _eventNotifier;
        private ClearWriteCacheVisualStatus _clearWriteCacheVisualStatus;
        private IExclusiveRunnableUseCase _сlearWriteCacheUseCase;

        public ClearWriteCacheViewModel(uint deviceNumber, IExclusiveRunnableUseCase сlearWriteCacheUseCase, IDeviceMapper deviceMapper, IEventNotifier eventNotifier)
            : base(deviceNumber, сlearWriteCacheUseCase, deviceMapper)
        {
            ArgumentNullException.ThrowIfNull(eventNotifier);
            ArgumentNullException.ThrowIfNull(сlearWriteCacheUseCase);
            ArgumentNullException.ThrowIfNull(deviceMapper);

            _eventNotifier = eventNotifier;
            _сlearWriteCacheUseCase = сlearWriteCacheUseCase;
            // The handler recomputes VisualStatus whenever any exclusive feature on any device
            // reports a state change.
            _eventNotifier.ExclusiveFeatureStatusChanged += OnExclusiveFeatureStatusChanged!;

            // Clear Write Cache UI had been initialized to inactive state
            SetVisualStatus(false);
        }

        public void OnExclusiveFeatureStatusChanged(object sender, (FeatureName, bool, List<uint>) e)
        {
            // While running, the Status set by the run decides the view, so outside events must
            // not overwrite it.
            if (Status == FeatureStatus.InProgress)
            {
                // if working on feature - respect status change from outside and don't change ui
                return;
            }

            if (IsRaisedFromOtherFeature(e))
            {
                SetVisualStatus(true);
            }
            else
            {
                SetVisualStatus();
            }
        }

        public FeatureName? OtherRunningFeatureName => _сlearWriteCacheUseCase.OtherRunningFeatureName;

        public ClearWriteCacheVisualStatus VisualStatus
        {
            get => _clearWriteCacheVisualStatus;

            private set
            {
                if (value != _clearWriteCacheVisualStatus)
                {
                    _clearWriteCacheVisualStatus = value;
                    OnPropertyChanged(nameof(VisualStatus));
                }
            }
        }

        /// <summary>
        /// Status is reset first because SetVisualStatus(false) maps from it, which gives
        /// ClearWriteCacheOn.
        /// </summary>
        public override void BackToReadyStateView()
        {
            Status = FeatureStatus.NotStarted;
            SetVisualStatus(false);
        }

        /// <summary>
        /// Returns false only for this device's own clear event. Example: feature ClearWriteCache
        /// with devices {3}, seen by device 3, gives false. The same event seen by device 5 gives
        /// true, as does any other feature or an empty device list.
        /// </summary>
        private bool IsRaisedFromOtherFeature((FeatureName, bool, List<uint>) e)
        {
            if (0 == e.Item3.Count)
            {
                return true;
            }

            if (e.Item3.Contains(DeviceNumber) && e.Item1 == FeatureName.ClearWriteCache)
            {
                // event raised from self
                return false;
            }

            return true;
        }

        /// <summary>
        /// With fromOtherFeature true, shows Disabled while the use case reports another running
        /// feature; otherwise it falls back to the Status mapping through a recursive call with the
        /// default false. A Status value not in the switch leaves VisualStatus unchanged.
        /// </summary>
        private void SetVisualStatus(bool fromOtherFeature = false)
        {
            if (fromOtherFeature)
            {
                if (_сlearWriteCacheUseCase.OtherRunningFeatureName.HasValue)
                {
                    VisualStatus = ClearWriteCacheVisualStatus.Disabled;
                }
                else
                {
                    // can run flow
                    SetVisualStatus();
                }
                return;
            }

            switch (Status)
            {
                case FeatureStatus.NotStarted:
                    VisualStatus = ClearWriteCacheVisualStatus.ClearWriteCacheOn;
                    break;
                case FeatureStatus.Restore:
                    VisualStatus = ClearWriteCacheVisualStatus.Restore;
                    break;
                case FeatureStatus.CleanInvalid:
                    VisualStatus = ClearWriteCacheVisualStatus.CleanInvalid;
                    break;
                case FeatureStatus.CleanFailed:
                    VisualStatus = ClearWriteCacheVisualStatus.CleanFailed;
                    break;
                case FeatureStatus.CleanSuccess:
                    VisualStatus = ClearWriteCacheVisualStatus.CleanSuccess;
                    break;
                case FeatureStatus.RestoreFailed:
                    VisualStatus = ClearWriteCacheVisualStatus.RestoreFailed;
                    break;
                case FeatureStatus.InProgress:
                    VisualStatus = ClearWriteCacheVisualStatus.InProgress;
                    break;
            }

            // An empty property name tells bindings that every property may have changed, so
            // values tied to Status refresh along with VisualStatus.
            OnPropertyChanged(string.Empty);
        }
    }
}

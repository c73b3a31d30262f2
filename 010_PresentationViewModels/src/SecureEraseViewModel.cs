/*
 * Shows the state of a secure-erase run on one drive, building on the single-feature runner base.
 * The visual status is chosen in order of priority: whether the drive holds the OS, then whether
 * another exclusive feature is running on it, then whether the view was resumed after completion,
 * then the current feature status. It is recomputed when Status changes and when an
 * exclusive-feature event reports that this feature is affected. A completed run triggers a rescan
 * and navigation back to the drive, while any other result marks the run Failed.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class SecureEraseViewModel : SingleFeatureRunnerViewModelBase, ISecureEraseViewModel
{
    private IRescanUseCase _rescanUseCase;
    private IEventNotifier _eventNotifier;
    private SecureEraseVisualStatus _secureEraseVisualStatus;
    private IExclusiveRunnableUseCase _exclusiveFeatureUseCase;
    private uint _deviceNumber;

    public SecureEraseViewModel(
        uint deviceNumber,
        IExclusiveRunnableUseCase secureEraseUseCase,
        bool isOsDrive,
        IDeviceMapper deviceMapper,
        IRescanUseCase rescanUseCase,
        IEventNotifier eventNotifier,
        FeatureStatus? initialStatus)
        : base(deviceNumber, secureEraseUseCase, deviceMapper)
    {
        ArgumentNullException.ThrowIfNull(rescanUseCase, nameof(rescanUseCase));
        ArgumentNullException.ThrowIfNull(eventNotifier, nameof(eventNotifier));
        ArgumentNullException.ThrowIfNull(secureEraseUseCase, nameof(secureEraseUseCase));

        IsOsDrive = isOsDrive;
        _rescanUseCase = rescanUseCase;
        _eventNotifier = eventNotifier;
        _exclusiveFeatureUseCase = secureEraseUseCase;
        _deviceNumber = deviceNumber;
        // Subscribed at construction so that status changes of other exclusive features can block
        // or release this view.
        _eventNotifier.ExclusiveFeatureStatusChanged += OnExclusiveFeatureStatusChanged;

        SetVisualStatus(initialStatus);
    }


    public void OnExclusiveFeatureStatusChanged(object? sender, (FeatureName, bool, List<uint>) e)
    {
        // Events are ignored while the erase itself is running, so the running view is not
        // replaced mid-run.
        if (Status != FeatureStatus.Running)
        {
            if (_exclusiveFeatureUseCase.IsCurrentFeatureAffected(e))
            {
                SetVisualStatus();
            }
        }
    }

    public bool IsOsDrive { get; }

    public FeatureName? OtherRunningFeatureName => _exclusiveFeatureUseCase.OtherRunningFeatureName;

    public override FeatureStatus Status 
    {
        get => _status;
        protected set
        {
            // The visual status is recomputed only when the value actually changes.
            if (value != _status)
            {
                _status = value;
                OnPropertyChanged(nameof(Status));
                SetVisualStatus();
            }
        }
    }

    public SecureEraseVisualStatus VisualStatus
    {
        get => _secureEraseVisualStatus;
        private set
        {
            if(value != _secureEraseVisualStatus)
            {
                _secureEraseVisualStatus = value;
                OnPropertyChanged(nameof(VisualStatus));
            }
        }
    }

    protected override async void OnRunCompleted(object? sender, IFeatureResult result)
    {
        base.OnRunCompleted(sender, result);
        if(Status == FeatureStatus.Completed)
        {
            CompletionPercent = 99;
            // Writes the field, not the property, so the setter's visual-status recompute and
            // notification do not run here.
            _status = FeatureStatus.Completed;
            await _rescanUseCase.RescanAsync();
            _eventNotifier.RaiseRescanEvent();
            _eventNotifier.RaiseGoToDriveEvent(_deviceNumber);
        }
        else
        {
            // Goes through the setter, so a change to Failed also sets VisualStatus to
            // ProcessFailed, unless the OS-drive or blocking check takes priority.
            Status = FeatureStatus.Failed;
        }
    }

    public override void BackToReadyStateView()
    {
        // If Status was already Ready the setter does nothing, so the explicit recompute refreshes
        // the visual status in either case.
        Status = FeatureStatus.Ready;
        SetVisualStatus();
    }

    /// <summary>
    /// Only the constructor passes initialStatus; later calls leave it null, so
    /// ResumedExclusiveFeature can appear only at construction.
    /// </summary>
    private void SetVisualStatus(FeatureStatus? initialStatus = null)
    {
        if(IsOsDrive)
        {
            VisualStatus = SecureEraseVisualStatus.OsDriveNotSupported;
        }
        else if(_exclusiveFeatureUseCase is not null && _exclusiveFeatureUseCase.OtherRunningFeatureName != null)
        {
            VisualStatus = SecureEraseVisualStatus.BlockedDueToSameDiskRunningFeature;
        }
        else if(initialStatus == FeatureStatus.Completed)
        {
            VisualStatus = SecureEraseVisualStatus.ResumedExclusiveFeature;
        }
        else
        {
            // Example: a non-OS drive with no other feature running and Status Started shows
            // ProcessStarted. Running, Completed and any other status fall to the default branch
            // and keep the previous visual status.
            switch (Status)
            {
                case FeatureStatus.Ready:
                    VisualStatus = SecureEraseVisualStatus.Ready;
                    break;
                case FeatureStatus.Started:
                    VisualStatus = SecureEraseVisualStatus.ProcessStarted;
                    break;
                case FeatureStatus.Failed:
                    VisualStatus = SecureEraseVisualStatus.ProcessFailed;
                    break;
                default:
                    break;
            }
        }

        // Refreshes every binding, including OtherRunningFeatureName, which has no notification of
        // its own.
        OnPropertyChanged(string.Empty);
    }
}

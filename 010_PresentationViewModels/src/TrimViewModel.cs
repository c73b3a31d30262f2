/*
 * Drives TRIM for one device. Running and cancelling come from the single-feature base, and this
 * class adds a schedule frequency, the last run time and a visual status. The visual status
 * follows Status, except that BlockedBy takes over whenever the exclusive use case reports another
 * running feature. A frequency set through SelectedScheduleFrequency is saved with the scheduler
 * use case and broadcast through the event notifier. A frequency arriving from the notifier is
 * applied without saving or broadcasting it again.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class TrimViewModel : SingleFeatureRunnerViewModelBase, ITrimViewModel
{
    private ITrimSchedulerUseCase _trimSchedulerUseCase;
    private IEventNotifier _eventNotifier;
    private ScheduleFrequency _scheduleFrequency;
    /// <summary>
    /// This is the same object that the base holds as its feature runner, kept here with the type
    /// that offers the exclusivity queries.
    /// </summary>
    private IExclusiveRunnableUseCase _trimUseCases;
    private DateTime? _lastTrimRun;
    private uint _deviceNumber;
    /// <summary>
    /// True except while OnTrimShedulerChanged applies an incoming frequency; the setter saves and
    /// broadcasts only while it is true.
    /// </summary>
    private bool _isScheduleFrequencyChangedByUser = true;
    private TrimVisualStatus _trimVisualStatus;

    public TrimViewModel(
        uint deviceNumber,
        IDeviceMapper deviceMapper,
        IExclusiveRunnableUseCase featureRunner,
        ITrimSchedulerUseCase trimSchedulerUseCase,
        IEventNotifier eventNotifier,
        ITrimEntity trimEntity)
       : base(deviceNumber, featureRunner, deviceMapper)
    {
        ArgumentNullException.ThrowIfNull(trimSchedulerUseCase);
        ArgumentNullException.ThrowIfNull(eventNotifier);
        ArgumentNullException.ThrowIfNull(trimEntity);

        _trimUseCases = featureRunner;
        _deviceNumber = deviceNumber;
        _trimSchedulerUseCase = trimSchedulerUseCase;
        _eventNotifier = eventNotifier;

        _scheduleFrequency = trimEntity.ScheduleFrequency;
        _lastTrimRun = trimEntity.LastTrimRun;

        LastTrimScheduledRun = trimEntity.LastTrimScheduledRun;
        // Lists every enum member in declaration order as the choices offered for selection.
        PossibleScheduleFrequencies = Enum.GetValues(typeof(ScheduleFrequency)).Cast<ScheduleFrequency>().ToList();

        _eventNotifier.ScheduleFrequencyChanged += OnTrimShedulerChanged;
        // Another feature starting or stopping on this device can block or unblock TRIM without
        // Status changing, so the visual status is recomputed from here.
        _eventNotifier.ExclusiveFeatureStatusChanged += OnExclusiveFeatureStatusChanged;
    }

    public void OnExclusiveFeatureStatusChanged(object sender, (FeatureName featureName, bool isRunning, List<uint> deviceNumbers) e)
    {
        if(_trimUseCases.IsCurrentFeatureAffected(e))
        {
            UpdateStatus();
        }
    }

    /// <summary>
    /// The null-conditional matters because the base constructor assigns Status. That runs this
    /// class's overridden setter and UpdateStatus before _trimUseCases is set, so this property
    /// yields null at that point.
    /// </summary>
    public FeatureName? OtherRunningFeatureName => _trimUseCases?.OtherRunningFeatureName;

    public ScheduleFrequency SelectedScheduleFrequency
    {
        get => _scheduleFrequency;
        set
        {
            if(value != _scheduleFrequency)
            {
                _scheduleFrequency = value;
                OnPropertyChanged(nameof(SelectedScheduleFrequency));

                // When using MVVM pattern, combobox changes must be embraced by if statement
                // https://stackoverflow.com/questions/18709574/combobox-initialization-bug-after-comboboxitemssource-binding
                if(_isScheduleFrequencyChangedByUser)
                {
                    // Saves the frequency for this device first, then broadcasts it to other
                    // listeners.
                    _trimSchedulerUseCase.SetTrimScheduler(_deviceNumber, _scheduleFrequency);
                    _eventNotifier.RaiseScheduleFrequencyChangedEvent(_scheduleFrequency);
                }
            }
        }
    }

    public DateTime? LastTrimRun
    {
        get => _lastTrimRun;
        private set
        {
            _lastTrimRun = value;
            OnPropertyChanged(nameof(LastTrimRun));
        }
    }

    public override FeatureStatus Status
    {
        get => _status;
        protected set
        {
            if(value != _status)
            {
                _status = value;
                // UpdateStatus runs after _status is assigned so that its switch reads the new
                // value.
                UpdateStatus();
                // A successful run updates LastTrimRun only when no other feature is reported as
                // running at that moment.
                if(value == FeatureStatus.Success && OtherRunningFeatureName == null)
                {
                    LastTrimRun = DateTime.Now;
                }
                OnPropertyChanged(nameof(Status));
            }
        }
    }

    public TrimVisualStatus VisualStatus
    {
        get => _trimVisualStatus;
        private set
        {
            _trimVisualStatus = value;
            OnPropertyChanged(nameof(VisualStatus));
        }
    }

    public DateTime? LastTrimScheduledRun { get; }
    public List<ScheduleFrequency> PossibleScheduleFrequencies { get; }

    /// <summary>
    /// In response to changes in tray icon
    /// </summary>
    private void OnTrimShedulerChanged(object sender, ScheduleFrequency scheduleFrequency)
    {
        // Turning the flag off stops the setter from saving or rebroadcasting, so an incoming
        // change cannot loop back through the notifier; the flag is restored right after.
        _isScheduleFrequencyChangedByUser = false;
        SelectedScheduleFrequency = scheduleFrequency;
        _isScheduleFrequencyChangedByUser = true;
    }
    private void UpdateStatus()
    {
        // Another running feature takes priority over Status. The name is a computed property, so
        // its change notification is raised here by hand.
        if(OtherRunningFeatureName != null)
        {
            VisualStatus = TrimVisualStatus.BlockedBy;
            OnPropertyChanged(nameof(OtherRunningFeatureName));
            return;
        }

        // ProgramError has no case, so it leaves VisualStatus at its previous value.
        switch(Status)
        {
            case FeatureStatus.NotStarted: VisualStatus = TrimVisualStatus.NotStarted; break;
            case FeatureStatus.InProgress: VisualStatus = TrimVisualStatus.InProgress; break;
            case FeatureStatus.Failure: VisualStatus = TrimVisualStatus.Failure; break;
            case FeatureStatus.Canceled: VisualStatus = TrimVisualStatus.Canceled; break;
            // LastTrimRun takes the local time when Status changes to Success.
            case FeatureStatus.Success: VisualStatus = TrimVisualStatus.Success; break;
            case FeatureStatus.ManuallyCanceled: VisualStatus = TrimVisualStatus.ManuallyCanceled; break;
        }
    }
}

/*
 * Drives the renaming of one RAID volume. Each edit of VolumeName is compared with the current
 * name; if it differs, it is checked by ValidateRaidName and the result becomes a visual status.
 * The rename command calls RenameRaid. Success rescans storage and navigates back to this volume,
 * while failure shows CheckFailed until the error modal closes and resets the status to Ready.
 */
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidRenameViewModel : NotifyPropertyChanged, IRaidRenameViewModel
{
    private IRaidEntity _raidVolumeEntity;
    private IRaidOperationUseCase _raidOperation;
    private IRescanUseCase _rescan;
    private IEventNotifier _eventNotifier;
    /// <summary>
    /// Starts empty rather than at the current name, while the constructor sets the status to
    /// Clear.
    /// </summary>
    private string _volumeName = string.Empty;
    private RaidRenameVisualStatus _raidRenameVisualState;

    public RaidRenameViewModel(IRaidEntity raidVolumeEntity, 
        IRaidOperationUseCase raidOperation,
        IRescanUseCase rescan, 
        IEventNotifier eventNotifier)
    {
        ArgumentNullException.ThrowIfNull(raidVolumeEntity, nameof(raidVolumeEntity));
        ArgumentNullException.ThrowIfNull(raidOperation, nameof(raidOperation));
        ArgumentNullException.ThrowIfNull(rescan, nameof(rescan));
        ArgumentNullException.ThrowIfNull(eventNotifier, nameof(eventNotifier));


        _raidVolumeEntity = raidVolumeEntity;
        _raidOperation = raidOperation;
        _rescan = rescan;
        _eventNotifier = eventNotifier;
        RaidId = _raidVolumeEntity.RaidId.ToString();
        RaidRenameVisualStatus = RaidRenameVisualStatus.Clear;
    }

    public string VolumeName 
    {
        get => _volumeName;
        set
        {
            if(_volumeName != value)
            {
                _volumeName = value;
                OnPropertyChanged(nameof(VolumeName));
                // Runs only after an actual change, so setting the same text twice validates it
                // once.
                UpdateStatus();
            }
        }
    }

    public string OriginalName => _raidVolumeEntity.Name;

    public RaidRenameVisualStatus RaidRenameVisualStatus
    {
        get => _raidRenameVisualState;
        private set
        {
            _raidRenameVisualState = value;
            // The empty name refreshes every bound property, not only the status, each time the
            // status is set, even to the same value.
            OnPropertyChanged(string.Empty);
        }
    }

    public string RaidId { get; private set; }

    public ICommand RenameRaidCommand 
    {
        get => new RelayCommand(async () => await RenameRaid());
    }

    public ICommand ErrorModalClosedCommand
    {
        get => new RelayCommand(ErrorModalClosed);
    }

    private void ErrorModalClosed()
    {
        RaidRenameVisualStatus = RaidRenameVisualStatus.Ready;
    }

    private async Task RenameRaid()
    {
        // Called synchronously; only the rescan that follows is awaited.
        var renameStatus = _raidOperation.RenameRaid(_raidVolumeEntity.RaidId, VolumeName);
        if(renameStatus is not null && renameStatus.IsSuccess)
        {
            await _rescan.RescanAsync();
            // Passes this volume's id so that navigation returns to the renamed volume.
            _eventNotifier.RaiseGoToRaidEvent(_raidVolumeEntity.RaidId);
        }
        else
        {
            RaidRenameVisualStatus = RaidRenameVisualStatus.CheckFailed;
        }
    }

    private void UpdateStatus()
    {
        // The comparison ignores case: typing "DATA" for a volume named "Data" returns to Clear
        // without calling the validator.
        if(VolumeName.Equals(OriginalName, StringComparison.OrdinalIgnoreCase))
        {
            RaidRenameVisualStatus = RaidRenameVisualStatus.Clear;
            return;
        }

        var nameStatus = _raidOperation.ValidateRaidName(VolumeName);

        switch (nameStatus)
        {
            case RaidRenameStatus.NameValid:
                RaidRenameVisualStatus = RaidRenameVisualStatus.Ready;
                break;
            case RaidRenameStatus.InvalidName:
                RaidRenameVisualStatus = RaidRenameVisualStatus.Error;
                break;
            case RaidRenameStatus.NameAlreadyExists:
                RaidRenameVisualStatus = RaidRenameVisualStatus.Warning;
                break;
            // Any other result leaves the previous visual status in place.
            default:
                break;
        }
    }
}

/*
 * Deletes one RAID volume on command. On success it rescans storage and raises a navigation event
 * with a null id. On a null or unsuccessful result it sets IsError for the view instead.
 */
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidDeleteViewModel : NotifyPropertyChanged, IRaidDeleteViewModel
{
    private IRaidEntity _raidVolumeEntity;
    private IRaidOperationUseCase _raidOperation;
    private IRescanUseCase _rescan;
    private IEventNotifier _eventNotifier;
    private bool _isError;

    public RaidDeleteViewModel(
        IRaidEntity raidVolumeEntity,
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
        // Read once from the entity at construction, for display.
        RaidId = _raidVolumeEntity.RaidId.ToString();
    }

    public string RaidId { get; private set; }

    public bool IsError
    {
        get => _isError;
        private set
        {
            // Notifies only on a real change, so setting false when it is already false raises
            // nothing.
            if (_isError != value)
            {
                _isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }
    }

    public ICommand DeleteRaidCommand 
    {
        get => new RelayCommand(async () =>  await DeleteRaid());
    }

    private async Task DeleteRaid()
    {
        // Cleared first so that a retry after a failure hides the old error while the delete runs.
        IsError = false;
        var deleteStatus = await _raidOperation.DeleteRaid(_raidVolumeEntity.RaidId);
        if (deleteStatus is not null && deleteStatus.IsSuccess)
        {
            // The rescan is awaited before navigation, so the next page is shown only after the
            // rescan has finished.
            await _rescan.RescanAsync();
            _eventNotifier.RaiseGoToRaidEvent(null);
        }
        else
        {
            IsError = true;
        }
    }
}

/*
 * Runs RAID creation from the wizard's collected data and shows its progress. The constructor
 * subscribes to the shared ProgressUpdated event at once, so any report, during or after
 * CreateRaidAsync, updates MigrationProgress. The first report with IsRunning false sets the
 * status to Created and unsubscribes. CreateRaidAsync sets the status to Creating and awaits the
 * use case. On success it rescans and stores the new volume's id for GoToRaidCommand; on failure
 * it sets Failed.
 */
namespace Presentation.ViewModels;

using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

public class RaidMigrationViewModel : NotifyPropertyChanged, IRaidMigrationViewModel
{
    private IRaidCreationData _creationData;
    private ThemeSetting _theme = ThemeSetting.DarkMode;
    private IEventNotifier _eventNotifier;
    private IRescanUseCase _rescanUseCase;
    private IRaidOperationUseCase _raidOperationUseCase;
    private int _migrationProgress;
    private VisualRaidMigrationStatus _visualRaidMigrationStatus;
    private Guid? _createdRaidGuid;

    public RaidMigrationViewModel(
        IRaidOperationUseCase raidOperationUseCase,
        IRaidCreationData creationData,
        IEventNotifier eventNotifier,
        IRescanUseCase rescanUseCase)
    {
        _creationData = creationData;
        _eventNotifier = eventNotifier;
        _rescanUseCase = rescanUseCase;
        _raidOperationUseCase = raidOperationUseCase;
        _raidOperationUseCase.ProgressUpdated += RaidOperationUseCase_ProgressUpdated;
    }

    public async Task CreateRaidAsync()
    {
        // The id is cleared first, so a repeated call never navigates to the id from an earlier
        // run.
        _createdRaidGuid = null;

        this.VisualRaidMigrationStatus = VisualRaidMigrationStatus.Creating;
        (var raidCreationResult, var createdRaidGuid) = await _raidOperationUseCase.CreateRaidAsync(_creationData);

        // A null result leaves the status at Creating and the stored id null.
        if (raidCreationResult is null)
        {
            return;
        }

        if (raidCreationResult.IsSuccess)
        {
            await _rescanUseCase.RescanAsync();
            // The id is stored only after the rescan completes; until then, GoToRaid raises the
            // event with null.
            _createdRaidGuid = createdRaidGuid;
        }
        else
        {
            this.VisualRaidMigrationStatus = VisualRaidMigrationStatus.Failed;
        }
    }

    public VisualRaidMigrationStatus VisualRaidMigrationStatus
    {
        get
        {
            return _visualRaidMigrationStatus;
        }

        // Unlike the other setters, this one raises a change notice even when the value is
        // unchanged.
        set
        {
            _visualRaidMigrationStatus = value;
            OnPropertyChanged(nameof(this.VisualRaidMigrationStatus));
        }
    }

    public string ImagePath
    {
        get
        {
            // The path combines the theme and the selected RAID type, which is why the Theme
            // setter also raises a change notice for ImagePath.
            return $"ms-appx:///Assets/RAIDs/{this.Theme}/NoInfo/{_creationData.SelectedRaidType}.png";
        }
    }

    public int MigrationProgress
    {
        get
        {
            return _migrationProgress;
        }

        private set
        {
            if (_migrationProgress != value)
            {
                _migrationProgress = value;
                OnPropertyChanged(nameof(this.MigrationProgress));
            }
        }
    }

    public RaidType SelectedRaidType => _creationData.SelectedRaidType;

    public ThemeSetting Theme
    {
        get
        {
            return _theme;
        }

        set
        {
            if (_theme != value)
            {
                _theme = value;
                OnPropertyChanged(nameof(this.Theme));
                OnPropertyChanged(nameof(this.ImagePath));
            }
        }
    }

    public ICommand GoToRaidCommand
    {
        get
        {
            return new RelayCommand(this.GoToRaid);
        }
    }

    private void RaidOperationUseCase_ProgressUpdated(object? sender, IRaidMigrationDto migrationDto)
    {
        this.MigrationProgress = (int)migrationDto.Progress;
        if (!migrationDto.IsRunning)
        {
            this.VisualRaidMigrationStatus = VisualRaidMigrationStatus.Created;
            _raidOperationUseCase.ProgressUpdated -= RaidOperationUseCase_ProgressUpdated;
        }
    }

    private void GoToRaid()
    {
        _eventNotifier.RaiseGoToRaidEvent(_createdRaidGuid);
    }
}

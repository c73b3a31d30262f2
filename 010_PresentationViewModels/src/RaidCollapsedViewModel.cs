/*
 * Keeps a compact view of one RAID volume together with its migration progress. If the wrapped
 * volume view model reports Migrating at construction, the constructor subscribes to the shared
 * operation use case's ProgressUpdated event. Each report for this volume's id then updates
 * MigrationProgress, and the first such report with IsRunning false unsubscribes. A volume that is
 * not migrating at construction never receives progress.
 */
namespace Presentation.ViewModels;

using System;
using Domain.Interfaces;
using Presentation.Interfaces;
using Presentation.Localization;

public class RaidCollapsedViewModel : NotifyPropertyChanged, IRaidCollapsedViewModel
{
    private Lazy<IRaidViewModel> _lazyRaidViewModel;
    private IRaidOperationUseCase _operationUseCase;
    private int _progress;
    private Guid _raidId;

    public RaidCollapsedViewModel(
        IRaidViewModel raidVolumeVm,
        IRaidOperationUseCase raidOperationUseCase)
    {
        ArgumentNullException.ThrowIfNull(nameof(raidVolumeVm));
        ArgumentNullException.ThrowIfNull(nameof(raidOperationUseCase));

        _operationUseCase = raidOperationUseCase;
        _lazyRaidViewModel = new Lazy<IRaidViewModel>(() => raidVolumeVm);
        // The id is copied once so that progress reports for other volumes, which arrive on the
        // same shared event, can be filtered out.
        _raidId = raidVolumeVm.RaidId;

        if (raidVolumeVm.VisualStatus == RaidVisualStatus.Migrating)
        {
            _operationUseCase.ProgressUpdated += this.OnProgressUpdated;
        }
    }

    public IRaidViewModel RaidVolumeVm
    {
        get { return _lazyRaidViewModel.Value; }
    }

    public int MigrationProgress
    {
        get
        {
            return _progress;
        }

        private set
        {
            if (_progress != value)
            {
                _progress = value;
                OnPropertyChanged(nameof(this.MigrationProgress));
            }
        }
    }

    private void OnProgressUpdated(object? sender, IRaidMigrationDto e)
    {
        if (e.VolumeId == _raidId)
        {
            // The int cast drops any fractional part of the reported progress.
            this.MigrationProgress = (int)e.Progress;
            if (!e.IsRunning)
            {
                _operationUseCase.ProgressUpdated -= this.OnProgressUpdated;
            }
        }
    }
}

/*
 * Builds the dashboard's list of RAID switch view models afresh on every read of
 * RaidSwitchViewModels, and refreshes it when a migration ends. Each read clears the one shared
 * collection and asks the show use case for the volumes. It wraps each volume through the factory,
 * marks any whose id equals SelectedRaidId, and subscribes to progress reports if any volume is
 * migrating. A report with IsRunning false unsubscribes, awaits a rescan and raises a change
 * notice for RaidSwitchViewModels, so the bound view reads the list again.
 */
namespace Presentation.ViewModels;

using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

public class RaidDashboardViewModel : NotifyPropertyChanged, IRaidDashboardViewModel
{
    private IShowRaidUseCase _showRaidUseCase;
    private IRaidOperationUseCase _operationUseCase;
    private IRescanUseCase _rescanUseCase;
    private IRaidVmFactory _raidVolumeVmFactory;
    private ObservableCollection<IRaidSwitchViewModel> _raidSwitchViewModels;

    public RaidDashboardViewModel(
        IShowRaidUseCase showRaidUseCase,
        IRaidOperationUseCase operationUseCase,
        IRescanUseCase rescanUseCase,
        IRaidVmFactory raidVolumeVmFactory)
    {
        ArgumentNullException.ThrowIfNull(nameof(showRaidUseCase));
        ArgumentNullException.ThrowIfNull(nameof(operationUseCase));
        ArgumentNullException.ThrowIfNull(nameof(rescanUseCase));
        ArgumentNullException.ThrowIfNull(nameof(raidVolumeVmFactory));
        _showRaidUseCase = showRaidUseCase;
        _operationUseCase = operationUseCase;
        _rescanUseCase = rescanUseCase;
        _raidVolumeVmFactory = raidVolumeVmFactory;
        _raidSwitchViewModels = new ObservableCollection<IRaidSwitchViewModel>();
    }

    /// <summary>
    /// Every get rebuilds the items, so readers always hold the same collection instance, refilled,
    /// rather than a cached snapshot.
    /// </summary>
    public ObservableCollection<IRaidSwitchViewModel> RaidSwitchViewModels
    {
        get
        {
            return this.GetData();
        }
    }

    /// <summary>
    /// Raised by RaidCreateCommand; the dashboard only announces the click and leaves the response
    /// to subscribers.
    /// </summary>
    public event EventHandler CreateButtonClicked;

    public ICommand RaidCreateCommand
    {
        get
        {
            return new RelayCommand(() =>
            {
                this.CreateButtonClicked?.Invoke(this, EventArgs.Empty);
            });
        }
    }

    public Guid? SelectedRaidId { get; set; }

    private ObservableCollection<IRaidSwitchViewModel> GetData()
    {
        _raidSwitchViewModels.Clear();
        var raids = _showRaidUseCase.GetRaids();
        foreach (var raid in raids)
        {
            var raidSwitchVm = _raidVolumeVmFactory.GetRaidSwitchViewModel(raid);
            var raidViewModel = raidSwitchVm.RaidCollapsedVm.RaidVolumeVm;
            if (raidViewModel.VisualStatus == RaidVisualStatus.Migrating)
            {
                // The handler is subscribed at most once, however often the list is read. A
                // completed report removes it.
                _operationUseCase.ProgressUpdated -= this.OnMigrationProgressUpdated;
                _operationUseCase.ProgressUpdated += this.OnMigrationProgressUpdated;
            }

            if (raidViewModel.RaidId == this.SelectedRaidId)
            {
                raidSwitchVm.IsSelected = true;
            }

            _raidSwitchViewModels.Add(raidSwitchVm);
        }

        return _raidSwitchViewModels;
    }

    /// <summary>
    /// Because the handler is removed before the rescan is awaited, reports that arrive during the
    /// await do not start a second rescan.
    /// </summary>
    private async void OnMigrationProgressUpdated(object? sender, IRaidMigrationDto e)
    {
        if (!e.IsRunning)
        {
            _operationUseCase.ProgressUpdated -= this.OnMigrationProgressUpdated;
            await _rescanUseCase.RescanAsync();

            // trigger refetch once migration complete
            OnPropertyChanged(nameof(this.RaidSwitchViewModels));
        }
    }
}

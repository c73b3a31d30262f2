/*
 * Hosts the four RAID child view models (dashboard, booting, type selection, unsupported) and
 * creates each one lazily from its factory delegate. GetData runs from the constructor and again
 * on each UpdateAsync, and it swaps in fresh Lazy wrappers. Each refresh therefore drops the
 * previous children, and the next property read builds new ones. A change notification with an
 * empty name follows each swap so that bindings read the properties again.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidContainerViewModel : RefreshableBase, IRaidContainerViewModel
{
    private Func<IRaidDashboardViewModel> _raidDashboardVmCreator;
    private Func<IRaidBootingViewModel> _raidBootingVmCreator;
    private Func<IRaidTypeSelectionViewModel> _raidTypeSelectionVmCreator;
    private Func<IRaidUnsupportedViewModel> _raidUnsupportedVmCreator;
    /// <summary>
    /// GetData replaces these initial wrappers in the constructor, before any property can be read.
    /// </summary>
    private Lazy<IRaidDashboardViewModel> _lazyDashboardVm = new Lazy<IRaidDashboardViewModel>();
    private Lazy<IRaidBootingViewModel> _lazyBootingVm = new Lazy<IRaidBootingViewModel>();
    private Lazy<IRaidTypeSelectionViewModel> _lazyTypeSelectionVm = new Lazy<IRaidTypeSelectionViewModel>();
    private Lazy<IRaidUnsupportedViewModel> _lazyUnsupportedVm = new Lazy<IRaidUnsupportedViewModel>();

    public RaidContainerViewModel(
        Func<IRaidDashboardViewModel> raidDashboardVmCreator,
        Func<IRaidBootingViewModel> raidBootingVmCreator,
        Func<IRaidTypeSelectionViewModel> raidTypeSelectionVmCreator,
        Func<IRaidUnsupportedViewModel> raidUnsupportedVmCreator,
        IEventNotifier eventNotifier)
        : base(eventNotifier)
    {
        ArgumentNullException.ThrowIfNull(nameof(raidDashboardVmCreator));
        ArgumentNullException.ThrowIfNull(nameof(raidBootingVmCreator));
        ArgumentNullException.ThrowIfNull(nameof(raidTypeSelectionVmCreator));
        ArgumentNullException.ThrowIfNull(nameof(raidUnsupportedVmCreator));
        _raidDashboardVmCreator = raidDashboardVmCreator;
        _raidBootingVmCreator = raidBootingVmCreator;
        _raidTypeSelectionVmCreator = raidTypeSelectionVmCreator;
        _raidUnsupportedVmCreator = raidUnsupportedVmCreator;
        GetData();
    }

    public IRaidDashboardViewModel RaidDashboardVm
    {
        get => _lazyDashboardVm.Value;
    }

    public IRaidBootingViewModel RaidBootingVm
    {
        get => _lazyBootingVm.Value;
    }

    public IRaidTypeSelectionViewModel RaidTypeSelectionVm
    {
        get => _lazyTypeSelectionVm.Value;
    }

    public IRaidUnsupportedViewModel RaidUnsupportedVM
    {
        get => _lazyUnsupportedVm.Value;
    }

    protected override void GetData()
    {
        // Wrapping the delegate calls defers creation of a child until something reads its
        // property, so a child that is never read is never built.
        _lazyDashboardVm =  new Lazy<IRaidDashboardViewModel>(() => _raidDashboardVmCreator());
        _lazyBootingVm = new Lazy<IRaidBootingViewModel>(() => _raidBootingVmCreator());
        _lazyTypeSelectionVm = new Lazy<IRaidTypeSelectionViewModel>(() => _raidTypeSelectionVmCreator());
        _lazyUnsupportedVm = new Lazy<IRaidUnsupportedViewModel>(() =>  _raidUnsupportedVmCreator());
        // By the INotifyPropertyChanged convention, an empty property name marks every property as
        // changed.
        OnPropertyChanged(string.Empty);
    }

    protected override async Task UpdateAsync()
    {
        // GetData runs on a thread-pool thread, so the change notification is raised from that
        // thread rather than the caller's.
        await Task.Run(() =>
        {
            GetData();
        });
    }
}

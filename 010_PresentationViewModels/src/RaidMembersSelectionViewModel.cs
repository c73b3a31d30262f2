/*
 * Drives the wizard page where the user picks member drives for a new RAID. The constructor loads
 * the member view models, reselects drives already stored in the shared creation data, and
 * computes which drives may still be chosen. Only then does it subscribe to each member's
 * selection event, so the reselection does not write back into the creation data. Each later
 * selection change saves the chosen ids and the smallest capacity, updates MinRaidMembersSelected
 * and recomputes availability. Next and Back pass the same creation data and context switcher to
 * the neighbouring pages.
 */
namespace Presentation.ViewModels;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

public class RaidMembersSelectionViewModel : NotifyPropertyChanged, IRaidMembersSelectionViewModel
{
    /// <summary>
    /// At least two selected drives are needed before MinRaidMembersSelected becomes true.
    /// </summary>
    private const int MinRaidMembersCount = 2;

    private IRaidCreationData _creationData;
    private IRaidPageableFactory _pageableFactory;
    private IContextSwitcher _pageContextSwitcher;
    private IRaidMemberViewModelProvider _raidMemberVmProvider;
    private IRaidOperationUseCase _createRaidUseCase;
    private bool _minRaidMembersSelected;

    /// <summary>
    /// This is evaluated again on every enumeration, so it follows the members' current IsSelected
    /// flags.
    /// </summary>
    public IEnumerable<ISelectableRaidMemberViewModel> SelectedMembers
    {
        get
        {
            return this.Members.Where(x => x.IsSelected);
        }
    }

    public RaidMembersSelectionViewModel(
        IRaidOperationUseCase createRaidUseCase,
        IRaidCreationData creationData,
        IContextSwitcher contextSwitcher,
        IRaidPageableFactory pageableFactory,
        IRaidMemberViewModelProvider raidMemberVmProvider)
    {
        _creationData = creationData;
        _pageableFactory = pageableFactory;
        _pageContextSwitcher = contextSwitcher;
        _raidMemberVmProvider = raidMemberVmProvider;
        _createRaidUseCase = createRaidUseCase;

        Members = _raidMemberVmProvider.GetRaidMemberViewModels();
        LoadCreationData();
        SetIsAvailableFlagForAllDrives();
        SubscribeMemberSelectionEvent();
    }

    public List<ISelectableRaidMemberViewModel> Members { get; set; }

    public ICommand NextCommand
    {
        get
        {
            return new RelayCommand(NextAsync);
        }
    }

    public ICommand BackCommand
    {
        get
        {
            return new RelayCommand(BackAsync);
        }
    }

    public RaidType SelectedRaidType => _creationData.SelectedRaidType;

    public bool MinRaidMembersSelected
    {
        get
        {
            return _minRaidMembersSelected;
        }

        private set
        {
            if (_minRaidMembersSelected != value)
            {
                _minRaidMembersSelected = value;
                OnPropertyChanged(nameof(this.MinRaidMembersSelected));
            }
        }
    }

    private void SubscribeMemberSelectionEvent()
    {
        foreach (var member in this.Members)
        {
            member.RaidMemberSelectionChanged += OnRaidMemberSelectionChanged;
        }
    }

    private void OnRaidMemberSelectionChanged(object? sender, uint driveId)
    {
        this.SaveCreationData();

        this.MinRaidMembersSelected = this.Members.Where(x => x.IsSelected).Count() >= MinRaidMembersCount;
        this.SetIsAvailableFlagForAllDrives();
    }

    private void SaveCreationData()
    {
        _creationData.SelectedMembers = this.SelectedMembers.Select(x => x.DriveId).ToList();

        if (this.SelectedMembers.Any())
        {
            // The volume can be no larger than its smallest member. For example, drives of 500 and
            // 1000 GB give 500. With nothing selected, the previous value stays.
            _creationData.VolumeMaxSize = this.SelectedMembers.MinBy(x => x.TotalCapacity)!.TotalCapacity;
        }
    }

    private void LoadCreationData()
    {
        if (_creationData.SelectedMembers != null)
        {
            this.Members.Where(x => _creationData.SelectedMembers.Contains(x.DriveId)).ToList().ForEach(x => x.IsSelected = true);
            // This counts the stored ids, not the members that matched them.
            this.MinRaidMembersSelected = _creationData.SelectedMembers.Count >= MinRaidMembersCount;
        }
    }

    /// <summary>
    /// With nothing selected, only NVMe drives are offered. Otherwise a drive stays available only
    /// if it is compatible with every selected drive: each selected drive's compatible list, plus
    /// that drive itself, is intersected with the running result. For example, drive 1 with list
    /// {2,3} gives {1,2,3}, and drive 2 with list {1} gives {1,2}. Their intersection is {1,2}, so
    /// drive 3 becomes unavailable.
    /// </summary>
    private void SetIsAvailableFlagForAllDrives()
    {
        if (this.SelectedMembers.Count() == 0)
        {
            this.MarkAllCompatibileDrives();
            return;
        }

        IEnumerable<uint> compatibleOoptions = new List<uint>();
        foreach (SelectableRaidMemberViewModel member in this.SelectedMembers)
        {
            var compatibleDrives = _createRaidUseCase.GetCompatibleDrives(member.DriveId).ToList();
            compatibleDrives.Add(member.DriveId);

            if (compatibleOoptions.Any())
            {
                compatibleOoptions = compatibleOoptions.Intersect(compatibleDrives);
            }
            else
            {
                compatibleOoptions = compatibleDrives;
            }
        }

        foreach (SelectableRaidMemberViewModel member in this.Members)
        {
            member.IsAvailable = compatibleOoptions.Contains(member.DriveId);
        }
    }

    private void MarkAllCompatibileDrives()
    {
        foreach (SelectableRaidMemberViewModel member in this.Members)
        {
            member.IsAvailable = member.IsNvme;
        }
    }

    /// <summary>
    /// The next page receives the same creation data object, so the choices made here are kept when
    /// moving between pages.
    /// </summary>
    private void NextAsync()
    {
        var viewModel = _pageableFactory.Create<RaidConfigurationViewModel>(_createRaidUseCase, _creationData, _pageContextSwitcher);
        _pageContextSwitcher.SwitchContext(viewModel);
    }

    private void BackAsync()
    {
        var viewModel = _pageableFactory.Create<RaidTypeSelectionViewModel>(_createRaidUseCase, _creationData, _pageContextSwitcher);
        _pageContextSwitcher.SwitchContext(viewModel);
    }
}

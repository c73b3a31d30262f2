namespace Presentation.ViewModels;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

/// <summary>
/// First wizard step. It picks the array type, stores it in the shared creation data, and shows a
/// matching image for the current theme.
/// </summary>
public class RaidTypeSelectionViewModel : NotifyPropertyChanged, IRaidTypeSelectionViewModel
{
    private IRaidCreationData _creationData;
    private Lazy<List<IRaidTypeViewModel>> _lazyRaidTypeVms;
    private IRaidPageableFactory _pageableFactory;
    private IResourceFetcher _resourceFetcher;
    private IRaidOperationUseCase _createRaidUseCase;
    private Func<RaidType, string, string, bool, IRaidTypeViewModel> _raidTypeVmFactory;
    private IRaidTypeViewModel? _selectedRaidType;
    private ThemeSetting _theme = ThemeSetting.DarkMode;
    public RaidTypeSelectionViewModel(
        IRaidOperationUseCase createRaidUseCase,
        IRaidCreationData creationData,
        IContextSwitcher contextSwitcher,
        IRaidPageableFactory factory,
        IResourceFetcher resourceFetcher,
        Func<RaidType, string, string, bool, IRaidTypeViewModel> raidTypeFactory)
    {
        _createRaidUseCase = createRaidUseCase;
        _creationData = creationData;
        _pageableFactory = factory;
        _resourceFetcher = resourceFetcher;
        _raidTypeVmFactory = raidTypeFactory;
        this.PageContextSwitcher = contextSwitcher;
        // Constructing this page makes it the current page immediately.
        this.PageContextSwitcher.SwitchContext(this);
        // Lazy, so the supported types are fetched on first access. The next line forces that
        // access.
        _lazyRaidTypeVms = new Lazy<List<IRaidTypeViewModel>>(() => this.GetRaidTypes());
        // First throws unless the stored type is one of the types that GetRaidTypes returns.
        this.SelectedRaidType = this.RaidTypes.First(x => x.Type == _creationData.SelectedRaidType);
    }

    public List<IRaidTypeViewModel> RaidTypes
    {
        get
        {
            return _lazyRaidTypeVms.Value;
        }
    }

    public IRaidTypeViewModel SelectedRaidType
    {
        get
        {
            // Falls back to the first supported type, without writing it to the creation data.
            // First throws if no type is supported.
            if (_selectedRaidType is null)
            {
                _selectedRaidType = this.RaidTypes.First(x => x.IsSupported);
                OnPropertyChanged(nameof(this.SelectedRaidType));
            }

            return _selectedRaidType;
        }

        set
        {
            // Null is ignored. The chosen type is copied into the creation data so later steps see
            // it.
            if (value is not null && value != _selectedRaidType)
            {
                _selectedRaidType = value;
                _creationData.SelectedRaidType = _selectedRaidType.Type;
                OnPropertyChanged(nameof(this.SelectedRaidType));
                OnPropertyChanged(nameof(this.ImagePath));
            }
        }
    }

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

    public string ImagePath
    {
        get
        {
            return $"ms-appx:///Assets/RAIDs/{this.Theme}/{this.SelectedRaidType.Type}.png";
        }
    }

    public ICommand NextCommand
    {
        get
        {
            return new RelayCommand(this.NextAsync);
        }
    }

    public IContextSwitcher PageContextSwitcher { get; }

    public void ClearCreationData()
    {
        _creationData.Clear();
        // After Clear, the entry matching the cleared data's type is selected again, so the page
        // and the data agree.
        this.SelectedRaidType = this.RaidTypes.First(x => x.Type == _creationData.SelectedRaidType);
    }

    private void NextAsync()
    {
        var viewModel = _pageableFactory.Create<RaidMembersSelectionViewModel>(_createRaidUseCase, _creationData, this.PageContextSwitcher);
        this.PageContextSwitcher.SwitchContext(viewModel);
    }

    private List<IRaidTypeViewModel> GetRaidTypes()
    {
        var supportedList = _createRaidUseCase.GetSupportedRaidTypes();

        // Every enum value gets an entry, so the indexers below cannot throw KeyNotFoundException.
        var lookup = Enum.GetValues(typeof(RaidType))
            .Cast<RaidType>()
            .ToDictionary(r => r, r => true); // Default all to true

        foreach (var raid in supportedList)
        {
            if (lookup.ContainsKey(raid))
            {
                lookup[raid] = true;
            }
        }

        // Only these two types are offered, in this order. That order decides the fallback picked
        // by First(IsSupported).
        return new List<IRaidTypeViewModel>()
        {
            _raidTypeVmFactory(RaidType.StorageSpaces, _resourceFetcher.Fetch(ResourceKeys.RaidTypes_StorageSpacesDescription), _resourceFetcher.Fetch(ResourceKeys.RaidTyes_AdditionalInformationUnavailable), lookup[RaidType.StorageSpaces]),
            _raidTypeVmFactory(RaidType.StorageSpacesDirect, _resourceFetcher.Fetch(ResourceKeys.RaidTypes_StorageSpacesDirectDescription), _resourceFetcher.Fetch(ResourceKeys.RaidTyes_AdditionalInformationUnavailable), lookup[RaidType.StorageSpacesDirect])
        };
    }
}

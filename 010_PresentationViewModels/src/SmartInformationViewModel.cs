/*
 * Presents the SMART attributes of one device as a filterable list and exports them. At
 * construction, GetData asks the show-SMART use case for the device's entity. Each attribute is
 * paired with a status from the get-status use case and wrapped by the injected creator. Setting
 * InputText shows only the attributes whose fetched resource text contains the input, and sets
 * AllHidden when nothing matches. PerformSave passes the chosen rows, the configured logo value
 * and the interface's properties except IsVisible to the export use case.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using Domain.Interfaces;
using Domain.DataInterfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class SmartInformationViewModel : NotifyPropertyChanged, ISmartInformationViewModel
{
    private IExportDataUseCase _exportDataUseCase;
    private IShowSmartInfoUseCase _showSmartInfoUseCase;
    private IGetSmartStatusUseCase _getSmartStatusUseCase;
    private Func<ISmartEntity, SmartStatus?, ISmartViewModel> _smartVMCreator;
    private List<ISmartViewModel> _smartsViewModelList;
    private IResourceFetcher _resourceFetcher;
    private IAppConfigProvider _appConfigProvider;
    private bool _allHidden;
    private string _inputText = null!;
    private uint _deviceNumber;

    public SmartInformationViewModel(
        IShowSmartInfoUseCase showSmartInfoUseCase,
        IGetSmartStatusUseCase getSmartStatusUseCase,
        IExportDataUseCase exportDataUseCase,
        Func<ISmartEntity, SmartStatus?, ISmartViewModel> smartVMCreator,
        uint deviceNumber,
        IResourceFetcher resourceFetcher,
        IAppConfigProvider appConfigProvider)
    {
        ArgumentNullException.ThrowIfNull(showSmartInfoUseCase);
        ArgumentNullException.ThrowIfNull(getSmartStatusUseCase);
        ArgumentNullException.ThrowIfNull(exportDataUseCase);
        ArgumentNullException.ThrowIfNull(smartVMCreator);
        ArgumentNullException.ThrowIfNull(resourceFetcher);
        ArgumentNullException.ThrowIfNull(appConfigProvider);

        _showSmartInfoUseCase = showSmartInfoUseCase;
        _getSmartStatusUseCase = getSmartStatusUseCase;
        _exportDataUseCase = exportDataUseCase;
        _smartVMCreator = smartVMCreator;
        _smartsViewModelList = new();
        _deviceNumber = deviceNumber;
        _resourceFetcher = resourceFetcher;
        _appConfigProvider = appConfigProvider;

        // GetData must run first because the collection is built from the list it produces. The
        // view model objects are shared between the two, so IsVisible changes made while filtering
        // show up in the bound collection.
        GetData();
        SmartViewModelList = new ObservableCollection<ISmartViewModel>(_smartsViewModelList);
    }
    
    public ObservableCollection<ISmartViewModel> SmartViewModelList { get; private set; }
    public uint GetDeviceNumber => _deviceNumber;
    
    public bool PerformSave(string path, List<ISmartViewModel> smartData)
    {
        // IsVisible only drives on-screen filtering, so it is left out of the exported columns.
        IEnumerable<PropertyInfo> smartProps = typeof(ISmartViewModel).GetProperties().Where(x => x.Name != "IsVisible");
        return _exportDataUseCase.PerformSave<ISmartViewModel>(path, _appConfigProvider.GetAppConfigValue(AppConfigKeys.LanberoLogo), smartData, smartProps);
    }

    protected void GetData()
    {
        _smartsViewModelList.Clear();
        var driveSmartEntity = _showSmartInfoUseCase.PopulateSmartInformation(_deviceNumber);
        // This replaces the list instance, so the Clear above only emptied the old list.
        _smartsViewModelList = GetSmartViewModelList(driveSmartEntity);
    }

    public string InputText
    {
        get => _inputText;
        set
        {
            if(value != _inputText)
            {
                FilterListValues(value);
                _inputText = value;
                OnPropertyChanged(nameof(InputText));
            }
        }
    }

    public bool AllHidden
    {
        get => _allHidden;
        set
        {
            if(value != _allHidden)
            {
                _allHidden = value;
                OnPropertyChanged(nameof(AllHidden));
            };
        }
    }

    private List<ISmartViewModel> GetSmartViewModelList(IDriveSmartsEntity smartData)
    {
        var smartsList = new List<ISmartViewModel>();
        // The threshold is computed once from all attributes and then passed to each per-attribute
        // status call.
        var availableSpareTreshold = _getSmartStatusUseCase.GetAvailableSpareTreshold(smartData.Smarts);

        foreach(var smart in smartData.Smarts)
        {
            var smartStatus = _getSmartStatusUseCase.GetSmartStatus(_deviceNumber, smart, availableSpareTreshold);
            smartsList.Add(_smartVMCreator.Invoke(smart, smartStatus));
        }

        return smartsList.ToList();
    }

    private void FilterListValues(string text)
    {
        // An empty string makes every attribute visible again and clears AllHidden.
        if(text.Length > 0)
        {
            foreach(var element in _smartsViewModelList)
            {
                // Matching is against the resource text fetched for the attribute's name, not the
                // name itself, and ignores case under the current culture. For example, the input
                // "temp" matches fetched text "Temperature".
                element.IsVisible = _resourceFetcher.Fetch(element.Name.ToString()).Contains(text, StringComparison.CurrentCultureIgnoreCase);
            }

            // All returns true on an empty list, so a device with no attributes reports AllHidden
            // for any non-empty input.
            AllHidden = _smartsViewModelList.All(x => x.IsVisible == false);
        }
        else
        {
            _smartsViewModelList.ForEach(x => x.IsVisible = true);
            AllHidden = false;
        }
    }
}

/*
 * Splits the storage devices reported by the drive-info use case into the OS drive, exposed as
 * SystemDrive, and the other drives, listed in LogicalDrives. GetData fetches the device list and
 * logs failures instead of rethrowing them. UpdateDriveList then rebuilds the bound collection
 * from that list. UpdateAsync runs the fetch on a worker thread and rebuilds after the await.
 * GoToDriveCommand raises a navigation event carrying the chosen drive's number.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class SystemContainerViewModel : RefreshableBase, ISystemContainerViewModel
{
    private IList<IStorageDeviceEntity> _storageDeviceEntities;
    private IStorageDeviceEntity? _systemDrive;
    private ILogger _logger;
    IShowDriveInfoUseCase _showDriveInfoUseCase;

    public SystemContainerViewModel(ISystemInformationViewModel systemInformationViewModel, IShowDriveInfoUseCase showDriveInfoUseCase, IEventNotifier eventNotifier, ILogger logger)
        : base(eventNotifier)
    {
        ArgumentNullException.ThrowIfNull(systemInformationViewModel);
        ArgumentNullException.ThrowIfNull(showDriveInfoUseCase);
        ArgumentNullException.ThrowIfNull(eventNotifier);
        ArgumentNullException.ThrowIfNull(logger);

        SystemInfoViewModel = systemInformationViewModel;
        _showDriveInfoUseCase = showDriveInfoUseCase;
        _logger = logger;
        LogicalDrives = new();
        _storageDeviceEntities = new List<IStorageDeviceEntity>();
        GetData();
        UpdateDriveList();
    }

    public ISystemInformationViewModel SystemInfoViewModel { get; }
    public IStorageDeviceEntity? SystemDrive
    {
        get => _systemDrive;
        set
        {
            _systemDrive = value;
            OnPropertyChanged(nameof(SystemDrive));
        }
    }

    public ObservableCollection<IStorageDeviceEntity> LogicalDrives { get; private set; }
    /// <summary>
    /// Each read of the property creates a new RelayCommand. The cast turns any parameter that is
    /// not a storage device entity into null, which GoToDrive ignores.
    /// </summary>
    public ICommand GoToDriveCommand => new RelayCommand(x => GoToDrive(x as IStorageDeviceEntity));
    protected override void GetData()
    {
        try
        { 
            // If this throws, the error is only logged, and UpdateDriveList still works from
            // whatever the field holds.
            _showDriveInfoUseCase.PopulateStorageDevices(out _storageDeviceEntities);
        }
        catch(Exception e)
        {
            _logger.Error(e, "Exception thrown at GetData()");
        }
    }
    protected override async Task UpdateAsync()
    {
        // Only the fetch runs on the worker thread; the ObservableCollection is changed after the
        // await.
        await Task.Run(() => 
        { 
            GetData();
        });
        UpdateDriveList();
    }

    /// <summary>
    /// Raise event and navigate to Drives page
    /// </summary>
    private void GoToDrive(IStorageDeviceEntity? drive)
    {
        if(drive != null)
        {
            _eventNotifier.RaiseGoToDriveEvent(drive.DeviceNumber);
        }
    }
    private void UpdateDriveList()
    {
        // Clearing and refilling keeps the same collection instance the view is bound to.
        LogicalDrives.Clear();
        foreach (var drive in _storageDeviceEntities)
        {
            if(drive.IsOsDrive)
            {
                // If several drives are flagged as the OS drive, the last one in the list wins.
                SystemDrive = drive;
            }
            else
            {
                LogicalDrives.Add(drive);
            }
        }
        if(SystemDrive == null)
        {
            _logger.Warn("System drive is null");
        }
    }
}

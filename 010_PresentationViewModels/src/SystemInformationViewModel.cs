/*
 * Exposes the operating system name and version, CPU, motherboard manufacturer and model, and
 * computer name as strings for display. The entity held in the field is replaced by the one the
 * use case returns, both in the constructor and on each UpdateAsync. The six string properties are
 * copied from the field after that. They are plain auto-properties and raise no PropertyChanged
 * themselves.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class SystemInformationViewModel : RefreshableBase, ISystemInformationViewModel
{
    /// <summary>
    /// The constructor checks the injected entity for null, but GetData overwrites it before any
    /// property is read from it.
    /// </summary>
    ISystemInformationEntity _systemInfoEntity;
    IShowSystemInfoUseCase _showInfoUseCase;

    public string OS { get; private set; } = string.Empty;
    public string OsVersion { get; private set; } = string.Empty;
    public string CPU { get; private set; } = string.Empty;
    public string MotherboardManufacturer { get; private set; } = string.Empty;
    public string MotherboardModel { get; private set; } = string.Empty;
    public string ComputerName { get; private set; } = string.Empty;

    public SystemInformationViewModel(
        ISystemInformationEntity systemInfoEntity,
        IShowSystemInfoUseCase showInfoUseCase,
        IEventNotifier eventNotifier)
        : base(eventNotifier)
    {
        ArgumentNullException.ThrowIfNull(systemInfoEntity);
        ArgumentNullException.ThrowIfNull(showInfoUseCase);

        _systemInfoEntity = systemInfoEntity;
        _showInfoUseCase = showInfoUseCase;
        GetData();

        OS = _systemInfoEntity.OsName;
        OsVersion = _systemInfoEntity.OsVersion;
        MotherboardManufacturer = _systemInfoEntity.MotherBoardManufacturer;
        MotherboardModel = _systemInfoEntity.MotherBoardModel;
        CPU = _systemInfoEntity.CPU;
        ComputerName = _systemInfoEntity.ComputerName;
    }

    protected override async Task UpdateAsync()
    {
        // The fetch runs on a worker thread, and the properties are assigned only after it
        // completes.
        await Task.Run(() => 
        { 
            GetData();
        });

        OS = _systemInfoEntity.OsName;
        OsVersion = _systemInfoEntity.OsVersion;
        MotherboardManufacturer = _systemInfoEntity.MotherBoardManufacturer;
        MotherboardModel = _systemInfoEntity.MotherBoardModel;
        CPU = _systemInfoEntity.CPU;
        ComputerName = _systemInfoEntity.ComputerName;
    }
    protected override void GetData()
    {
        // The entity is passed by out, so the use case may replace it. Properties are read from
        // the field afterwards.
        _showInfoUseCase.PopulateSytemInformation(out _systemInfoEntity);
    }
}

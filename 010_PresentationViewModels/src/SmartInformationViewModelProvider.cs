/*
 * Creates one SMART information view model, through the injected creator, for each NVMe device the
 * device mapper reports, keyed by device number.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class SmartInformationViewModelProvider : ISmartInformationViewModelsProvider
{
    private readonly Func<uint, ISmartInformationViewModel> _smartInformationVmCreator;
    private readonly IDeviceMapper _deviceMapper;

    public SmartInformationViewModelProvider(Func<uint, ISmartInformationViewModel> smartInformationVmCreator, IDeviceMapper deviceMapper)
    {
        ArgumentNullException.ThrowIfNull(smartInformationVmCreator);
        ArgumentNullException.ThrowIfNull(deviceMapper);

        _smartInformationVmCreator = smartInformationVmCreator;
        _deviceMapper = deviceMapper;
    }
    
    public IDictionary<uint, ISmartInformationViewModel> GetSmartInformationViewModels()
    {
        Dictionary<uint, ISmartInformationViewModel> vms = new();

        // The mapper is queried on every call, so the result reflects the devices present at that
        // moment.
        foreach(var drive in _deviceMapper.GetStorageNvmeDevicesDto())
        {
            // Add throws if the mapper lists the same device number twice.
            vms.Add(drive.DeviceNumber, _smartInformationVmCreator.Invoke(drive.DeviceNumber));
        }

        return vms;
    }
}

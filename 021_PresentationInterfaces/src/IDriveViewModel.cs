/*
 * Read-only drive details for display: identity, controller and driver, PCIe link, capacities,
 * partitions and remaining life, plus display texts for drive kind, HMB and interface.
 * TotalCapacity and UnallocatedCapacity are doubles, the same type as the entity's gigabyte
 * figures.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IDriveViewModel : INotifyPropertyChanged
    {
        string ProductName { get; }
        string SerialNumber { get; }
        int DeviceLifeRemaining { get; }
        string ControllerName { get; }
        string DriverVersion { get; }
        string DriverProvider { get; }
        int PCIeLinkGen { get; }
        int PCIeLinkWidth { get; }
        double TotalCapacity { get; }
        double UnallocatedCapacity { get; }
        bool IsNVMe { get; }
        bool IsOsDrive { get; }
        List<IPartitionViewModel> Partitions { get; }
        uint DeviceNumber { get; }
        string DriveKind { get; }
        string HmbDisplayText { get; }
        string Interface { get; }
    }
}

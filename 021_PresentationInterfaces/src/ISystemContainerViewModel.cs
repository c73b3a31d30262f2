/*
 * System area: an IsUpdating flag, the system information view model, a settable nullable system
 * drive and an observable list of logical drives.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface ISystemContainerViewModel : INotifyPropertyChanged
    {
        bool IsUpdating { get; }
        ISystemInformationViewModel SystemInfoViewModel { get; }
        IStorageDeviceEntity? SystemDrive { get; set; }
        ObservableCollection<IStorageDeviceEntity> LogicalDrives { get; }
    }
}

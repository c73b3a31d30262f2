/*
 * Read-only machine details with change notifications: operating system and version, CPU,
 * motherboard maker and model, and computer name.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface ISystemInformationViewModel : INotifyPropertyChanged
    {
        string OS { get; }
        string OsVersion { get; }
        string CPU { get; }
        string MotherboardManufacturer { get; }
        string MotherboardModel { get; }
        string ComputerName { get; }
    }
}

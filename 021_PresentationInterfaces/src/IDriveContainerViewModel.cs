/*
 * Top-level drive list view model: one switch view model per drive, a settable nullable selected
 * device number, an updating flag, and shared converters for transfer speed and temperature.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IDriveContainerViewModel : INotifyPropertyChanged
    {
        bool IsUpdating { get; }
        ITransferSpeedConverter TransferSpeedConverter { get; }
        ITemperatureConverter TemperatureConverter { get; }
        ObservableCollection<IDriveSwitchViewModel> DriveSwitchViewModelList { get; }
        uint? SelectedDeviceNumber { get; set; }
    }
}

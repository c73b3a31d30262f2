/*
 * Firmware update view model: disk and visual update states, the firmware version text, a restart
 * popup flag, and commands to go back after failure or reboot now or later.
 */
using System.Windows.Input;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IFirmwareUpdateViewModel : IExclusiveFeatureViewModel
    {
        ICommand BackToStartViewAfterFailCommand { get; }
        ICommand RebootCommand { get; }
        ICommand RebootLaterCommand { get; }
        FirmwareUpdateStatus FirmwareDiskStatus { get; }
        FirmwareUpdateVisualStatus VisualStatus { get; }
        string FirmwareVersion { get; }
        bool ShowRestartPopup { get; }
    }
}

using System.Threading.Tasks;
using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Firmware update of one drive. Status and progress can be read while ExecuteUpdateAsync runs.
    /// </summary>
    public interface IFirmwareUpdateProvider
    {
        Task ExecuteUpdateAsync();
        FirmwareUpdateStatus GetUpdateStatus();
        int GetUpdateProgress();
        string GetTargetFirmware();
        string GetCurrentFirmware();
    }
}

/*
 * Reports a disk's firmware state, progress and current and target versions, starts an
 * asynchronous update with a progress interval, and raises progress percent and final status
 * events.
 */
using System;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IPerformFirmwareUpdateUseCase : IExclusiveFeatureUseCase
    {
        FirmwareUpdateStatus GetDiskState();
        int GetDiskProgress();
        Task<bool> UpdateDiskAsync(int interval);
        string GetDiskTargetFirmware();
        string GetDiskCurrentFirmware();
        event EventHandler<FirmwareUpdateStatus> RunCompleted;
        event EventHandler<int> PercentUpdated;
    }
}

/*
 * Checks for a reboot after a given time and requests a system restart.
 */
using System;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IRestartSystemUseCase
    {
        bool HasRebootOccuredSince(DateTimeOffset sinceDateTime);
        Task<bool> RestartSystem();
    }
}

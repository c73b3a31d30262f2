/*
 * Updates a driver asynchronously, optionally forced, and returns a DriverUpdateStatus; extends
 * the blocking operation contract.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IPerformDriverUpdateUseCase : IBlockingOperationUseCase, IExclusiveFeatureUseCase
    {
        Task<DriverUpdateStatus> UpdateDriverAsync(bool forceOnDevice);
    }
}

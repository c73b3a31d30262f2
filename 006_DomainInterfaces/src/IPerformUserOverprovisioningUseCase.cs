/*
 * Enables user overprovisioning with a requested size or disables it, both asynchronously with
 * success flags.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IPerformUserOverprovisioningUseCase : IBlockingOperationUseCase, IExclusiveFeatureUseCase
    {
        Task<bool> EnableAsync(ulong requestedSize);
        Task<bool> DisableAsync();
    }
}

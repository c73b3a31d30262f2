/*
 * Enables or disables the feature asynchronously with success flags; status, enabled and supported
 * queries return nullable values, so each can come back empty.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IPerformFastLaneUseCase : IBlockingOperationUseCase, IExclusiveFeatureUseCase
    {
        Task<bool> DisableFastLaneAsync();
        Task<bool> EnableFastLaneAsync();
        FastLaneStatus? GetFastLaneStatus();
        bool? IsFastLaneEnabled();
        bool? IsFastLaneSupported();
    }
}

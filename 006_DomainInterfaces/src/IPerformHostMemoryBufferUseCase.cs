/*
 * Queries Hmb data for a device, returning success and the result through out.
 */
namespace Domain.Interfaces
{
    public interface IPerformHostMemoryBufferUseCase
    {
        bool PerformHostMemoryBuffer(IStorageDeviceEntity storageDevice, out IHmbResultDto hmbResult);
    }
}

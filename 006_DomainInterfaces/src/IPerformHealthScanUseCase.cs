/*
 * Produces health and life remaining values for a storage device.
 */
namespace Domain.Interfaces
{
    public interface IPerformHealthScanUseCase
    {
        IHealthScanResultDto PerformHealthScan(IStorageDeviceEntity storageDeviceEntity);
    }
}

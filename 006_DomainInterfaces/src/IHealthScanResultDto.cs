/*
 * Mutable health and life remaining values for a device, as integers.
 */
namespace Domain.Interfaces
{
    public interface IHealthScanResultDto
    {
        int DeviceHealth { get; set; }
        int DeviceLifeRemaining { get; set; }
    }
}

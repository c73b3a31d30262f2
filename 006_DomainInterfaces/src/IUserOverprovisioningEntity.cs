/*
 * Overprovisioning data for one disk: support flag, a nullable enabled state and sizes that can be
 * absent, plus the disk size and model.
 */
namespace Domain.Interfaces
{
    public interface IUserOverprovisioningEntity
    {
        bool IsSupported { get; }
        bool? IsEnabled { get; }
        ulong? CurrentSize { get; }
        ulong? MinSize { get; }
        ulong? MaxSize { get; }
        ulong? MaxNoShrinkSize { get; }
        long DiskSize { get; }
        string DiskModel { get; }
    }
}

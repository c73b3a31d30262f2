using System.Threading.Tasks;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// User over-provisioning of one drive. Sizes are in bytes; null means the drive did not
    /// report it.
    /// </summary>
    public interface IUserOverprovisioningProvider
    {
        bool IsSupported();
        bool? IsEnabled();
        ulong? GetCurrentSize();
        Task<(ulong? MaxNoShrinkSize, ulong? MaxSize, ulong? MinSize)> GetSizesAsync();
        Task<bool> EnableAsync(ulong requestedSize);
        Task<bool> DisableAsync(bool extendDataPartition);
    }
}

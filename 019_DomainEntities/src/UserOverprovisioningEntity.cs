/*
 * Snapshot of one drive's user over-provisioning state, combining the provider's support flag,
 * enabled flag, current size and size limits with the disk's size and model.
 */
using Domain.Interfaces;

namespace Domain.Entities
{
    public class UserOverprovisioningEntity : IUserOverprovisioningEntity
    {
        /// <summary>
        /// The nullable values keep a null from the provider when the drive did not report them;
        /// DiskSize is a signed long while the other sizes are ulong, and each value is stored
        /// without comparing them.
        /// </summary>
        public UserOverprovisioningEntity(bool isSupported, bool? isEnabled, ulong? currentSize, ulong? maxSize, ulong? minSize, ulong? maxNoShrinkSize, long diskSize, string diskModel)
        {
            IsSupported = isSupported;
            IsEnabled = isEnabled;
            CurrentSize = currentSize;
            MaxSize = maxSize;
            MinSize = minSize;
            MaxNoShrinkSize = maxNoShrinkSize;
            DiskSize = diskSize;
            DiskModel = diskModel;
        }

        public bool IsSupported { get; }
        public bool? IsEnabled { get; }
        public ulong? CurrentSize { get; }
        public ulong? MinSize { get; }
        public ulong? MaxSize { get; }
        public ulong? MaxNoShrinkSize { get; }
        public long DiskSize { get; }
        public string DiskModel { get; }
    }
}

using System;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// One partition's values, copied from the toolkit's partition device.
    /// </summary>
    public class PartitionDto : IPartitionDto
    {
        public PartitionDto(IDevice partition)
        {
            PartitionLetter = partition.PartitionLetter;
            PartitionLabel = partition.PartitionLabel;
            PartitionSize = partition.PartitionSize;
            PartitionFreeSpace = partition.PartitionFreeSpace;
            // The toolkit's partition types carry the same names as the domain's.
            PartitionType = Enum.TryParse(partition.PartitionType.ToString(), out PartitionType type) ? type : null;
        }

        public string PartitionLetter { get; }
        public string PartitionLabel { get; }
        public long PartitionSize { get; }
        public long PartitionFreeSpace { get; }
        public PartitionType? PartitionType { get; }
    }
}

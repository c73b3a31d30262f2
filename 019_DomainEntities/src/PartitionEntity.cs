using Domain.DataInterfaces;
using Domain.Interfaces;
using Domain.Utils;

namespace Domain.Entities
{
    /// <summary>
    /// A partition with its sizes turned from bytes into gigabytes (1 GB = 1024^3 bytes). Used is
    /// the size less the free space.
    /// </summary>
    public class PartitionEntity : IPartitionEntity
    {
        public PartitionEntity(IPartitionDto partitionDto)
        {
            Letter = partitionDto.PartitionLetter;
            Label = partitionDto.PartitionLabel;
            PartitionType = partitionDto.PartitionType;
            TotalSizeGb = ((ulong)partitionDto.PartitionSize).BytesToGb();
            FreeSizeGb = ((ulong)partitionDto.PartitionFreeSpace).BytesToGb();
            UsedSizeGb = TotalSizeGb - FreeSizeGb;
        }

        public string Letter { get; }
        public double TotalSizeGb { get; }
        public double UsedSizeGb { get; }
        public double FreeSizeGb { get; }
        public string Label { get; }
        public PartitionType? PartitionType { get; }
    }
}

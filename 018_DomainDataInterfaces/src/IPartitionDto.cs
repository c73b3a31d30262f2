using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// One partition of a drive. Sizes are in bytes.
    /// </summary>
    public interface IPartitionDto
    {
        string PartitionLetter { get; }
        string PartitionLabel { get; }
        long PartitionSize { get; }
        long PartitionFreeSpace { get; }
        PartitionType? PartitionType { get; }
    }
}

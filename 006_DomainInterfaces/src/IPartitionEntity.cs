/*
 * One partition: drive letter, label, optional type, and total, used and free sizes in gigabytes.
 */
namespace Domain.Interfaces
{
    public interface IPartitionEntity
    {
        string Letter { get; }
        double TotalSizeGb { get; }
        double UsedSizeGb { get; }
        double FreeSizeGb { get; }
        string Label { get; }
        PartitionType? PartitionType { get; }
    }
}

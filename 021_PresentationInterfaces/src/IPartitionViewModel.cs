/*
 * Read-only partition data: letter, label, optional type, and total, used and free sizes in
 * gigabytes, with no change notification.
 */
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IPartitionViewModel
    {
        string Letter { get; }
        double TotalSizeGb { get; }
        double UsedSizeGb { get; }
        double FreeSizeGb { get; }
        string Label { get; }
        PartitionType? PartitionType { get; }
    }
}

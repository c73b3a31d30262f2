/*
 * Holds one partition row for display; the three sizes are rounded to two decimals on construction
 * and nothing changes afterwards. No argument is checked, so letter and label may be null or
 * empty, and the type may be null as for the unallocated row.
 */
using System;
using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class PartitionViewModel : IPartitionViewModel
    {
        public PartitionViewModel(string letter, double totalSize, double usedSize, double freeSize, string label, PartitionType? partitionType)
        {
            Letter = letter;
            TotalSizeGb = Math.Round(totalSize, 2);
            UsedSizeGb = Math.Round(usedSize, 2);
            FreeSizeGb = Math.Round(freeSize, 2);
            Label = label;
            PartitionType = partitionType;
        }

        public string Letter { get; }
        public double TotalSizeGb { get; }
        public double UsedSizeGb { get; }
        public double FreeSizeGb { get; }
        public string Label { get; }
        public PartitionType? PartitionType { get; }
    }
}

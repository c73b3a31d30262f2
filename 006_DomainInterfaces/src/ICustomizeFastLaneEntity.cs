/*
 * Per-device snapshot for the customize view: whether it can run, its status and its partitions.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface ICustomizeFastLaneEntity
    {
        bool CanRun { get; }
        CustomizeFastLaneStatus Status { get; }
        IEnumerable<IPartitionEntity> Partitions { get; }
    }
}

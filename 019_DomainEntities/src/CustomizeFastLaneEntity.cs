/*
 * Bundles whether the customized FastLane feature can run, its status and a set of partitions.
 * Partitions keeps the caller's sequence, so a deferred query runs again on each enumeration.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.Entities
{
    public class CustomizeFastLaneEntity : ICustomizeFastLaneEntity
    {
        public CustomizeFastLaneEntity(bool canRun, CustomizeFastLaneStatus status, IEnumerable<IPartitionEntity> partitions)
        {
            CanRun = canRun;
            Status = status;
            Partitions = partitions;
        }

        public bool CanRun { get; }
        public CustomizeFastLaneStatus Status { get; }
        public IEnumerable<IPartitionEntity> Partitions { get; }
    }
}

/*
 * Contract for RAID volume operations: each returns an IOperationStatus and hands its data back
 * through out parameters. Drives are named by device number and volumes by Guid.
 */
using System;
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// RAID volume operations. Sizes are in bytes.
    /// </summary>
    public interface IRaidProvider
    {
        IOperationStatus GetSupportedRaidTypes(out IEnumerable<RaidType> raidTypes);
        IOperationStatus GetCompatibleDrives(uint deviceId, out IEnumerable<uint> compatibleDrives);
        IOperationStatus GetEstimatedSize(List<uint> members, out ulong minSize, out ulong maxSize);
        /// <summary>
        /// Yields the Guid that DeleteRaid, RenameRaid and GetMigrationInfo take.
        /// </summary>
        IOperationStatus CreateRaid(List<uint> members, RaidType raidType, RaidStripSize stripSize, out Guid volumeId);
        IOperationStatus DeleteRaid(Guid volumeId);
        IOperationStatus RenameRaid(Guid volumeId, string newName);
        IOperationStatus GetMigrationInfo(Guid volumeId, out bool isRunning, out RaidMigrationType migrationType, out uint progress);
    }
}

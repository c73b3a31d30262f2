/*
 * Creates, renames and deletes RAID volumes and supports the creation flow by finding compatible
 * drives, supported types, size bounds and valid or default names; ProgressUpdated carries
 * migration snapshots.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IRaidOperationUseCase : IExclusiveFeatureUseCase
    {
        event EventHandler<IRaidMigrationDto> ProgressUpdated;
        Task<(IOperationStatus, Guid?)> CreateRaidAsync(IRaidCreationData data);
        IEnumerable<uint> GetCompatibleDrives(uint firstDriveId);
        /// <summary>
        /// Returns a status and reports the minimum and maximum volume sizes for the given members
        /// through out parameters.
        /// </summary>
        IOperationStatus GetEstimatedVolumeSize(List<uint> raidMembers, out ulong minSize, out ulong maxSize);
        IEnumerable<RaidType> GetSupportedRaidTypes();
        IOperationStatus RenameRaid(Guid raidId, string newName);
        Task<IOperationStatus> DeleteRaid(Guid volumeId);
        string GetDefaultRaidName(string namePrefix);
        RaidRenameStatus ValidateRaidName(string name);
    }
}

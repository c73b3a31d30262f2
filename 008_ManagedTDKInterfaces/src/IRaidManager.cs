/*
 * RAID volume management contract: create and delete volumes, list drives compatible with a given
 * one, read migration progress, estimate volume size and list supported features. Each call
 * returns a StatusBase and passes results back through ref parameters, which the caller must
 * initialise before the call.
 */
using System;
using System.Collections.Generic;

namespace ManagedTDK.Interfaces
{
    public enum RaidMigrationType
    {
        Initializing,
        Rebuilding,
        Verifing,
        GeneralMigration,
        Unknown
    }

    /// <summary>
    /// Values are fixed explicitly from 0 to 7, so the numbers stay the same if members are
    /// reordered.
    /// </summary>
    public enum RaidFeatures
    {
        Raid0 = 0,
        Raid1 = 1,
        Raid5 = 2,   
        Raid10 = 3,
    
        MatrixRaid = 4,                 // !matrix raid support
        MigrationRaid0ToRaid1 = 5,      // !raid migrations support
        MigrationRaid1ToRaid0 = 6,
    
        ExpansionRaid0 = 7,             // !raid expansion support
    }

    public interface IRaidManager
    {
        StatusBase CanRun();
        /// <summary>
        /// instanceId is ref, so the new volume's Guid comes back in it for later DeleteVolume or
        /// GetMigrationInfo calls.
        /// </summary>
        StatusBase CreateVolume(
            IEnumerable<uint> membersIds,
            uint raidLevel,
            uint stripSize,
            ref Guid instanceId
            );
        StatusBase DeleteVolume(
            Guid instanceId
            );

        StatusBase GetCompatibleDrives(
            uint deviceId,
            ref IEnumerable<uint> compatibleDevices
            );

        StatusBase GetMigrationInfo(
            Guid instanceId,
            ref bool state,
            ref RaidMigrationType migrationType,
            ref uint progress
            );
    
        StatusBase GetEstimatedVolumeSize(
            IEnumerable<uint> deviceIds,
            ref ulong minSize, 
            ref ulong maxSize);
    
        StatusBase GetSupportedFeatures(
            ref IEnumerable<RaidFeatures> features);
    }
}

/*
 * Progress snapshot of a RAID migration: running flag, migration type, progress and volume id.
 */
using System;

namespace Domain.Interfaces
{
    public interface IRaidMigrationDto
    {
        bool IsRunning { get; }
        RaidMigrationType MigrationType { get; }
        uint Progress { get; }
        Guid VolumeId { get; }
    }
}

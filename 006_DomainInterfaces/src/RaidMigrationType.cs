using System;

namespace Domain.Interfaces
{
    /// <summary>
    /// Raid Migration Type
    /// </summary>
    public enum RaidMigrationType
    {
        /// <summary>
        /// Raid Initializing
        /// </summary>
        Initializing,
        /// <summary>
        /// Raid Rebuilding
        /// </summary>
        Rebuilding,
        /// <summary>
        /// Raid Verifing
        /// </summary>
        Verifing,
        /// <summary>
        /// Raid General Migration
        /// </summary>
        GeneralMigration,
        /// <summary>
        /// No migration running
        /// </summary>
        NoMigration
    }
}

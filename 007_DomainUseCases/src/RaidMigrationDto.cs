namespace Domain.UseCases
{
    using System;
    using Domain.Interfaces;

    /// <inheritdoc/>
    public class RaidMigrationDto : IRaidMigrationDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RaidMigrationDto"/> class.
        /// </summary>
        /// <param name="volumeId">Id of the volume.</param>
        /// <param name="progress">Moigration progress.</param>
        /// <param name="migrationType">Type of the migration.</param>
        /// <param name="isRunning">Is migration running.</param>
        public RaidMigrationDto(Guid volumeId, uint progress, RaidMigrationType migrationType, bool isRunning)
        {
            // Values are fixed here and exposed read-only, so each progress report needs a new
            // instance carrying the volume, progress, migration type and running flag.
            VolumeId = volumeId;
            Progress = progress;
            MigrationType = migrationType;
            IsRunning = isRunning;
        }

        /// <inheritdoc/>
        public Guid VolumeId { get; }

        /// <inheritdoc/>
        public uint Progress { get; }

        /// <inheritdoc/>
        public RaidMigrationType MigrationType { get; }

        /// <inheritdoc/>
        public bool IsRunning { get; }
    }
}

/*
 * Runs Raid operations through a lazily obtained Raid provider. It queries types, compatible
 * drives and sizes, creates, deletes and renames volumes, and builds and checks names against the
 * device mapper's Raid list. Creation validates its input, then runs inside a blocking operation
 * built per call for the selected members. The create and the follow-up rename run on the thread
 * pool. On success, a background loop polls migration state and raises ProgressUpdated. Most
 * methods log exceptions and return null, empty or zero results instead of throwing.
 */
namespace Domain.UseCases
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Domain.DataInterfaces;
    using Domain.Interfaces;

    /// <summary>
    /// Represents available actions for Raid page.
    /// </summary>
    public class RaidOperationUseCase : IRaidOperationUseCase, IExclusiveFeatureUseCase
    {
        private ILogger _logger;
        private IFeatureExecutor _featureExecutor;
        private IDeviceMapper _deviceMapper;
        /// <summary>
        /// Resolved on first access through RaidProvider, so the feature executor is not queried
        /// during construction.
        /// </summary>
        private Lazy<IRaidProvider> _raidProvider;
        private Func<List<uint>, IBlockingOperationUseCase> _blockingOperationUseCaseFactory;
        private Func<Guid, uint, RaidMigrationType, bool, IRaidMigrationDto> _raidMigrationDtoFactory;
        /// <summary>
        /// Holds the blocking operation of the latest creation. It stays null until the first
        /// CreateRaidAsync and is replaced by each later call.
        /// </summary>
        private IBlockingOperationUseCase _blockingOperationUseCase;
        /// <summary>
        /// Milliseconds between migration polls, as passed to Task.Delay.
        /// </summary>
        private const int _pullInterval = 500;
        /// <summary>
        /// Accepts 1 to 16 characters, each a letter, digit, underscore or space. For example,
        /// "Data Raid_1" matches, while "Raid-1" and the empty string do not.
        /// </summary>
        private Regex _raidNameRegex = new Regex(@"^[a-zA-Z0-9_ ]{1,16}$");

        /// <summary>
        /// Initializes a new instance of the <see cref="RaidOperationUseCase"/> class.
        /// </summary>
        /// <param name="logger">Logger object.</param>
        /// <param name="featureExecutor">Feature executor.</param>
        /// <param name="deviceMapper">Device mapper.</param>
        /// <param name="blockingOperationUseCaseFactory">Exclusive Feature Use Case factory.</param>
        /// <param name="raidMigrationDtoFactory">Factory for the migration dto object.</param>
        public RaidOperationUseCase(
            ILogger logger,
            IFeatureExecutor featureExecutor,
            IDeviceMapper deviceMapper,
            Func<List<uint>, IBlockingOperationUseCase> blockingOperationUseCaseFactory,
            Func<Guid, uint, RaidMigrationType, bool, IRaidMigrationDto> raidMigrationDtoFactory)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(featureExecutor);
            ArgumentNullException.ThrowIfNull(deviceMapper);
            ArgumentNullException.ThrowIfNull(blockingOperationUseCaseFactory);
            ArgumentNullException.ThrowIfNull(raidMigrationDtoFactory);

            _logger = logger;
            _featureExecutor = featureExecutor;
            _deviceMapper = deviceMapper;
            _raidProvider = new Lazy<IRaidProvider>(() => _featureExecutor.GetRaidProvider());
            _blockingOperationUseCaseFactory = blockingOperationUseCaseFactory;
            _raidMigrationDtoFactory = raidMigrationDtoFactory;
        }

        /// <inheritdoc/>
        public event EventHandler<IRaidMigrationDto> ProgressUpdated;

        /// <inheritdoc/>
        public FeatureName? OtherRunningFeatureName => _blockingOperationUseCase?.OtherRunningFeatureName;

        /// <inheritdoc />
        public IEnumerable<RaidType> GetSupportedRaidTypes()
        {
            // Starts as an empty list, so a failure before the provider sets the out value yields
            // an empty sequence rather than null.
            IEnumerable<RaidType> raidTypes = new List<RaidType>();

            IOperationStatus resultStatus = null;

            try
            {
                resultStatus = RaidProvider.GetSupportedRaidTypes(out raidTypes);

                _logger.Info($"Supported Raid Types operation result: {resultStatus}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Exception throws while getting supported raid types, operation result: {resultStatus}");
            }

            return raidTypes;
        }

        /// <inheritdoc />
        public IEnumerable<uint> GetCompatibleDrives(uint firstDriveId)
        {
            IOperationStatus getCompatibleDrivesStatus = null;

            IEnumerable<uint> availableDrives = new List<uint>();

            try
            {
                _logger.InfoWithSeparator($"Retrieving compatible drives for drive id: {firstDriveId}");
                getCompatibleDrivesStatus = RaidProvider.GetCompatibleDrives(firstDriveId, out availableDrives);

                _logger.Info($"Getting compatible drives operation completed wit result: {getCompatibleDrivesStatus}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Exception throws while getting compatible drives, operation result: {getCompatibleDrivesStatus}");
            }

            return availableDrives;
        }

        /// <inheritdoc />
        public IOperationStatus GetEstimatedVolumeSize(List<uint> raidMembers, out UInt64 minSize, out UInt64 maxSize)
        {
            IOperationStatus getEstimatedSizeResult = null;

            // Sizes start at 0, so callers get zeros with a null status if the provider throws
            // before assigning them.
            minSize = 0;
            maxSize = 0;

            try
            {
                _logger.InfoWithSeparator($"Retrieving estimated volume size:");
                getEstimatedSizeResult = RaidProvider.GetEstimatedSize(raidMembers, out minSize, out maxSize);

                _logger.Info($"Get Volume Size operation completed wit result: {getEstimatedSizeResult}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Exception throws while getting volume size, operation result: {getEstimatedSizeResult}");
            }

            return getEstimatedSizeResult;
        }

        /// <inheritdoc />
        public async Task<(IOperationStatus, Guid?)> CreateRaidAsync(IRaidCreationData data)
        {
            // A null list stops here. An empty list passes and is rejected later, inside the
            // blocking operation.
            if (data.SelectedMembers == null)
            {
                _logger.Warn("No members selected for Raid Creation");

                return (null, null);
            }

            // The name must match the pattern and be unused, and a null name also fails. Both
            // rejections return (null, null) without building a blocking operation.
            if (ValidateRaidName(data.RaidName) != RaidRenameStatus.NameValid)
            {
                _logger.Warn("Invalid Raid name:" + data.RaidName);
                return (null, null);
            }

            // Stored before running, so OtherRunningFeatureName reflects this creation from this
            // point on.
            _blockingOperationUseCase = _blockingOperationUseCaseFactory(data.SelectedMembers);
            return await _blockingOperationUseCase.RunBlockingOperationAsync(() => BlockingCreateRaidAsync(data));
        }

        /// <inheritdoc />
        public async Task<IOperationStatus> DeleteRaid(Guid volumeId)
        {
            IOperationStatus operationStatus = null;
            // The provider call runs on the thread pool; an exception leaves operationStatus null.
            await Task.Run(() =>
            {
                try
                {
                    operationStatus = RaidProvider.DeleteRaid(volumeId);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Failed to delete Raid:{volumeId}");
                }
            });

            return operationStatus;
        }

        /// <inheritdoc />
        public IOperationStatus RenameRaid(Guid raidId, string newName)
        {
            IOperationStatus renameRaidOperationStatus = null;
            try
            {
                _logger.InfoWithSeparator($"Renaming Raid:{raidId} to {newName}");

                // Both an invalid name and an exception give null; only a completed provider call
                // yields a status.
                if (ValidateRaidName(newName) != RaidRenameStatus.NameValid)
                {
                    _logger.Warn("Invalid Raid name:" + newName);
                    return null;
                }

                renameRaidOperationStatus = RaidProvider.RenameRaid(raidId, newName);

                _logger.Info($"Raid rename operation result:{renameRaidOperationStatus}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Exception thrown while renaming Raid:{raidId}");
            }

            return renameRaidOperationStatus;
        }

        /// <inheritdoc />
        public string GetDefaultRaidName(string namePrefix)
        {
            // Counts only Raids whose name equals the prefix, ignoring case; names that merely
            // start with it are not counted.
            var existingRaidsCount = _deviceMapper.GetRaidDtos().Count(a => a.Name.Equals(namePrefix, StringComparison.OrdinalIgnoreCase));
            if (existingRaidsCount != 0)
            {
                // Example: prefix "Volume" with Raids "Volume", "volume1" and "Volume2" gives a
                // count of 1. The loop finds "Volume1" and "Volume2" taken and returns "Volume3".
                // With no Raid named exactly "Volume", the prefix itself is returned even if
                // "Volume1" exists.
                var raidNames = _deviceMapper.GetRaidDtos().Select(a => a.Name).ToList();
                while (raidNames.Any(n => n.Equals($"{namePrefix}{existingRaidsCount}", StringComparison.OrdinalIgnoreCase)))
                {
                    existingRaidsCount++;
                }

                return $"{namePrefix}{existingRaidsCount}";
            }

            return namePrefix;
        }

        /// <inheritdoc />
        public RaidRenameStatus ValidateRaidName(string name)
        {
            // The existing-name check runs first, so a taken name reports NameAlreadyExists even
            // if it would also fail the pattern. Case is ignored, so "RAID" clashes with "Raid".
            if (_deviceMapper.GetRaidDtos().Any(r => r.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
            {
                return RaidRenameStatus.NameAlreadyExists;
            }

            // A null name matches no existing Raid, so it gets past the check above and ends here
            // as InvalidName.
            return name != null && _raidNameRegex.IsMatch(name)
                ? RaidRenameStatus.NameValid
                : RaidRenameStatus.InvalidName;
        }

        private async Task StartTracingMigrationAsync(Guid volumeId)
        {
            try
            {
                _logger.Info($"Start tracking migration for volume {volumeId}");

                uint progress = 0;
                bool isRunning = true;
                var migrationType = RaidMigrationType.NoMigration;

                // Each pass waits first, so the first query comes one interval after the start.
                // The loop ends once the provider reports the migration not running, and that last
                // update is still raised with isRunning false.
                while (isRunning)
                {
                    await Task.Delay(_pullInterval);

                    RaidProvider.GetMigrationInfo(volumeId, out isRunning, out migrationType, out progress);
                    // A new migration object from the factory is raised on every poll, whether or
                    // not progress changed.
                    ProgressUpdated?.Invoke(this, _raidMigrationDtoFactory(volumeId, progress, migrationType, isRunning));

                    _logger.Info($"Migration completed: progress {progress}, status {isRunning}");
                }
            }
            catch (Exception ex)
            {
                // An exception stops polling without any final event.
                _logger.Error(ex, $"Exception thrown while tracking migration for volume id:{volumeId}");
            }
        }

        private async Task<(IOperationStatus, Guid?)> BlockingCreateRaidAsync(IRaidCreationData data)
        {
            var operationResult = ((IOperationStatus)null, (Guid?)null);
            try
            {
                _logger.InfoWithSeparator("Raid Creation initiated...");

                // This also catches an empty list, which CreateRaidAsync lets through.
                if (data.SelectedMembers == null || data.SelectedMembers.Count == 0)
                {
                    _logger.Warn("There are no members selected, aborting");

                    return operationResult;
                }

                var result = await Task.Run(() =>
                {
                    Guid volumeId;
                    var operationStatus = RaidProvider.CreateRaid(data.SelectedMembers, data.SelectedRaidType, data.SelectedStripSize, out volumeId);
                    // The toolkit names a new volume itself; it then takes the name chosen in the wizard.
                    if (operationStatus?.IsSuccess == true)
                    {
                        // The rename's status is ignored; the returned status is that of
                        // CreateRaid alone.
                        RaidProvider.RenameRaid(volumeId, data.RaidName);
                    }

                    return (operationStatus, volumeId);
                });

                // The Guid converts to a Guid? that has a value, so Item2 is set whenever the task
                // finished, even after a failed create.
                operationResult = (result.operationStatus, result.volumeId);

                if (operationResult.Item1?.IsSuccess == true && operationResult.Item2.HasValue)
                {
                    // Not awaited: this method returns while polling continues on its own.
                    StartTracingMigrationAsync(operationResult.Item2.Value);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception thrown while creating Raid");
            }

            // Every non-success is logged here, whether from an empty member list, an exception or
            // a failed create.
            if (operationResult.Item1?.IsSuccess != true)
            {
                _logger.Error($"Raid creation failed, operation result: {operationResult.Item1}");
            }

            return operationResult;
        }

        /// <summary>
        /// All provider calls share this one lazily created instance.
        /// </summary>
        private IRaidProvider RaidProvider => _raidProvider.Value;
    }
}

/*
 * Translates RAID requests into RaidManager calls. Each method seeds its out values, hands them to
 * the manager by ref, and passes the StatusBase the manager returns to the injected creator, whose
 * IOperationStatus is the method's result. The out values come back whatever that status says, so
 * callers check the status before using them. Domain enums are mapped to toolkit values on the way
 * in and back on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK;
using ManagedTDK.Interfaces;
using TdkRaidMigrationType = ManagedTDK.Interfaces.RaidMigrationType;

namespace Data.Access
{
    /// <summary>
    /// RAID volume operations over the toolkit's RAID manager. Strip sizes are in KB, as the
    /// values of RaidStripSize.
    /// </summary>
    public class RaidProvider : IRaidProvider
    {
        private readonly RaidManager _raidManager;
        /// <summary>
        /// Turns each toolkit status into the domain's IOperationStatus, and every public method
        /// returns through it.
        /// </summary>
        private readonly Func<StatusBase, IOperationStatus> _operationStatusCreator;

        public RaidProvider(RaidManager raidManager, Func<StatusBase, IOperationStatus> operationStatusCreator)
        {
            ArgumentNullException.ThrowIfNull(raidManager);
            ArgumentNullException.ThrowIfNull(operationStatusCreator);
            _raidManager = raidManager;
            _operationStatusCreator = operationStatusCreator;
        }

        /// <summary>
        /// Only the levels the domain knows (RAID 0 and RAID 1) are listed.
        /// </summary>
        public IOperationStatus GetSupportedRaidTypes(out IEnumerable<RaidType> raidTypes)
        {
            // Starts empty, so if the manager leaves it as it is, no RAID type is reported.
            IEnumerable<RaidFeatures> features = new List<RaidFeatures>();
            var status = _raidManager.GetSupportedFeatures(ref features);
            var types = new List<RaidType>();
            // Toolkit features other than RAID 0 and RAID 1 are dropped. If the manager reports
            // both, the result is [Raid0, Raid1] in that order.
            if (features.Contains(RaidFeatures.Raid0))
            {
                types.Add(RaidType.Raid0);
            }

            if (features.Contains(RaidFeatures.Raid1))
            {
                types.Add(RaidType.Raid1);
            }

            raidTypes = types;
            return _operationStatusCreator(status);
        }

        public IOperationStatus GetCompatibleDrives(uint deviceId, out IEnumerable<uint> compatibleDrives)
        {
            compatibleDrives = new List<uint>();
            return _operationStatusCreator(_raidManager.GetCompatibleDrives(deviceId, ref compatibleDrives));
        }

        public IOperationStatus GetEstimatedSize(List<uint> members, out ulong minSize, out ulong maxSize)
        {
            minSize = 0;
            maxSize = 0;
            return _operationStatusCreator(_raidManager.GetEstimatedVolumeSize(members, ref minSize, ref maxSize));
        }

        public IOperationStatus CreateRaid(List<uint> members, RaidType raidType, RaidStripSize stripSize, out Guid volumeId)
        {
            // Maps the domain type to the numeric level the manager takes; any other type throws
            // before the toolkit is called.
            uint raidLevel = raidType switch
            {
                RaidType.Raid0 => 0,
                RaidType.Raid1 => 1,
                _ => throw new ArgumentException($"RAID type {raidType} cannot be created", nameof(raidType))
            };
            volumeId = Guid.Empty;
            // The strip size is passed as the enum's underlying number, which the class summary
            // gives in KB.
            return _operationStatusCreator(_raidManager.CreateVolume(members, raidLevel, (uint)stripSize, ref volumeId));
        }

        public IOperationStatus DeleteRaid(Guid volumeId) => _operationStatusCreator(_raidManager.DeleteVolume(volumeId));

        public IOperationStatus RenameRaid(Guid volumeId, string newName) => _operationStatusCreator(_raidManager.RenameVolume(volumeId, newName));

        /// <summary>
        /// migrationType is NoMigration when none runs or the toolkit does not know its kind.
        /// </summary>
        public IOperationStatus GetMigrationInfo(Guid volumeId, out bool isRunning, out Domain.Interfaces.RaidMigrationType migrationType, out uint progress)
        {
            isRunning = false;
            progress = 0;
            var tdkMigrationType = TdkRaidMigrationType.Unknown;
            var status = _raidManager.GetMigrationInfo(volumeId, ref isRunning, ref tdkMigrationType, ref progress);
            // The toolkit kind is matched to the domain enum by member name, so the two enums must
            // keep the same names. NoMigration is returned when no migration runs or the name has
            // no domain match.
            migrationType = isRunning && Enum.TryParse(tdkMigrationType.ToString(), out Domain.Interfaces.RaidMigrationType type)
                ? type
                : Domain.Interfaces.RaidMigrationType.NoMigration;
            return _operationStatusCreator(status);
        }
    }
}

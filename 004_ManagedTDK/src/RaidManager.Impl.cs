/*
 * Creates, deletes, renames and queries RAID volumes through three native objects, all created
 * from the first device in the list. Every public method fills a fresh Status from the toolkit. A
 * ref or out result is written only when that status succeeds, so callers keep their old value on
 * failure. The device list is read again only to pick a free default volume name. onFinalize
 * destroys the three native objects in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Creates, deletes, renames and follows RAID volumes. Drives are named by their device
    /// numbers; raid levels are 0, 1, 5 and 10, strip sizes are in KB. A new redundant volume
    /// initializes first, which GetMigrationInfo follows. A rescan shows the changed volumes.
    /// </summary>
    public partial class RaidManager
    {
        /// <summary>
        /// The list is never modified here; defaultName reads it on each CreateVolume.
        /// </summary>
        private List<Device> devices;

        public unsafe RaidManager(List<Device> devices)
        {
            // A null list becomes an empty one, and then device below is null.
            this.devices = devices ?? new List<Device>();
            // The toolkit works on the system the devices were found on.
            var device = this.devices.Count > 0 ? this.devices[0].getDevice() : null;
            this.createVolume = tdk.features.raid.Raid_CreateVolume.Create(device);
            this.deleteVolume = tdk.features.raid.Raid_DeleteVolume.Create(device);
            this.manageVolume = tdk.features.raid.Raid_ManageVolume.Create(device);
        }

        ~RaidManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// The check runs only on the create-volume object.
        /// </summary>
        public unsafe StatusBase CanRun()
        {
            var status = new Status();
            createVolume->CanRun(status.getStatus());
            return status;
        }

        /// <summary>The new volume gets the next free default name; RenameVolume changes it.</summary>
        public unsafe StatusBase CreateVolume(IEnumerable<uint> membersIds, uint raidLevel, uint stripSize, ref Guid instanceId)
        {
            var status = new Status();
            // defaultName() is computed before the native call, from the devices as they stood at
            // construction.
            var id = createVolume->CreateVolume(status.getStatus(), membersIds.ToArray(), raidLevel, stripSize, defaultName());
            if (status.IsSuccess)
            {
                instanceId = id;
            }
            return status;
        }

        public unsafe StatusBase DeleteVolume(Guid instanceId)
        {
            var status = new Status();
            deleteVolume->DeleteVolume(status.getStatus(), instanceId);
            return status;
        }

        public unsafe StatusBase RenameVolume(Guid instanceId, string name)
        {
            var status = new Status();
            manageVolume->Rename(status.getStatus(), instanceId, name);
            return status;
        }

        public unsafe StatusBase GetCompatibleDrives(uint deviceId, ref IEnumerable<uint> compatibleDevices)
        {
            var status = new Status();
            var drives = createVolume->GetCompatibleDrives(status.getStatus(), deviceId);
            if (status.IsSuccess)
            {
                compatibleDevices = drives;
            }
            return status;
        }

        public unsafe StatusBase GetMigrationInfo(Guid instanceId, ref bool state, ref RaidMigrationType migrationType, ref uint progress)
        {
            var status = new Status();
            bool running;
            int type;
            uint percent;
            // The native call writes through pointers to locals, and those values are copied out
            // only on success.
            manageVolume->GetMigration(status.getStatus(), instanceId, &running, &type, &percent);
            if (status.IsSuccess)
            {
                state = running;
                // Undefined native values become Unknown. For example, if 7 is not a
                // RaidMigrationType member, migrationType is set to Unknown.
                migrationType = Enum.IsDefined(typeof(RaidMigrationType), type) ? (RaidMigrationType)type : RaidMigrationType.Unknown;
                progress = percent;
            }
            return status;
        }

        public unsafe StatusBase GetEstimatedVolumeSize(IEnumerable<uint> deviceIds, ref ulong minSize, ref ulong maxSize)
        {
            var status = new Status();
            ulong min, max;
            // minSize and maxSize are left untouched unless both estimates succeed.
            createVolume->EstimateSize(status.getStatus(), deviceIds.ToArray(), &min, &max);
            if (status.IsSuccess)
            {
                minSize = min;
                maxSize = max;
            }
            return status;
        }

        public unsafe StatusBase GetSupportedFeatures(ref IEnumerable<RaidFeatures> features)
        {
            var status = new Status();
            var supported = createVolume->GetSupportedFeatures(status.getStatus());
            if (status.IsSuccess)
            {
                // Each native value is cast without a check. ToList materializes the result so it
                // does not depend on the native sequence later.
                features = supported.Select(f => (RaidFeatures)f).ToList();
            }
            return status;
        }

        /// <summary>"Volume1", "Volume2", ...: the first not taken by a volume among the devices.</summary>
        private string defaultName()
        {
            // Names of the RAID-array devices are compared ignoring case. For example, taken
            // {"Volume1", "volume2"} gives "Volume3", and an empty set gives "Volume1".
            var taken = new HashSet<string>(devices.Where(d => d.IntelRAIDArray).Select(d => d.ModelNumber), StringComparer.OrdinalIgnoreCase);
            int number = 1;
            while (taken.Contains("Volume" + number))
            {
                number++;
            }
            return "Volume" + number;
        }

        private unsafe void onFinalize()
        {
            // Each pointer is set to null after it is destroyed, so a second call does nothing.
            if (createVolume != null)
            {
                tdk.features.raid.Raid_CreateVolume.Destroy(createVolume);
                createVolume = null;
            }
            if (deleteVolume != null)
            {
                tdk.features.raid.Raid_DeleteVolume.Destroy(deleteVolume);
                deleteVolume = null;
            }
            if (manageVolume != null)
            {
                tdk.features.raid.Raid_ManageVolume.Destroy(manageVolume);
                manageVolume = null;
            }
        }
    }
}

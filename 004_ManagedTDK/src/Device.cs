using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// One drive, one partition of a drive or one RAID volume, as DeviceManager lists them. A
    /// partition has SubDeviceSub set, shares its drive's DeviceNumber, native device and
    /// semaphore, and carries the Partition* values; its drive has HasChildPartitions set and
    /// SubDeviceCount partitions after it. A RAID volume has IntelRAIDArray set, its member drives
    /// in Members and the Raid* values below; its members have RAIDMember set.
    /// </summary>
    public class Device : IDevice, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.core.Device* device;
        private tdk.core.DeviceInfo info;
        private readonly tdk.core.PartitionInfo partition;
        private readonly Device parent;
        private readonly SemaphoreSlim semaphore;
        private string marketingString;
        private bool subDeviceSub;
        private int subDeviceCount;
        private bool forceRAIDMember;
        private List<IDevice> members = new List<IDevice>();

        /// <summary>
        /// Takes over a native device handle from the scan. The semaphore is shared by every
        /// Device object of the same drive, so features on it run one at a time.
        /// </summary>
        internal unsafe Device(tdk.core.Device* nativeDevice, SemaphoreSlim semaphore)
        {
            this.device = nativeDevice;
            this.semaphore = semaphore;
            this.info = nativeDevice->GetInfo();
            this.marketingString = this.info.MarketingName;
        }

        /// <summary>A partition of the given drive.</summary>
        internal Device(Device parent, tdk.core.PartitionInfo partition)
        {
            this.parent = parent;
            this.partition = partition;
            this.info = parent.info;
            this.semaphore = parent.semaphore;
            this.marketingString = parent.marketingString;
            this.subDeviceSub = true;
        }

        ~Device()
        {
            Dispose(false);
        }

        /// <summary>The native device the toolkit features work on; a partition gives its drive's.</summary>
        public unsafe tdk.core.Device* getDevice()
        {
            return parent != null ? parent.getDevice() : device;
        }

        /// <summary>Held by a feature while it runs on this drive.</summary>
        public SemaphoreSlim getSemaphore()
        {
            return semaphore;
        }

        /// <summary>Reads the drive's values from the toolkit again, e.g. after a firmware update.</summary>
        public unsafe void refresh()
        {
            if (parent != null)
            {
                parent.refresh();
                info = parent.info;
                return;
            }
            var fresh = device->GetInfo();
            if (fresh != null)
            {
                info = fresh;
            }
        }

        internal tdk.core.DeviceInfo Info => info;

        internal IEnumerable<tdk.core.PartitionInfo> NativePartitions => info.Partitions;

        #region IDevice

        public uint DeviceNumber => info.DeviceNumber;

        public bool AHCIMode => string.Equals(info.Bus, "SATA", StringComparison.OrdinalIgnoreCase);

        public bool CanID => !info.IsRaidVolume;

        public bool CSMI => RAIDMember;

        public string DriverDescription => info.DriverDescription;

        public string DriverManufacturer => info.DriverManufacturer;

        public string DriverVersion => info.DriverVersion;

        public string DriverProvider => info.DriverProvider;

        public string ErrorString => isConnected() ? "" : "Device not connected";

        public string Firmware => info.Firmware;

        public string FormFactor => info.FormFactor;

        public bool HasChildPartitions => partition == null && info.Partitions.Count > 0;

        /// <summary>Made by the vendor whose PCI vendor id is 8086h.</summary>
        public bool Intel => info.VendorId == 0x8086;

        public bool IntelRAIDArray => info.IsRaidVolume;

        public string TDKMarketingString => info.MarketingName;

        public string MarketingString
        {
            get { return marketingString; }
            set { marketingString = value; }
        }

        public string ModelNumber => info.Model;

        public string OEM => info.Oem;

        public long PartitionFreeSpace => partition?.FreeSpace ?? 0;

        public string PartitionLabel => partition?.Label ?? "";

        /// <summary>The drive letter without its colon, e.g. "D", as the views and FastLane's paths take it.</summary>
        public string PartitionLetter => partition?.Letter?.TrimEnd(':') ?? "";

        public string PartitionFileSystem => partition?.FileSystem ?? "";

        public long PartitionSize => partition?.Size ?? 0;

        public double PartitionSizeGB => PartitionSize / (1024.0 * 1024.0 * 1024.0);

        public PartitionStyles PartitionStyle =>
            Enum.TryParse(info.PartitionStyle, true, out PartitionStyles style) ? style : PartitionStyles.UnknownStyle;

        public PartitionTypes PartitionType =>
            partition != null && Enum.TryParse(partition.Type, true, out PartitionTypes type) ? type : PartitionTypes.UnknownType;

        public long PhysicalDriveSize => info.Capacity;

        public string Product => info.MarketingName;

        public string ProductProtocol => info.Bus;

        public bool RAID => info.IsRaidVolume || RAIDMember;

        public int MemberCount => members.Count;

        public int SectorSize => info.SectorSize;

        public bool SecurityFrozen => info.SecurityFrozen;

        public string SerialNumber => info.Serial;

        public string SKU => info.Sku;

        public bool SMARTEnabled => info.SmartEnabled;

        public bool MultiComponent => info.IsRaidVolume;

        public bool SubDeviceSub
        {
            get { return subDeviceSub; }
            set { subDeviceSub = value; }
        }

        public int SubDeviceCount
        {
            get { return subDeviceCount; }
            set { subDeviceCount = value; }
        }

        public bool StorageSpaceMember => info.StorageSpaceMember;

        public bool StorageSpaceVirtualDisk => false;

        public bool TrimSupported => info.TrimSupported;

        public bool RAIDMember => forceRAIDMember || (!info.IsRaidVolume && info.RaidVolumeId != Guid.Empty);

        public List<IDevice> Members
        {
            get { return members; }
            set { members = value; }
        }

        public bool SMI => false;

        public unsafe bool isConnected()
        {
            var native = getDevice();
            return native != null && native->IsConnected();
        }

        public bool IsHdd => info.IsHdd;

        public bool IsNVMe => string.Equals(info.Bus, "NVMe", StringComparison.OrdinalIgnoreCase);

        public List<string> HardwareIds => info.HardwareIds;

        public List<string> CompatibleIds => info.CompatibleIds;

        public uint PciLinkGenSpeed => info.PciLinkGen;

        public uint PciLinkWidth => info.PciLinkWidth;

        public bool IsOsDrive => info.IsOsDrive;

        public bool IsDynamicDrive => info.DynamicDisk;

        public bool IsLanberoDriver => info.VendorDriver;

        public void setForceRAIDMember(bool force)
        {
            forceRAIDMember = force;
        }

        #endregion

        #region RAID volume

        /// <summary>Id of the RAID volume this device is, or is a member of; Guid.Empty otherwise.</summary>
        public Guid RaidVolumeId => info.RaidVolumeId;

        /// <summary>RAID level of a volume: 0, 1, 5 or 10.</summary>
        public uint RaidLevel => info.RaidLevel;

        /// <summary>Strip size of a volume in KB.</summary>
        public uint RaidStripSize => info.RaidStripSizeKb;

        /// <summary>Whether the volume is initializing or migrating.</summary>
        public bool RaidMigrating => info.RaidMigrating;

        /// <summary>Device numbers of the volume's member drives.</summary>
        public List<uint> RaidMemberNumbers => info.RaidMembers;

        #endregion

        #region IDisposable Support
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (device != null)
                {
                    tdk.core.Device.Destroy(device);
                    device = null;
                }
                isDisposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

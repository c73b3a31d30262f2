/*
 * Describes one storage device for the rest of the program: identity strings, driver details, the
 * partition it carries, RAID and storage-space membership, PCI link data and capability flags.
 * Almost everything is read-only. MarketingString, SubDeviceSub, SubDeviceCount and Members are
 * writable, and setForceRAIDMember changes state, so these are the only ways a caller can alter a
 * device through the interface.
 */
using System.Collections.Generic;
namespace ManagedTDK.Interfaces
{

    /// <summary>
    /// Partition scheme of the device; UnknownStyle is the first member and so the default value.
    /// </summary>
    public enum PartitionStyles
    {
        UnknownStyle, // Unknown partition style (e.g. unformated drive)
        MBR,
        GPT
    }
    /// <summary>
    /// Members are grouped by prefix, Mbr for MBR partitions and Gpt for GPT ones; UnknownType
    /// comes first and so is the default.
    /// </summary>
    public enum PartitionTypes
    {
        UnknownType,
        // MBR Types
        MbrEntryUnused, // Entry unused
        MbrExtended, // Extended partition entry
        MbrFat12,
        MbrFat16,
        MbrFat32,
        MbrIfs,  // IFS
        MbrLdm, // Logical Disk Manager (LDM) partition
        MbrNtft, // NTFT partition entry
        MbrValidNtft, // Valid NTFT partition entry
                      // GPT Types
        GptBasicData,
        GptEntryUnused, // Entry unused
        GptSystemEfi,
        GptMsftReserved,
        GptLdmMetadata,
        GptLdm, // Logical Disk Manager (LDM) partition
        GptMsftRecovery, // Microsoft recovery partition entry
        GptLanberoUserOverprovisioning
    }
    public interface IDevice
    {

         uint DeviceNumber { get; }
         bool AHCIMode { get; }

         bool CanID { get; }

        bool CSMI { get; }

        string DriverDescription { get; }

        string DriverManufacturer { get; }

        string DriverVersion { get;  }
        
        string DriverProvider { get; }

        string ErrorString { get; }
        
        string Firmware { get; }

        string FormFactor { get; }

        bool HasChildPartitions { get; }
 
        bool Intel { get;  }

        bool IntelRAIDArray { get; }

        string TDKMarketingString { get;  }

        string MarketingString { get;  set; }

        string ModelNumber { get; }

        string OEM { get; }
        long PartitionFreeSpace { get;  }

        string PartitionLabel { get; }

        string PartitionLetter { get; }
        string PartitionFileSystem { get; }

        long PartitionSize { get; }
        double PartitionSizeGB { get;  }

        PartitionStyles PartitionStyle { get;  }

        PartitionTypes PartitionType { get; }

        long PhysicalDriveSize { get;  }

        string Product { get;  }
        string ProductProtocol { get; }

        bool RAID { get; }

        int MemberCount { get; }

        int SectorSize { get; }

        bool SecurityFrozen { get; }
        string SerialNumber { get; }

        string SKU { get; }

        bool SMARTEnabled { get;  }

        bool MultiComponent { get;  }

        bool SubDeviceSub { get; set; }

        int SubDeviceCount { get; set;  }

        bool StorageSpaceMember { get;  }

        bool StorageSpaceVirtualDisk { get;  }

        bool TrimSupported { get; }

        bool RAIDMember { get;  }

        /// <summary>
        /// Members lets a device hold other IDevice instances. MemberCount is a separate getter,
        /// and the interface does not tie the two together.
        /// </summary>
        List<IDevice> Members { get; set; }

        bool SMI { get; }

        /// <summary>
        /// This is a method rather than a property, unlike the rest of the device state.
        /// </summary>
        bool isConnected();

        bool IsHdd { get; }
        bool IsNVMe { get;  }
        List<string> HardwareIds { get; }
        List<string> CompatibleIds { get; }
        uint PciLinkGenSpeed { get;  }
        uint PciLinkWidth { get; }
        bool IsOsDrive { get; }
        bool IsDynamicDrive { get; }
        bool IsLanberoDriver { get; }

        void setForceRAIDMember(bool force);

    }
}

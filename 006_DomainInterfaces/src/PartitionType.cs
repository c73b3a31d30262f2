using System;

namespace Domain.Interfaces
{
    /// <summary>
    /// Partition Type
    /// </summary>
    public enum PartitionType
    {
        /// <summary>
        /// Unknown Partition Type
        /// </summary>
        [Localization("EmptyString")]
        UnknownType, // Default Value

        /// <summary>
        /// Unused MBR Entry
        /// </summary>
        [Localization("EmptyString")]
        MbrEntryUnused,

        /// <summary>
        /// MBR Extended Partition
        /// </summary>
        [Localization("MbrExtended")]
        MbrExtended,

        /// <summary>
        /// MBR Fat12 Partition
        /// </summary>
        [Localization("MbrFat12")]
        MbrFat12,

        /// <summary>
        /// MBR Fat16 Partition
        /// </summary>
        [Localization("MbrFat16")]
        MbrFat16,

        /// <summary>
        /// MBR Fat32 Partition
        /// </summary>
        [Localization("MbrFat32")]
        MbrFat32,

        /// <summary>
        /// MBR IFS Partition
        /// </summary>
        [Localization("MbrIfs")]
        MbrIfs,

        /// <summary>
        /// MBR LDM Partition
        /// </summary>
        [Localization("MbrLdm")]
        MbrLdm,

        /// <summary>
        /// MBR NTFT Partition
        /// </summary>
        [Localization("MbrNtft")]
        MbrNtft,

        /// <summary>
        /// MBR Valid NTFT Partition
        /// </summary>
        [Localization("MbrValidNtft")]
        MbrValidNtft,

        /// <summary>
        /// GPT Basic Data Partition
        /// </summary>
        [Localization("GptBasicData")]
        GptBasicData,

        /// <summary>
        /// GPT Unused Entry Partition
        /// </summary>
        [Localization("EmptyString")]
        GptEntryUnused,

        /// <summary>
        /// GPT System EFI Partition
        /// </summary>
        [Localization("GptSystemEfi")]
        GptSystemEfi,

        /// <summary>
        /// GPT MSFT Reserved Partition
        /// </summary>
        [Localization("GptMsftReserved")]
        GptMsftReserved,

        /// <summary>
        /// GPT LDM Metadata Partition
        /// </summary>
        [Localization("GptLdmMetadata")]
        GptLdmMetadata,

        /// <summary>
        /// GPT LDM Partition
        /// </summary>
        [Localization("GptLdm")]
        GptLdm,

        /// <summary>
        /// GPT MSFT Recovery Partition
        /// </summary>
        [Localization("GptMsftRecovery")]
        GptMsftRecovery,

        /// <summary>
        /// GPT Lanbero User Overprovisioning Partition
        /// </summary>
        [Localization("GptLanberoUserOverprovisioning")]
        GptLanberoUserOverprovisioning,
    }
}

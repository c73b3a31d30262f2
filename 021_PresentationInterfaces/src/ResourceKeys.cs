/*
 * Flat table of string constants with no logic: a constant's name is what calling code uses, and
 * its value is the resource entry looked up. Changing a value changes the text shown wherever that
 * constant is used.
 */
namespace Presentation.Interfaces
{
    /// <summary>
    /// Names of the localized strings that code asks IResourceFetcher for. Each value is the name of
    /// an entry in the language resources; several keys share one entry.
    /// </summary>
    public static class ResourceKeys
    {
        /// <summary>
        /// Being const, these values are embedded in the assemblies that use them when those
        /// compile, so a changed value needs those assemblies rebuilt.
        /// </summary>
        public const string Bad = "HealthBad";
        public const string BadInfo = "HealthBadInfo";
        public const string Bytes = "Bytes";
        /// <summary>
        /// Calculating looks up the LoadingData entry, not an entry named Calculating.
        /// </summary>
        public const string Calculating = "LoadingData";
        public const string Cancel = "Cancel";
        /// <summary>
        /// Celcius and TemperatureUnitCelsius both give TempC, and Fahrenheit and
        /// TemperatureUnitFahrenheit both give TempF, so editing one entry changes both keys.
        /// </summary>
        public const string Celcius = "TempC";
        public const string Close = "Close";
        /// <summary>
        /// CommsNA, DashText and NA all resolve to the NA entry.
        /// </summary>
        public const string CommsNA = "NA";
        public const string CustomizeFastLaneAreYouSureRemove = "CustomizeFastLaneRemoveDescription";
        public const string CustomizeFastLaneRemove = "CustomizeFastLaneRemove";
        public const string DashText = "NA";
        public const string DefaultRaidName = "NewRaid";
        /// <summary>
        /// OFF shares the Disabled entry; HmbEnabled reads Enabled.
        /// </summary>
        public const string DisabledTextLabel = "Disabled";
        /// <summary>
        /// DiskNVME and DiskOrController share the Controller entry.
        /// </summary>
        public const string DiskNVME = "Controller";
        public const string DiskOrController = "Controller";
        public const string DriveTypeUpperCaseText = "DriveType";
        public const string Fahrenheit = "TempF";
        public const string Failed = "Failed";
        public const string Gigabytes = "GigaByte";
        /// <summary>
        /// Bad and Medium point at HealthBad and HealthMedium, but Great's label entry is plain
        /// Great; all three Info keys use Health-prefixed entries.
        /// </summary>
        public const string Great = "Great";
        public const string GreatInfo = "HealthGreatInfo";
        public const string HDD = "HDD";
        public const string HmbEnabled = "Enabled";
        public const string Information = "Info";
        public const string InProcess = "InProgress";
        public const string IUnderstandConsequences = "ToolkitUpdateCheckBoxText";
        public const string Kilobytes = "KiloByte";
        public const string Medium = "HealthMedium";
        public const string MediumInfo = "HealthMediumInfo";
        public const string Megabytes = "MegaByte";
        /// <summary>
        /// MESSAGE_ADD_HINT and MESSAGE_REMOVE_HINT give ItemsAdded and ItemsRemoved; the
        /// MESSAGE_NO_ keys give CustomizeFastLane entries.
        /// </summary>
        public const string MESSAGE_ADD_HINT = "ItemsAdded";
        public const string MESSAGE_NO_CFL_DISABLED = "CustomizeFastLaneDisableFail";
        public const string MESSAGE_NO_CFL_RUNNING = "CustomizeFastLaneEnableFail";
        public const string MESSAGE_NO_FIX_RUNNING = "CustomizeFastLaneFailedOnStart";
        public const string MESSAGE_REMOVE_HINT = "ItemsRemoved";
        public const string NA = "NA";
        /// <summary>
        /// Namespace and NamespaceNVME share one entry.
        /// </summary>
        public const string Namespace = "Namespace";
        public const string NamespaceNVME = "Namespace";
        /// <summary>
        /// NoHmbLabel, NotAvailable, NotAvailableText and RaidTyes_AdditionalInformationUnavailable
        /// all resolve to NotAvailable.
        /// </summary>
        public const string NoHmbLabel = "NotAvailable";
        public const string NotAvailable = "NotAvailable";
        public const string NotAvailableText = "NotAvailable";
        public const string NowText = "Now";
        public const string NvmeInterfaceLabel = "NVMe";
        public const string OFF = "Disabled";
        public const string OpenInternetLink = "ToolkitUpdatePopupBtnTxt";
        /// <summary>
        /// Passed looks up Success.
        /// </summary>
        public const string Passed = "Success";
        public const string PcieInterfaceLabel = "PCIeGen";
        public const string RaidTyes_AdditionalInformationUnavailable = "NotAvailable";
        public const string RaidTypes_StorageSpacesDescription = "RaidTypes_StorageSpacesDescription";
        public const string RaidTypes_StorageSpacesDirectDescription = "RaidTypes_StorageSpacesDirectDescription";
        public const string SataInterfaceLabel = "SATA";
        public const string SelectFolderTitle = "Folder";
        public const string StopHelpText = "Stop";
        public const string TemperatureUnitCelsius = "TempC";
        public const string TemperatureUnitFahrenheit = "TempF";
        public const string Throttled = "FeatureThrotled";
        /// <summary>
        /// These hold entry names, not links; the lookup decides the text returned.
        /// </summary>
        public const string ToolkitUpdateDownloadURL = "ToolkitDownloadUrl";
        public const string ToolkitUpdateInternetLink = "StorageToolboxPageUrl";
        public const string UnallocatedSpaceLabel = "Unallocated";
        public const string Unknown = "Unknown";
        /// <summary>
        /// UNLIMIT gives the Max entry.
        /// </summary>
        public const string UNLIMIT = "Max";
        public const string UpdateToolkit = "Update";
        public const string URL_FEEDBACK = "FeedbackMailto";
        public const string Warning = "Warning";
    }
}

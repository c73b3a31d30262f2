/*
 * Identifies each feature that the event notifier reports as started or finished and that
 * exclusivity checks compare; every member carries a localization key for its title.
 */
namespace Domain.Interfaces
{
    public enum FeatureName
    {
        [Localization("DiagnosticScanTitle")] DiagnosticScan,
        [Localization("FirmwareUpdateTitle")] FirmwareUpdate,
        [Localization("FastLaneTitle")] FastLane,
        [Localization("CustomizeFastLaneTitle")] CustomizeFastLane,
        [Localization("ClearWriteCacheTitle")] ClearWriteCache,
        [Localization("TrimTitle")] Trim,
        [Localization("SecureEraseTitle")] SecureErase,
        [Localization("SmartTitle")] SMART,
        [Localization("DriverUpdate")] DriverUpdate,
        [Localization("UopTitle")] UserOverProvisioning,
        [Localization("Raid")] RAID
    }
}

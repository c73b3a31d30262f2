/*
 * Partition categories with implicit values from WindowsRecovery 0 to Other 4.
 */
namespace SetupCore.DriverInjection;

public enum PartitionType
{
    WindowsRecovery,
    BasicData,
    EfiSystem,
    MicrosoftReserved,
    Other
}

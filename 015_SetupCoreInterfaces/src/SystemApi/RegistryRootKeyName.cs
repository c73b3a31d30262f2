/*
 * Registry root hives, numbered from zero in declaration order with CurrentUser first.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public enum RegistryRootKeyName
    {
        CurrentUser,
        LocalMachine,
        ClassesRoot,
        Users,
        PerformanceData,
        CurrentConfig
    }
}

/*
 * Value kinds with explicit numbers, String 1 and DWord 4, matching RegistryValueKind.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public enum RegistryApiValueKind
    {
        String = 1,
        DWord = 4,
    }
}

/*
 * Reads and writes registry values under a root key. GetValue's default is null if omitted, and
 * SetValue's kind defaults to String.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public interface IRegistryApi
    {
        object GetValue(RegistryRootKeyName rootName, string subkeyName, string valueName, object defaultValue = null);

        void SetValue(RegistryRootKeyName rootName, string subkeyName, string valueName, object value, RegistryApiValueKind valueKind = RegistryApiValueKind.String);
    }
}

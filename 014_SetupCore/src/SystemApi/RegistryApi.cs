/*
 * Thin wrapper over the Microsoft.Win32 registry that reads or writes one named value under a
 * subkey of a root hive chosen by enum. GetRootKey maps the enum to the predefined root key. Each
 * call opens its subkey and disposes it when the call ends.
 */
using System;
using Microsoft.Win32;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class RegistryApi : IRegistryApi
    {
        public object GetValue(
            RegistryRootKeyName rootName,
            string subkeyName,
            string valueName,
            object defaultValue = null)
        {
            // The subkey is opened read-only. A missing subkey gives a null key, and the caller's
            // default is returned instead of an exception.
            using var key = GetRootKey(rootName).OpenSubKey(subkeyName, false);
            if (key.IsNull())
            {
                return defaultValue;
            }
            // The registry also returns the default when the subkey exists but the value name does
            // not.
            return key.GetValue(valueName, defaultValue);
        }

        public void SetValue(
            RegistryRootKeyName rootName,
            string subkeyName,
            string valueName,
            object value,
            RegistryApiValueKind valueKind = RegistryApiValueKind.String)
        {
            // CreateSubKey opens the subkey writable, creating it and any missing parents when
            // absent.
            using var key = GetRootKey(rootName).CreateSubKey(subkeyName, true);
            // The cast keeps only the numeric value, so each RegistryApiValueKind member must
            // share its RegistryValueKind counterpart's number.
            key.SetValue(valueName, value, (RegistryValueKind) valueKind);
        }

        private RegistryKey GetRootKey(RegistryRootKeyName rootName)
        {
            switch (rootName)
            {
                case RegistryRootKeyName.CurrentUser:
                    return Registry.CurrentUser;
                case RegistryRootKeyName.LocalMachine:
                    return Registry.LocalMachine;
                case RegistryRootKeyName.ClassesRoot:
                    return Registry.ClassesRoot;
                case RegistryRootKeyName.Users:
                    return Registry.Users;
                case RegistryRootKeyName.PerformanceData:
                    return Registry.PerformanceData;
                case RegistryRootKeyName.CurrentConfig:
                    return Registry.CurrentConfig;
                default:
                    // Any enum value other than the six hives handled above is rejected here.
                    throw new SystemApiException(
                        InternalErrorCode.SystemApi_UnexpectedEnumValue,
                        $"{nameof(RegistryApi)}: unexpected root key name {rootName}");
            }
        }
    }
}

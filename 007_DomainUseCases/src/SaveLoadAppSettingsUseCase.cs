/*
 * Saves, loads, checks and removes application settings in an injected store, using
 * AppSettingsKeys enum values as keys. Every public method wraps a local function in
 * AppSettingsActionWrapper. The wrapper turns the enum key into its member name, runs the action
 * with that string, and returns a fixed failure value if the name lookup fails or anything throws.
 * The indexed overloads store under the member name plus "_" and the index. Enum-typed values are
 * stored as their member names and parsed back on load, while other structs are passed to the
 * store boxed.
 */
using System;
using Domain.Interfaces;
using Domain.PresentationInterfaces;

namespace Domain.UseCases
{
    public class SaveLoadAppSettingsUseCase : ISaveLoadAppSettingsUseCase
    {
        public SaveLoadAppSettingsUseCase(IAppSettingsStore appSettingsStore, ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(appSettingsStore);
            ArgumentNullException.ThrowIfNull(logger);
            _appSettingsStore = appSettingsStore;
            _logger = logger;
        }

        /// <summary>
        /// Returns true only when the store call completes. A key with no enum name or any
        /// exception from the store yields false.
        /// </summary>
        public bool SaveSetting<T>(AppSettingsKeys key, T value)
            where T : struct
        {
            bool Action(string stringKey)
            {
                object? objValue = ConvertToObject(value);
                _logger.Info($"Save setting performed: Key [{key}] Value [{value}]");
                _appSettingsStore.SaveSettings(stringKey, objValue);
                return true;
            }

            return AppSettingsActionWrapper(Action, false, key);
        }

        /// <summary>
        /// With index 2, the value is stored under the key's member name followed by "_2". Loading,
        /// existence checks and removal must use the same index to reach that entry.
        /// </summary>
        public bool SaveSetting<T>(AppSettingsKeys key, T value, uint index)
            where T : struct
        {
            bool Action(string stringKey)
            {
                object? objValue = ConvertToObject(value);
                _logger.Info($"Save setting performed: Key [{key}] Value [{value}] Index [{index}]");
                _appSettingsStore.SaveSettings($"{stringKey}_{index}", objValue);
                return true;
            }

            return AppSettingsActionWrapper(Action, false, key);
        }

        /// <summary>
        /// Returns null both when the setting is absent and when conversion or the store fails.
        /// Callers that need to tell these apart can use SettingExists first.
        /// </summary>
        public T? LoadSetting<T>(AppSettingsKeys key)
            where T : struct
        {
            T? Action(string stringKey)
            {
                object? value = _appSettingsStore.LoadSettings(stringKey);
                _logger.Info($"Load setting performed: Key [{key}] Value [{value}]");
                return GetConvertedValue<T>(value);
            }

            return AppSettingsActionWrapper(Action, null, key);
        }

        public T? LoadSetting<T>(AppSettingsKeys key, uint index)
            where T : struct
        {
            T? Action(string stringKey)
            {
                object? value = _appSettingsStore.LoadSettings($"{stringKey}_{index}");
                _logger.Info($"Load setting performed: Key [{key}] Value [{value}] Index [{index}]");
                return GetConvertedValue<T>(value);
            }

            return AppSettingsActionWrapper(Action, null, key);
        }

        /// <summary>
        /// Unlike the load methods, null here means the lookup failed, while false means the store
        /// reported the key as absent.
        /// </summary>
        public bool? SettingExists(AppSettingsKeys key)
        {
            bool? Settings(string stringKey)
            {
                return _appSettingsStore.SettingExists(stringKey);
            }

            return AppSettingsActionWrapper(Settings, null, key);
        }

        public bool? SettingExists(AppSettingsKeys key, uint index)
        {
            bool? Settings(string stringKey)
            {
                return _appSettingsStore.SettingExists($"{stringKey}_{index}");
            }

            return AppSettingsActionWrapper(Settings, null, key);
        }

        public bool RemoveSetting(AppSettingsKeys key)
        {
            bool RemoveSetting(string stringKey)
            {
                _appSettingsStore.RemoveSetting(stringKey);
                return true;
            }

            return AppSettingsActionWrapper(RemoveSetting, false, key);
        }

        public bool RemoveSetting(AppSettingsKeys key, uint index)
        {
            bool RemoveSetting(string stringKey)
            {
                _appSettingsStore.RemoveSetting($"{stringKey}_{index}");
                return true;
            }

            return AppSettingsActionWrapper(RemoveSetting, false, key);
        }

        /// <summary>
        /// The failure value is supplied by each caller: false for save and remove, null for load
        /// and exists. Exceptions thrown inside the action, including cast failures in
        /// GetConvertedValue, are caught here and reported as that value.
        /// </summary>
        private T AppSettingsActionWrapper<T>(Func<string, T> appSettingsAction, T failureReturnValue, AppSettingsKeys key)
        {
            try
            {
                _logger.InfoWithSeparator($"Performing AppSettingsAction {nameof(appSettingsAction)} with key: {key}");
                bool success = ConvertEnumToString(key, out string stringKey);
                if (success)
                {
                    T actionResult = appSettingsAction(stringKey);
                    _logger.Info($"Completed AppSettingsAction for key: {key} with result: {actionResult}");
                    return actionResult;
                }

                _logger.Warn($"Failed to convert {key} to string");
                return failureReturnValue;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Exception occurred while invoking app settings action: {appSettingsAction}  for key: {key}");
                return failureReturnValue;
            }
        }

        private T? GetConvertedValue<T>(object? value)
            where T : struct
        {
            if (value == null) { return null; }

            if (typeof(T).IsEnum)
            {
                // Enums are stored as names, so the stored object must be a string here. Any other
                // stored type throws InvalidCastException, and an unknown name makes Enum.Parse
                // throw. Either way the wrapper returns null.
                return (T)Enum.Parse(typeof(T), (string)value);
            }

            // Unboxing needs the exact stored type. For example, a boxed int read back as long
            // throws and results in null.
            return (T)value;
        }

        private object? ConvertToObject<T>(T value) where T : struct
        {
            object? objValue = value;

            if (typeof(T).IsEnum)
            {
                // Enum.GetName returns null for a value with no named member, such as an integer
                // cast to the enum. In that case null is what gets saved.
                objValue = Enum.GetName(typeof(T), value);
            }

            return objValue;
        }

        private bool ConvertEnumToString(AppSettingsKeys key, out string keyString)
        {
            string? keyStringLocal = Enum.GetName(typeof(AppSettingsKeys), key);

            // A key value with no named member in AppSettingsKeys cannot form a store key. The
            // wrapper then logs a warning and returns its failure value without touching the
            // store.
            if (string.IsNullOrEmpty(keyStringLocal))
            {
                keyString = string.Empty;
                return false;
            }

            keyString = keyStringLocal;

            return true;
        }

        private IAppSettingsStore _appSettingsStore;
        private ILogger _logger;
    }
}

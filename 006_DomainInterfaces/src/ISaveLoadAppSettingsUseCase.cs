/*
 * Typed settings store keyed by AppSettingsKeys, with overloads taking a uint index so one key can
 * hold a value per index; values are limited to structs.
 */
namespace Domain.Interfaces
{
    public interface ISaveLoadAppSettingsUseCase
    {
        /// <summary>
        /// Returns a nullable T, so a setting that is not found can come back empty.
        /// </summary>
        T? LoadSetting<T>(AppSettingsKeys key) where T : struct;
        T? LoadSetting<T>(AppSettingsKeys key, uint index) where T : struct;
        bool RemoveSetting(AppSettingsKeys key);
        bool RemoveSetting(AppSettingsKeys key, uint index);
        bool SaveSetting<T>(AppSettingsKeys key, T value) where T : struct;
        bool SaveSetting<T>(AppSettingsKeys key, T value, uint index) where T : struct;
        bool? SettingExists(AppSettingsKeys key);
        bool? SettingExists(AppSettingsKeys key, uint index);
    }
}

namespace Domain.PresentationInterfaces
{
    /// <summary>
    /// Key-value store for the application's settings. Keys are plain strings; values are stored
    /// as given and come back boxed, or null when the key is absent.
    /// </summary>
    public interface IAppSettingsStore
    {
        void SaveSettings(string key, object value);
        object LoadSettings(string key);
        void RemoveSetting(string key);
        bool SettingExists(string key);
    }
}

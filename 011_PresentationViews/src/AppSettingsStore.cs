/*
 * Keeps key-value settings in the app's local settings container, which persists on the device
 * between runs; each method reads or writes that one container directly.
 */
using Domain.PresentationInterfaces;


namespace Presentation.Views
{
    public class AppSettingsStore : IAppSettingsStore
    {
        private Windows.Storage.ApplicationDataContainer _settings;

        public AppSettingsStore()
        {
            _settings = Windows.Storage.ApplicationData.Current.LocalSettings;
        }

        public void SaveSettings(string key, object value)
        {
            // The indexer adds the key or overwrites its existing value.
            _settings.Values[key] = value;
        }

        public object LoadSettings(string key)
        {
            return _settings.Values[key];
        }

        public void RemoveSetting(string key)
        {
            // An absent key is not an error here; Remove just returns false, which is ignored.
            _settings.Values.Remove(key);
        }

        public bool SettingExists(string key)
        {
            return _settings.Values.ContainsKey(key);
        }
    }
}

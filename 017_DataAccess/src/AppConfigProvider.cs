using System.Configuration;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Reads the application's settings from the appSettings of Data.Access.dll.config, which ships
    /// beside the program. Each AppConfigKeys value is looked up by its name.
    /// </summary>
    public class AppConfigProvider : IAppConfigProvider
    {
        private readonly ILogger _logger;
        private readonly KeyValueConfigurationCollection _settings;

        public AppConfigProvider(ILogger logger)
        {
            _logger = logger;
            _settings = ConfigurationManager.OpenExeConfiguration(typeof(AppConfigProvider).Assembly.Location).AppSettings.Settings;
        }

        /// <summary>
        /// Null when the file has no such key.
        /// </summary>
        public string GetAppConfigValue(AppConfigKeys key)
        {
            var setting = _settings[key.ToString()];
            if (setting is null)
            {
                _logger.Warn($"App config key {key} not found");
                return null;
            }

            return setting.Value;
        }
    }
}

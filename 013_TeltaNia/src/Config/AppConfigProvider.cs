using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace TeltaNia.Config
{
    /// <summary>
    /// Reads the settings from TeltaNia.json, which ships beside the program. Relative paths in
    /// it are taken from the program's folder.
    /// </summary>
    internal class AppConfigProvider
    {
        private static readonly string ConfigFilePath = Path.Combine(AppContext.BaseDirectory, "TeltaNia.json");

        /// <summary>
        /// The client executable whose file version is reported.
        /// </summary>
        public static string InstallationExePath => FromProgramFolder(Read().InstallationExePath);

        /// <summary>
        /// The process samples file; null when the settings name none.
        /// </summary>
        public static string ProcessInfoFilePath => FromProgramFolder(Read().ProcessInfoFilePath);

        public bool IsDevelopment()
        {
            return Read().EnvironmentType == EnvironmentType.Development;
        }

        private static string FromProgramFolder(string path)
        {
            return path is null ? null : Path.Combine(AppContext.BaseDirectory, path);
        }

        private static Settings Read()
        {
            return JsonSerializer.Deserialize<Settings>(File.ReadAllText(ConfigFilePath),
                new JsonSerializerOptions { Converters = { new JsonStringEnumConverter() } });
        }

        private class Settings
        {
            public EnvironmentType EnvironmentType { get; set; }

            public string InstallationExePath { get; set; }

            public string ProcessInfoFilePath { get; set; }
        }
    }
}

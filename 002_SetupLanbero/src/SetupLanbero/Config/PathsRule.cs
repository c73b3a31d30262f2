/*
 * Rejects an empty, whitespace-only or invalid-character path, but only for switches that are in
 * use: the extraction root in ExtractDrivers mode, the log folder when -log set it, and the report
 * path, which must also end in a file name.
 */
using System.IO;
using Interfaces;
using Interfaces.Config;
using SetupCore;
using SetupCore.Interfaces;

namespace SetupLanbero.Config
{
    /// <summary>
    /// Checks the paths the switches carry: extraction and log folders must be valid paths, and the
    /// report file must name a file.
    /// </summary>
    public class PathsRule : IConfigValidationRule
    {
        public void Validate(IConfig config)
        {
            if (config.SetupMode == SetupMode.ExtractDrivers)
            {
                CheckPath(config.ExtractDriversRootPath);
            }

            if (config.LogDirPath != null)
            {
                CheckPath(config.LogDirPath);
            }

            if (config.ReportFileSwitch)
            {
                CheckPath(config.LogFilePath);
                // Path.GetFileName returns an empty string for a path ending in a separator, so
                // "-report C:\logs\" fails here.
                if (string.IsNullOrEmpty(Path.GetFileName(config.LogFilePath)))
                {
                    throw new SetupException(InternalErrorCode.CommandLineParser_NoFileNameInPath, $"Report file path has no file name: {config.LogFilePath}");
                }
            }
        }

        private static void CheckPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                throw new SetupException(InternalErrorCode.CommandLineParser_InvalidPath, $"Invalid path: {path}");
            }
        }
    }
}

/*
 * A plain settable bag of log file, directory and archive settings; it stores the values without
 * checking them.
 */
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.Tools.Logging
{
    public class LoggerConfig
        : ILoggerConfig
    {
        public string LogFileName { get; set; }
        public string LogDirPath { get; set; }
        public string ArchiveFileName { get; set; }
        public long ArchiveAboveSize { get; set; }
        public bool ReportFileSwitchUsed { get; set; }
    }
}

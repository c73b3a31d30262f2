/*
 * Settable logger options: an archive size threshold and file name, a log directory and file name,
 * and a report switch flag.
 */
namespace SetupCore.Interfaces.Logging
{
    public interface ILoggerConfig
    {
        long ArchiveAboveSize { get; set; }

        string ArchiveFileName { get; set; }

        string LogDirPath { get; set; }

        string LogFileName { get; set; }

        bool ReportFileSwitchUsed { get; set; }
    }
}

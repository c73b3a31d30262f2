/*
 * Log directory and file names, plus the size threshold and file name used for archiving.
 */
namespace Domain.Interfaces
{
    public interface ILoggerConfig
    {
        long ArchiveAboveSize { get; set; }
        string ArchiveFileName { get; set; }
        string LogDirPath { get; set; }
        string LogFileName { get; set; }
    }
}

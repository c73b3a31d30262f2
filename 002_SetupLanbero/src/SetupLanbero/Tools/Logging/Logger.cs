namespace SetupLanbero.Tools.Logging;

using System;
using System.Diagnostics;
using System.IO;
using Interfaces.Utils;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

/// <summary>
/// Class to log messages to the local log file.
/// </summary>
/// <seealso cref="ILogger"/>
/// <seealso cref="IDisposable"/>
public partial class Logger : ILogger, IDisposable
{
    /// <summary>
    /// Default log file name.
    /// </summary>
    public const string DefaultLogFileName = "SetupStorage.log";
    private readonly IFileSystem _fileSystem;
    private readonly ILogEntryFormatter _formatter;
    private readonly IObjectDecoder _objectDecoder;
    private readonly Func<string, ISecureDirectory> _secureDirectoryCreator;
    private readonly Func<string, ISecureFile> _secureFileCreator;
    private ILoggerConfig _config;
    private bool _disposed;
    private StreamWriter _logWriter;
    private object _writerLock = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="Logger"/> class.
    /// </summary>
    /// <param name="config">Logger configuration.</param>
    /// <param name="objectDecoder">Object decoder.</param>
    /// <param name="formatter">Log entry string formatter.</param>
    /// <param name="fileSystem">File system.</param>
    /// <param name="secureDirectoryCreator">Secure directory creator.</param>
    /// <param name="secureFileCreator">Secure file creator.</param>
    /// <exception cref="ArgumentNullException">Thrown if any parameter is <see langword="null"/>.</exception>
    public Logger(ILoggerConfig config, IObjectDecoder objectDecoder, ILogEntryFormatter formatter, IFileSystem fileSystem, Func<string, ISecureDirectory> secureDirectoryCreator, Func<string, ISecureFile> secureFileCreator)
    {
        _config = config;
        _config.ThrowOnNull(nameof(config));

        _objectDecoder = objectDecoder;
        _objectDecoder.ThrowOnNull(nameof(objectDecoder));

        _formatter = formatter;
        _formatter.ThrowOnNull(nameof(formatter));

        _fileSystem = fileSystem;
        _fileSystem.ThrowOnNull(nameof(fileSystem));

        _secureDirectoryCreator = secureDirectoryCreator;
        _secureDirectoryCreator.ThrowOnNull(nameof(secureDirectoryCreator));

        _secureFileCreator = secureFileCreator;
        _secureFileCreator.ThrowOnNull(nameof(secureFileCreator));

        // The log file is opened during construction.
        SetupLogWriter();
    }

    /// <summary>
    /// Gets log path.
    /// </summary>
    public string LogPath { get; private set; }

    /// <summary>
    /// Gets default directory name for logging.
    /// </summary>
    /// <returns>Default directory name for logging.</returns>
    public static string GetDefaultLogDirectoryName()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\Lanbero\\Logs";
    }

    /// <summary>
    /// Changes config.
    /// </summary>
    /// <param name="config">Logger configuration.</param>
    public void ChangeConfig(ILoggerConfig config)
    {
        // The writer is reopened at the path given by the new config.
        _config = config;
        SetupLogWriter();
    }
    
    /// <summary>
    /// Dispose resources.
    /// </summary>
    /// <remarks>
    /// This method is implemented here, if <seealso cref="Logger"/> will have derived class instead the Dispose of the StreamWriter will be moved to it.
    /// </remarks>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// Creates log entry with error level.
    /// </summary>
    /// <param name="message">Message that should be logged.</param>
    public void Error(string message)
    {
        Log(message, LogLevel.ERROR);
    }

    /// <summary>
    /// Creates log entry with error level.
    /// </summary>
    /// <param name="exception">Exception cause of the error.</param>
    public void Error(Exception exception)
    {
        Log(exception.ToString(), LogLevel.ERROR);
    }

    /// <summary>
    /// Creates log entry with error level.
    /// </summary>
    /// <param name="exception">Exception cause of the error.</param>
    /// <param name="message">Message that should be logged.</param>
    public void Error(Exception exception, string message)
    {
        Log(exception + " " + Environment.NewLine + " " + message, LogLevel.ERROR);
    }

    /// <summary>
    /// Creates log entry with info level.
    /// </summary>
    /// <param name="message">Message that should be logged.</param>
    public void Info(string message)
    {
        Log(message, LogLevel.INFO);
    }

    /// <summary>
    /// Creates log entry with info level.
    /// </summary>
    /// <param name="message">Message that should be logged.</param>
    /// <param name="obj">Object that should be used to creating message string.</param>
    public void Info(string message, object obj)
    {
        Log(message, LogLevel.INFO, obj);
    }

    /// <summary>
    /// Creates log entry with warn level.
    /// </summary>
    /// <param name="message">Message that should be logged.</param>
    public void Warn(string message)
    {
        Log(message, LogLevel.WARNING);
    }

    /// <summary>
    /// Creates log entry with warn level.
    /// </summary>
    /// <param name="message">Message that should be logged.</param>
    /// <param name="obj">Object that should be used to creating message string.</param>
    public void Warn(string message, object obj)
    {
        Log(message, LogLevel.WARNING, obj);
    }

    /// <summary>
    /// Creates log entry with warn level.
    /// </summary>
    /// <param name="exception">Exception cause of the warning.</param>
    /// <param name="message">Message that should be logged.</param>
    public void Warn(Exception exception, string message)
    {
        Log(exception + " " + Environment.NewLine + " " + message, LogLevel.WARNING);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Repeated calls do nothing after the first.
        if (_disposed) return;

        if (disposing) _logWriter?.Dispose();

        _disposed = true;
    }

    private void Log(string message, LogLevel level)
    {
        try
        {
            // Monitor locks are reentrant, so the nested Log call inside SetupLogWriter (reached
            // through TryToArchive) runs on the same thread without deadlocking.
            lock (_writerLock)
            {
                message = _formatter.Format(message, level);

                // AutoFlush keeps BaseStream.Length equal to what is on disk. The byte count
                // covers the entry but not the newline WriteLine adds. Example: length 1000, entry
                // 30 bytes, ArchiveAboveSize 1024 archives first. If archiving fails, the entry is
                // dropped.
                if (_logWriter.BaseStream.Length + _logWriter.Encoding.GetByteCount(message) > _config.ArchiveAboveSize)
                {
                    if (TryToArchive())
                        _logWriter.WriteLine(message);
                }
                else _logWriter.WriteLine(message);
            }
        }
        catch (Exception exception)
        {
            EventLog.WriteEntry(
                "SetupLanbero", $"Error while logging, message {message}, level {level} : {Environment.NewLine} {exception}",
                EventLogEntryType.Warning);
            // Rebuilding the writer lets later calls write again after a failure that left
            // _logWriter closed or null. An exception thrown here reaches the caller.
            SetupLogWriter();
        }
    }

    private void Log(string message, LogLevel level, object obj)
    {
        // Only the literal "{value1}" placeholder is replaced, and the decoder is called only when
        // it is present.
        if (message.Contains("{value1}")) message = message.Replace("{value1}", _objectDecoder.DecodeObjData(obj));

        Log(message, level);
    }

    private void SetupLogWriter()
    {
        // The old handle on the same path is released before reopening it.
        if (_logWriter.IsNotNull())
        {
            _logWriter.Flush();
            _logWriter.Close();
            _logWriter = null;
        }

        // LogPath is only set here; when the report file switch is used it keeps its previous
        // value, which is null on first setup.
        if (_config.ReportFileSwitchUsed == false)
        {
            LogPath = _secureDirectoryCreator(_config.LogDirPath).SecurePath;
        }

        string securePath = _fileSystem.Path.Combine(_config.LogDirPath, _config.LogFileName);
        // Any symlink at the log path is removed before the file is created and opened.
        _fileSystem.DeleteIfSymlink(securePath);
        _secureFileCreator(securePath);
        // Append keeps earlier entries; FileShare.Read lets others read the file while it is open
        // for writing.
        Stream stream = _fileSystem.File.OpenStream(securePath, FileMode.Append, FileAccess.Write, FileShare.Read);

        _logWriter = new StreamWriter(stream)
        {
            AutoFlush = true
        };

        // An empty line separates this session's entries from earlier ones in the same file.
        _logWriter.WriteLine();
        Log("Logging initiated", LogLevel.INFO);
    }

    private bool TryToArchive()
    {
        try
        {
            string oldFilePath = _fileSystem.Path.Combine(_config.LogDirPath, _config.LogFileName);
            string archivedFilePath = _fileSystem.Path.Combine(_config.LogDirPath, _config.ArchiveFileName);

            // The writer is flushed and closed before copying so the archive holds every entry and
            // the delete is not blocked by this handle.
            _logWriter.Flush();
            _logWriter.Close();
            _logWriter = null;

            // Overwrite is on, so only one archive copy exists; each rotation replaces the
            // previous one.
            _fileSystem.File.Copy(oldFilePath, archivedFilePath, true);
            _fileSystem.File.Delete(oldFilePath);
            // Reopening creates a fresh, empty log file at the original path.
            SetupLogWriter();
        }
        catch
        {
            return false;
        }

        return true;
    }
}

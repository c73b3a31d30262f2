/*
 * Adapts the application's logger to the setup core's logger interface by forwarding each call
 * with the same arguments. ChangeConfig converts instead of forwarding: it copies the setup core's
 * settings into a private LoggerConfig that the application logger accepts.
 */
using System;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Lets the setup core's installers (driver, application) write to the application's log.
    /// </summary>
    public class InstallerLoggerWrapper : SetupCore.Interfaces.Logging.ILogger
    {
        private readonly ILogger _logger;

        public InstallerLoggerWrapper(ILogger logger)
        {
            // Not null-checked, so a null logger fails only on the first call.
            _logger = logger;
        }

        public string LogPath => _logger.LogPath;

        public void Info(string message, object obj) => _logger.Info(message, obj);

        public void Info(string message) => _logger.Info(message);

        public void Warn(string message) => _logger.Warn(message);

        public void Warn(string message, object obj) => _logger.Warn(message, obj);

        public void Warn(Exception exception, string message) => _logger.Warn(exception, message);

        public void Error(string message) => _logger.Error(message);

        public void Error(Exception exception) => _logger.Error(exception);

        public void Error(Exception exception, string message) => _logger.Error(exception, message);

        /// <summary>
        /// A new config object is built on each call.
        /// </summary>
        public void ChangeConfig(SetupCore.Interfaces.Logging.ILoggerConfig config) => _logger.ChangeConfig(new LoggerConfig(config));

        /// <summary>
        /// The setup core's logger settings as the application's logger takes them.
        /// </summary>
        private class LoggerConfig : ILoggerConfig
        {
            public LoggerConfig(SetupCore.Interfaces.Logging.ILoggerConfig config)
            {
                // The four values are copied here, so later changes to the passed config do not
                // reach the application logger.
                ArchiveAboveSize = config.ArchiveAboveSize;
                ArchiveFileName = config.ArchiveFileName;
                LogDirPath = config.LogDirPath;
                LogFileName = config.LogFileName;
            }

            public long ArchiveAboveSize { get; set; }
            public string ArchiveFileName { get; set; }
            public string LogDirPath { get; set; }
            public string LogFileName { get; set; }
        }
    }
}

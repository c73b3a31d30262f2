/*
 * A logging contract with info, warn and error levels. Its overloads take an object or an
 * exception. LogPath exposes a path string, and ChangeConfig applies an ILoggerConfig.
 */
using System;

namespace SetupCore.Interfaces.Logging
{
    public interface ILogger
    {
        string LogPath { get; }

        void Info(string message, object obj);

        void Info(string message);

        void Warn(string message);

        void Warn(string message, object obj);

        void Warn(Exception exception, string message);

        void Error(string message);

        void Error(Exception exception);

        void Error(Exception exception, string message);

        void ChangeConfig(ILoggerConfig config);
    }
}

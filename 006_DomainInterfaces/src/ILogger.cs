/*
 * Logging surface with info, warning and error methods, optional object or exception context,
 * titles and separators, a readable log path, and runtime reconfiguration through ChangeConfig.
 */
using System;

namespace Domain.Interfaces
{
    public interface ILogger
    {
        string LogPath { get; }
        void Info(string message, object obj);
        void Info(string message);
        void InfoWithSeparator(string message);
        void Title(string title);
        void Warn(string message);
        void Warn(string message, object obj);
        void Warn(Exception exception, string message);
        void Error(string message);
        void Error(Exception exception);
        void Error(Exception exception, string message);
        void ChangeConfig(ILoggerConfig config);
    }
}

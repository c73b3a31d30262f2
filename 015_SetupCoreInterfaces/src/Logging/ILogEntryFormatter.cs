/*
 * Turns a message and its LogLevel into one formatted log string.
 */
namespace SetupCore.Interfaces.Logging
{
    public interface ILogEntryFormatter
    {
        string Format(string message, LogLevel level);
    }
}

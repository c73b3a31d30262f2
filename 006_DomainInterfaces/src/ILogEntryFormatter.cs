/*
 * Turns a message and its level into one formatted log entry string.
 */
namespace Domain.Interfaces
{
    public interface ILogEntryFormatter
    {
        string Format(string message, LogLevel level);
    }
}

/*
 * Three severities numbered in order: INFO is 0, WARNING is 1 and ERROR is 2.
 */
namespace SetupCore.Interfaces.Logging
{
    public enum LogLevel
    {
        INFO,
        WARNING,
        ERROR,
    }
}

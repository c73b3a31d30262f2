/*
 * Exposes the milliseconds elapsed since the last reboot.
 */
namespace Domain.Interfaces
{
    public interface IEnvironment
    {
        long MillisecondsSinceReboot { get; }
    }
}

// A stand-in for the maker's driver-command library (IoctlDispatcher), which can't be had:
// only what the telemetry collectors use.
namespace IoctlDispatcher
{
    /// <summary>
    /// The port, path, target and LUN a command is addressed to. The stand-in sends no command,
    /// so it keeps none of them.
    /// </summary>
    public class ScsiAddress
    {
        public ScsiAddress(byte portNumber, byte pathId, byte targetId, byte lun)
        {
        }
    }
}

// A stand-in for the maker's driver-command library (IoctlDispatcher), which can't be had:
// only what the telemetry collectors use. It reaches no driver: every command answers that
// there is no such device.
using System;
using System.IO;
using IoctlDispatcher.DriverTypes.Dictionary;

namespace IoctlDispatcher.Devices
{
    /// <summary>
    /// A storage controller, by type and index, that commands are sent to.
    /// </summary>
    public class ScsiDevice : IDisposable
    {
        private readonly int _controllerIndex;

        public ScsiDevice(DICTIONARY_CONTROLLER_TYPE controllerType, int controllerIndex)
        {
            _controllerIndex = controllerIndex;
        }

        /// <summary>
        /// Sends the command and would fill its OutBuffer. The stand-in has no driver to send it
        /// to; it ignores both flags.
        /// </summary>
        public void SendIoctl(object command, bool flag1, bool flag2)
        {
            throw new IOException($"No such device: SCSI controller {_controllerIndex}");
        }

        public void Dispose()
        {
        }
    }
}

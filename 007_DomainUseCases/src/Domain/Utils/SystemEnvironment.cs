using System;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// The running system, as the restart use case asks about it.
    /// </summary>
    public class SystemEnvironment : IEnvironment
    {
        /// <summary>
        /// Environment.TickCount64 counts milliseconds since the system started.
        /// </summary>
        public long MillisecondsSinceReboot => Environment.TickCount64;
    }
}

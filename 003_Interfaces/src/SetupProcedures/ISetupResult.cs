/*
 * Outcome of a setup run: success flag, reboot flag, and InternalErrorCode errors.
 */
using SetupCore.Interfaces;
using System.Collections.Generic;

namespace Interfaces.SetupProcedures
{
   public interface ISetupResult
    {
        bool IsSuccessful { get; }

        bool NeedReboot { get; }

        IEnumerable<InternalErrorCode> Errors { get; }
    }
}

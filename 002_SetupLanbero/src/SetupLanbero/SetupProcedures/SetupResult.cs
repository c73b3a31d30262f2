using System.Collections.Generic;
using System.Linq;
using Interfaces.SetupProcedures;
using SetupCore.Interfaces;

namespace SetupLanbero.SetupProcedures
{
    /// <summary>
    /// The outcome of one procedure or of the whole setup. Errors holds fatal codes and warnings
    /// alike; IsSuccessful is false once a fatal one occurred.
    /// </summary>
    public class SetupResult : ISetupResult
    {
        public SetupResult(bool isSuccessful, bool needReboot, IEnumerable<InternalErrorCode> errors)
        {
            IsSuccessful = isSuccessful;
            NeedReboot = needReboot;
            Errors = errors.ToList();
        }

        public bool IsSuccessful { get; }
        public bool NeedReboot { get; }
        public IEnumerable<InternalErrorCode> Errors { get; }

        public static SetupResult Success(bool needReboot = false) => new SetupResult(true, needReboot, Enumerable.Empty<InternalErrorCode>());

        public static SetupResult Warning(InternalErrorCode code, bool needReboot = false) => new SetupResult(true, needReboot, new[] { code });

        public static SetupResult Failure(InternalErrorCode code) => new SetupResult(false, false, new[] { code });

        /// <summary>
        /// Joins results in order: successful only if all are, reboot if any needs it.
        /// </summary>
        public static SetupResult Combine(IEnumerable<ISetupResult> results)
        {
            var list = results.ToList();
            return new SetupResult(list.All(r => r.IsSuccessful), list.Any(r => r.NeedReboot), list.SelectMany(r => r.Errors));
        }
    }
}

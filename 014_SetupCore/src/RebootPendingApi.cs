/*
 * Records and reads a reboot-pending flag as a named entry in the global atom table, where other
 * processes can see it. Reading asks IGlobalAtomApi whether the atom exists, and any assignment to
 * IsRebootPending adds it. Failures from the atom API are logged and swallowed, so a failed read
 * reports false.
 */
using System;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore
{
    public class RebootPendingApi : IRebootPendingApi
    {
        /// <summary>
        /// Serves as the atom name for both the setter and the getter, so the two always refer to
        /// the same entry.
        /// </summary>
        private const string guid = "87A55813-1CF2-475C-B10C-981469CE9CFD";

        private readonly IGlobalAtomApi _globalAtomApi;
        private readonly ILogger _logger;

        public RebootPendingApi(ILogger logger, IGlobalAtomApi globalAtomApi)
        {
            _logger = logger;
            _globalAtomApi = globalAtomApi;
        }

        public bool IsRebootPending
        {
            get => CheckIfAtomExists();
            set => SetAtom();
        }

        private void SetAtom()
        {
            try
            {
                _globalAtomApi.SetAtom(guid);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Setting reboot pending failed");
            }
        }

        private bool CheckIfAtomExists()
        {
            try
            {
                return _globalAtomApi.FindAtom(guid) != null;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return false;
        }
    }
}

/*
 * Wraps the kernel32 global atom functions to add, look up and remove a named string in the global
 * atom table, which other processes can also query. A zero atom from GlobalAddAtom or
 * GlobalFindAtom marks failure. The Win32 error code then separates a missing atom, for which
 * FindAtom returns null, from other errors, which become SystemApiException. DeleteAtom looks the
 * atom up first and only logs a warning when the removal itself reports an error.
 */
using System.Runtime.InteropServices;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class GlobalAtomApi : IGlobalAtomApi
    {
        private readonly ILogger _logger;

        public GlobalAtomApi(ILogger logger)
        {
            _logger = logger;
        }

        public GlobalAtom SetAtom(string name)
        {
            // Adding a name that already exists returns the same atom and raises its reference
            // count.
            ushort id = GlobalAddAtom(name);
            if (id == 0)
            {
                // Read right after the failing call, before any other native call can overwrite
                // the thread's last error.
                int lastWin32Error = Marshal.GetLastWin32Error();
                throw new SystemApiException(Interfaces.InternalErrorCode.SystemApi_UnexpectedErrorCodeReturned,
                    $"Global add atom failed. Win32 error: {lastWin32Error}");
            }

            _logger.Info("Set global atom " + name);
            return new GlobalAtom(id, name);
        }

        public GlobalAtom FindAtom(string name)
        {
            ushort id = GlobalFindAtom(name);
            if (id == 0)
            {
                int lastWin32Error = Marshal.GetLastWin32Error();
                //File not found - is not error in this method it mean, that atom is not set
                //https://learn.microsoft.com/en-gb/windows/win32/debug/system-error-codes--0-499-
                if (lastWin32Error == (int)WindowsError.FILE_NOT_FOUND)
                {
                    _logger.Info("Global atom not found " + name);
                    return null;
                }

                throw new SystemApiException(Interfaces.InternalErrorCode.SystemApi_UnexpectedErrorCodeReturned,
                    $"Global find atom failed. Win32 error: {lastWin32Error}");
            }

            _logger.Info("Global atom " + name + " found");
            return new GlobalAtom(id, name);
        }

        public void DeleteAtom(string name)
        {
            // Resolves the name to its id; a missing atom makes the method return quietly, and
            // unexpected lookup errors propagate from FindAtom.
            GlobalAtom globalAtom = FindAtom(name);
            if (globalAtom != null)
            {
                // Clears the thread's last error first, so a nonzero code read after
                // GlobalDeleteAtom cannot be left over from an earlier call; the check uses that
                // code, not the return value.
                SetLastError(0);
                // Each delete lowers the atom's reference count, and the string stays in the table
                // while other references remain.
                GlobalDeleteAtom(globalAtom.Id);
                int lastWin32Error = Marshal.GetLastWin32Error();
                if (lastWin32Error != 0)
                {
                    _logger.Warn($"Error removing global atom {name}, error code: {lastWin32Error}");
                }
                else
                {
                    _logger.Info("Removed global atom " + name);
                }
            }
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern ushort GlobalAddAtom(string lpString);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern ushort GlobalFindAtom(string lpString);

        [DllImport("kernel32.dll", SetLastError = true, ExactSpelling = true)]
        private static extern ushort GlobalDeleteAtom(ushort nAtom);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern void SetLastError(
            uint dwErrorCode);
    }
}

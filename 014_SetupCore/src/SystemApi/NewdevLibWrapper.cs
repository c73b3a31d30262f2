/*
 * Installs a driver package from an INF file through newdev.dll's DiInstallDriver. The native
 * success flag becomes an int: 0 on success, otherwise the Win32 error code. The native reboot
 * hint is passed out through needReboot.
 */
using System;
using System.Runtime.InteropServices;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class NewdevLibWrapper : INativeDriverInstaller
    {
        public const uint DIIRFLAG_FORCE_INF  = 0x00000002;

        [DllImport("newdev.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern Boolean DiInstallDriver([In] IntPtr HwndParent, [In] String FullInfPath, [In] UInt32 Flags, out bool NeedReboot);

        public int InstallDriver(string path, bool forceOnDevice, out bool needReboot)
        {
            // Passes no parent window, and the flag is sent only when forceOnDevice is true.
            bool result = DiInstallDriver(IntPtr.Zero, path, forceOnDevice ? DIIRFLAG_FORCE_INF : 0, out needReboot);
            if (result)
                return 0;
            return Marshal.GetLastWin32Error();
        }
    }
}

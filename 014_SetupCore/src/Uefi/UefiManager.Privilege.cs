/*
 * Enables one privilege on the current process's token through Win32 calls. It opens the token
 * with adjust and query rights, looks up the privilege's LUID, marshals a one-entry
 * TOKEN_PRIVILEGES into unmanaged memory and passes it to AdjustTokenPrivileges. Every failure
 * becomes a UefiManagerException carrying the last Win32 error. The finally block releases
 * whatever was acquired, on success and on failure alike.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using SetupCore.Interfaces;

namespace SetupCore.Uefi
{
    public partial class UefiManager
    {
        /// <summary>
        /// Enables the named privilege in this process's token. Throws UefiManagerException with
        /// UefiManager_SetPrivilegeFailed when the token cannot be opened, the privilege is unknown
        /// or the adjustment fails.
        /// </summary>
        private static void SetPrivilege(string privilegeName)
        {
            // Zero means "not yet acquired", so the finally block frees only what was actually
            // obtained before a throw.
            IntPtr token = IntPtr.Zero;
            IntPtr newState = IntPtr.Zero;
            try
            {
                if (NativeMethods.OpenProcessToken(Process.GetCurrentProcess().Handle,
                        NativeMethods.TokenAdjustPrivileges | NativeMethods.TokenQuery, ref token) == 0)
                {
                    throw new UefiManagerException(InternalErrorCode.UefiManager_SetPrivilegeFailed,
                        $"Opening the process token failed with error {Marshal.GetLastWin32Error()}");
                }

                var luid = new NativeMethods.LUID();
                // A null system name makes LookupPrivilegeValue look the name up on the local
                // system.
                if (!NativeMethods.LookupPrivilegeValue(null, privilegeName, ref luid))
                {
                    throw new UefiManagerException(InternalErrorCode.UefiManager_SetPrivilegeFailed,
                        $"Looking up {privilegeName} failed with error {Marshal.GetLastWin32Error()}");
                }

                // Privileges is one flat entry of three values in this order: LUID low part, LUID
                // high part, then the enabled attribute.
                var privileges = new NativeMethods.TOKEN_PRIVILEGES
                {
                    PrivilegeCount = 1,
                    Privileges = new[] { luid.LowPart, luid.HighPart, NativeMethods.SePrivilegeEnabled }
                };
                // The buffer is sized from the managed struct's marshalled size and is freed in
                // finally.
                newState = Marshal.AllocHGlobal(Marshal.SizeOf(privileges));
                Marshal.StructureToPtr(privileges, newState, false);

                // AdjustTokenPrivileges can return success without assigning the privilege; the
                // last error then tells.
                if (NativeMethods.AdjustTokenPrivileges(token, 0, newState, 0, IntPtr.Zero, IntPtr.Zero) == 0
                    || Marshal.GetLastWin32Error() != 0)
                {
                    throw new UefiManagerException(InternalErrorCode.UefiManager_SetPrivilegeFailed,
                        $"Enabling {privilegeName} failed with error {Marshal.GetLastWin32Error()}");
                }
            }
            finally
            {
                if (newState != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(newState);
                }

                if (token != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(token);
                }
            }
        }
    }
}

/*
 * Holds the P/Invoke declarations, constants and marshalled structures used to read and write UEFI
 * firmware variables and to adjust the current process token's privileges. The firmware-variable
 * functions take a variable name, a vendor GUID string, an unmanaged buffer and its size in bytes.
 * GetFirmwareEnvironmentVariable returns the number of bytes it stored, or 0 on failure.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace SetupCore.Uefi
{
    internal class NativeMethods
    {
        /// <summary>
        /// Attribute flag that marks a privilege as enabled in a TOKEN_PRIVILEGES entry.
        /// </summary>
        internal const int SePrivilegeEnabled = 0x00000002;
        /// <summary>
        /// This and TokenQuery are access rights requested from OpenProcessToken, one to change
        /// privileges and one to read the token.
        /// </summary>
        internal const int TokenAdjustPrivileges = 0x00000020;
        internal const int TokenQuery = 0x00000008;
        /// <summary>
        /// Length of the BootNumbers array; each entry is a two-byte boot option number, so the
        /// structure spans 400 bytes.
        /// </summary>
        internal const int MaxBootNumbers = 200;
        /// <summary>
        /// Byte size of the buffer that receives one boot option record.
        /// </summary>
        internal const int BootRecordMaxSize = 1000;

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern uint GetFirmwareEnvironmentVariable(string lpName, string lpGuid, IntPtr pBuffer, uint nSize);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool SetFirmwareEnvironmentVariable(string lpName, string lpGuid, IntPtr pBuffer, uint nSize);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern int OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr TokenHandle);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool CloseHandle(IntPtr handle);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern int AdjustTokenPrivileges(IntPtr TokenHandle, int DisableAllPrivileges, IntPtr NewState, int BufferLength, IntPtr PreviousState, IntPtr ReturnLength);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        internal static extern bool LookupPrivilegeValue(string lpSystemName, string lpName, ref LUID lpLuid);

        [StructLayout(LayoutKind.Sequential)]
        internal struct TOKEN_PRIVILEGES
        {
            internal int PrivilegeCount;

            /// <summary>
            /// SizeConst 3 makes the array 12 bytes, the size of one LUID_AND_ATTRIBUTES entry (low
            /// part, high part, attributes), so the struct carries a single privilege.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            internal int[] Privileges;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct LUID
        {
            internal int LowPart;
            internal int HighPart;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct BootNumbers
        {
            /// <summary>
            /// ByValArray lays the array out inline, so Marshal.PtrToStructure copies all 200
            /// entries into a new managed array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MaxBootNumbers)]
            public ushort[] bootNumbers;
        }
    }
}

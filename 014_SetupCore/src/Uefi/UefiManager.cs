/*
 * Reads and rewrites the firmware BootOrder variable so that the Windows Boot Manager entry comes
 * first. BootOrder is a list of two-byte boot option numbers, and each number names a Boot####
 * variable. That record starts with a 4-byte attribute field and a 2-byte path-list length,
 * followed by a zero-terminated UTF-16 description. The manager's number is found by matching that
 * description and is then compared with, or moved to, the head of the list. Unmanaged buffers are
 * freed in finally blocks, and the constructor first requests the privilege the firmware calls
 * need.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Uefi;

namespace SetupCore.Uefi
{
    public partial class UefiManager : IUefiManager
    {
        private const string EfiNotExistingVariableGuid = "{00000000-0000-0000-0000-000000000000}";
        private const string EfiGlobalVariableGuid = "{8BE4DF61-93CA-11d2-AA0D-00E098032B8C}";
        private const string EfiNotExistingVariableName = "";
        private const string BootOrderVariableName = "BootOrder";
        private const string WindowsBootManagerDescription = "windows boot manager";

        private const int ErrorInvalidFunction = 1;
        private const string SeSystemEnvironmentName = "SeSystemEnvironmentPrivilege";

        public UefiManager()
        {
            // The firmware-variable functions need SeSystemEnvironmentPrivilege enabled in the
            // token, so it is requested before any other member runs.
            SetPrivilege(SeSystemEnvironmentName);
        }

        public bool CheckIfUefiBasedSystem()
        {
            // Queries the variable named by the NotExisting constants; the returned size is
            // ignored and only the error code matters.
            NativeMethods.GetFirmwareEnvironmentVariable(EfiNotExistingVariableName, EfiNotExistingVariableGuid, IntPtr.Zero, 0);
            // Non-UEFI firmware reports ERROR_INVALID_FUNCTION (1); any other code, or success, is
            // treated as UEFI.
            if (Marshal.GetLastWin32Error() == ErrorInvalidFunction)
            {
                return false;
            }

            return true;
        }

        public bool IsWindowsManagerAtBoot0()
        {
            // Throws UefiManagerException when no boot entry is described as Windows Boot Manager,
            // which includes an empty or unreadable BootOrder.
            ushort windowsBootManagerNumber = GetWindowsBootManagerNumber();
            return GetBootNumbers().FirstOrDefault() == windowsBootManagerNumber;
        }

        public bool SetWindowsBootManagerAtBoot0()
        {
            ushort windowsBootManagerNumber = GetWindowsBootManagerNumber();
            List<ushort> bootNumbers = GetBootNumbers().ToList();
            // List.Remove drops only the first occurrence, so BootOrder 3, 1, 0 with the manager
            // at 1 becomes 3, 0, and then 1, 3, 0 after the insert.
            bootNumbers.Remove(windowsBootManagerNumber);
            bootNumbers.Insert(0, windowsBootManagerNumber);
            // Returns the native success flag; false is not turned into an exception.
            return SetBootNumbers(bootNumbers);
        }

        private IEnumerable<ushort> GetBootNumbers()
        {
            IntPtr pointerToBootOrder = Marshal.AllocHGlobal(Marshal.SizeOf<NativeMethods.BootNumbers>());

            try
            {
                // Passes a size of 200 bytes, room for 100 two-byte entries; the return value is
                // the number of bytes written, or 0 on failure.
                uint bufferSize = NativeMethods.GetFirmwareEnvironmentVariable(BootOrderVariableName, EfiGlobalVariableGuid,
                    pointerToBootOrder, (uint)NativeMethods.MaxBootNumbers);

                NativeMethods.BootNumbers bootNumbersStructure =
                    Marshal.PtrToStructure<NativeMethods.BootNumbers>(pointerToBootOrder);

                // Converts bytes to entries: 6 bytes give 3 numbers, an odd trailing byte is
                // dropped, and 0 from a failed read gives an empty sequence.
                int numbersCount = (int)bufferSize / sizeof(short);
                return bootNumbersStructure.bootNumbers.Take(numbersCount);
            }
            finally
            {
                Marshal.FreeHGlobal(pointerToBootOrder);
            }
        }

        private bool SetBootNumbers(IEnumerable<ushort> bootNumbers)
        {
            ushort[] bootNumbersArray = bootNumbers.ToArray();
            // Two bytes per entry, so three numbers give a 6-byte buffer.
            int size = bootNumbersArray.Length * sizeof(short);
            byte[] bytes = new byte[size];
            // Starts at IntPtr.Zero so the finally block can free it even if allocation throws;
            // FreeHGlobal ignores IntPtr.Zero.
            IntPtr ptr = IntPtr.Zero;

            try
            {
                ptr = Marshal.AllocHGlobal(size);
                // Copies the ushorts byte for byte in memory order, giving the flat
                // two-bytes-per-entry layout the variable stores.
                Buffer.BlockCopy(bootNumbersArray, 0, bytes, 0, size);
                Marshal.Copy(bytes, 0, ptr, size);
                // Writes the whole list in one call and replaces the previous BootOrder.
                return NativeMethods.SetFirmwareEnvironmentVariable(BootOrderVariableName, EfiGlobalVariableGuid,
                    ptr, (uint)size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        private string GetBootDescription(ushort number)
        {
            IntPtr pointerToBootDescription = Marshal.AllocHGlobal(NativeMethods.BootRecordMaxSize);

            try
            {
                // Builds the variable name from Boot and the number as four uppercase hex digits,
                // so 10 gives Boot000A.
                uint bufferSize = NativeMethods.GetFirmwareEnvironmentVariable($"Boot{number:X4}", EfiGlobalVariableGuid,
                    pointerToBootDescription, NativeMethods.BootRecordMaxSize);

                // 0 means the record could not be read; the empty description then matches nothing
                // in GetWindowsBootManagerNumber.
                if (bufferSize == 0)
                {
                    return string.Empty;
                }


                byte[] bootEntryStructure = new byte[bufferSize + 1];
                Marshal.Copy(pointerToBootDescription, bootEntryStructure, 0, (int)bufferSize);

                using MemoryStream stream = new MemoryStream(bootEntryStructure);
                using BinaryReader reader = new BinaryReader(stream);
                // Skips the 4-byte attributes and the 2-byte file-path-list length so the reader
                // sits at the start of the description.
                reader.ReadUInt32();
                reader.ReadUInt16();
                StringBuilder descriptionBuilder = new StringBuilder();
                for (int c = 0; c < bufferSize; c++)
                {
                    ushort character = reader.ReadUInt16();
                    // The first zero code unit ends the description.
                    if (character == 0)
                    {
                        break;
                    }

                    // Each ushort is one UTF-16 code unit, appended as a char.
                    descriptionBuilder.Append(Convert.ToChar(character));
                }

                return descriptionBuilder.ToString();
            }
            finally
            {
                Marshal.FreeHGlobal(pointerToBootDescription);
            }
        }

        private ushort GetWindowsBootManagerNumber()
        {
            IEnumerable<ushort> bootNumbers = GetBootNumbers();
            foreach (ushort bootNumber in bootNumbers)
            {
                string bootDescription = GetBootDescription(bootNumber);
                // Matches case-insensitively by lower-casing and requires the whole description to
                // equal the constant; the first match in BootOrder order wins.
                if (bootDescription.ToLower().Equals(WindowsBootManagerDescription))
                {
                    return bootNumber;
                }
            }

            throw new UefiManagerException(
                InternalErrorCode.UefiManager_WindowsBootManagerNotFound,
                "Windows Boot Manager not found");
        }
    }

    /// <summary>
    /// SetupException subtype thrown by UefiManager; it adds no state of its own.
    /// </summary>
    [Serializable]
    public class UefiManagerException : SetupException
    {
        public UefiManagerException(InternalErrorCode internalErrorCode, string message) : base(internalErrorCode, message)
        {
        }

        public UefiManagerException(InternalErrorCode internalErrorCode, string message, Exception innerException) : base(internalErrorCode, message, innerException)
        {
        }
#pragma warning disable SYSLIB0051
        protected UefiManagerException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
#pragma warning restore SYSLIB0051
    }
}

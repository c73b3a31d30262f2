/*
 * Enumerates volumes from WMI and can format one of them. GetWin32Volumes copies each volume's
 * identity, file system, sizes and drive type, and keeps the live ManagementObject in
 * _managementObject. Format invokes the WMI Format method on that stored object and turns any
 * nonzero return code into an exception. Format therefore works only on instances that
 * GetWin32Volumes returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    /// <summary>
    /// Represents the Win32_Volume WMI class in C#.
    /// </summary>
    /// <remarks>
    /// Reference: http://msdn.microsoft.com/en-us/library/windows/desktop/aa394515.aspx
    /// </remarks>
    public sealed class Win32Volume : WmiObject
    {
        /// <summary>
        /// Set only by GetWin32Volumes. On an instance built any other way it is null, and Format
        /// then throws NullReferenceException.
        /// </summary>
        private ManagementObject _managementObject;

        public string DeviceId { get; private set; }

        public string DriveLetter { get; private set; }

        /// <summary>
        /// These setters are public, but changing a value does not change the volume or the stored
        /// ManagementObject.
        /// </summary>
        public string FileSystem { get; set; }

        public ulong? Capacity { get; set; }

        public ulong? FreeSpace { get; set; }

        public uint DriveType { get; set; }

        /// <summary>
        /// Arguments go to WMI by position, in the order file system, quick flag, cluster size,
        /// label and compression flag, so reordering the array changes which parameter gets each
        /// value. A return of 0 means success.
        /// </summary>
        public void Format(string fileSystem, bool quick, uint clusterSize, string label, bool enableCompression)
        {
            var format = _managementObject.InvokeMethod(
                "Format",
                new object[]
                {
                    fileSystem,
                    quick,
                    clusterSize,
                    label,
                    enableCompression
                }
                );

            // Unboxing requires the method to return exactly a boxed uint.
            var result = (uint)format;
            if (result == 0) return;

            // Codes 1 to 18 get their own text, and any other nonzero code keeps "Unknown". For
            // example, a return of 3 throws "Format Exception. Error 3 - Access denied."
            var resultDescription = "Unknown";

            switch (result)
            {
                case 1:
                    resultDescription = "Unsupported file system";
                    break;
                case 2:
                    resultDescription = "Incompatible media in drive";
                    break;
                case 3:
                    resultDescription = "Access denied";
                    break;
                case 4:
                    resultDescription = "Call canceled";
                    break;
                case 5:
                    resultDescription = "Call cancellation request too late";
                    break;
                case 6:
                    resultDescription = "Volume write protected";
                    break;
                case 7:
                    resultDescription = "Volume lock failed";
                    break;
                case 8:
                    resultDescription = "Unable to quick format";
                    break;
                case 9:
                    resultDescription = "Input/Output (I/O) error";
                    break;
                case 10:
                    resultDescription = "Invalid volume label";
                    break;
                case 11:
                    resultDescription = "No media in drive";
                    break;
                case 12:
                    resultDescription = "Volume is too small";
                    break;
                case 13:
                    resultDescription = "Volume is too large";
                    break;
                case 14:
                    resultDescription = "Volume is not mounted";
                    break;
                case 15:
                    resultDescription = "Cluster size is too small";
                    break;
                case 16:
                    resultDescription = "Cluster size is too large";
                    break;
                case 17:
                    resultDescription = "Cluster size is beyond 32 bits";
                    break;
                case 18:
                    resultDescription = "Unknown error";
                    break;
            }

            // Every nonzero code ends here, so callers see a failure only as a plain Exception
            // whose message carries the code and its text.
            throw new Exception(string.Format("Format Exception. Error {0} - {1}.", result, resultDescription));
        }

        /// <summary>
        /// Runs the query at once. Each volume keeps its own ManagementObject for a later Format call.
        /// </summary>
        public static IEnumerable<Win32Volume> GetWin32Volumes()
        {
            using var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Volume");

            // DeviceId reads the WMI field "DeviceID", while the other fields use nameof, so their
            // C# names must match the WMI names. DriveType is unboxed to a non-nullable uint, so a
            // null value throws and stops the whole enumeration.
            return searcher.Get().Cast<ManagementObject>().Select(volumeObject => new Win32Volume
            {
                _managementObject = volumeObject,
                WmiPath = volumeObject.Path.Path,
                DeviceId = (string)GetPropertyOrDefault(volumeObject, "DeviceID", null),
                DriveLetter = (string)GetPropertyOrDefault(volumeObject, nameof(DriveLetter), null),
                FileSystem = (string)GetPropertyOrDefault(volumeObject, nameof(FileSystem), null),
                Capacity = (ulong?)GetPropertyOrDefault(volumeObject, nameof(Capacity), null),
                FreeSpace = (ulong?)GetPropertyOrDefault(volumeObject, nameof(FreeSpace), null),
                DriveType = (uint)GetPropertyOrDefault(volumeObject, nameof(DriveType), null)
            }).ToList();
        }
    }
}

/*
 * Lists WMI volumes whose DriveType is 3 or 2 and copies their capacity, free space, drive type
 * and drive letter onto the telemetry. Volumes without a letter get an empty string instead of
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientApp.Dto;
using TestSuite.Wmi;

namespace TeltaNia.Collectors
{
    internal class VolumeCollector : ICollector
    {
        public void Collect(TelemetryDto data)
        {
            data.Volumes = GetVolumesInfo().ToList();
        }

        private IEnumerable<VolumeDto> GetVolumesInfo()
        {
            var driveTypes = new List<uint> { 3, 2 };
            var volumes = Win32Volume.GetWin32Volumes().Where(x=>driveTypes.Contains(x.DriveType));
            foreach (var volume in volumes)
            {
                yield return new VolumeDto
                {
                    Capacity = volume.Capacity,
                    FreeSpace = volume.FreeSpace,
                    DriveLetter = volume.DriveLetter ?? String.Empty,
                    DriveType = volume.DriveType
                };
            }
        }
    }
}

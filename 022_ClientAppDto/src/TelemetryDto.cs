/*
 * Plain settable record with no logic: machine-wide usage totals, timestamps, client version and
 * OS details, plus lists of disks, screens, volumes and ranked processes built from the nested
 * OsInfoDto, PhysicalDiskDto, ScreenInfoDto and VolumeDto records.
 */
using System.Collections.Generic;

namespace ClientApp.Dto
{
    /// <summary>
    /// The record the collectors share; each collector fills its own fields.
    /// </summary>
    public class TelemetryDto
    {
        public string Location { get; set; }

        public double TotalRamUtilization { get; set; }

        public long InstallationTimestamp { get; set; }

        public long DataSendTimestamp { get; set; }

        public string ClientVersion { get; set; }

        public OsInfoDto OsInfo { get; set; }

        public double TotalGpusUtilization { get; set; }

        public double TotalProcessorTime { get; set; }

        public long TotalDiskTime { get; set; }

        public long TotalDiskReadInKB { get; set; }

        public long TotalDiskWriteInKB { get; set; }

        public long TotalDataReceivedInKB { get; set; }

        public long TotalDataSentInKB { get; set; }

        public long TotalAvgDiskQueueLength { get; set; }

        /// <summary>
        /// PhysicalDisks, ScreenSizes, Volumes and OsInfo start as null until a collector assigns
        /// them; ProcessesRanked is the only member created up front.
        /// </summary>
        public List<PhysicalDiskDto> PhysicalDisks { get; set; }

        public double Applications { get; set; }

        public double BackgroundProcesses { get; set; }

        public double TotalApplications { get; set; }

        /// <summary>
        /// Exists from the start: the processes collector appends to it.
        /// </summary>
        public List<string> ProcessesRanked { get; set; } = new List<string>();

        public List<ScreenInfoDto> ScreenSizes { get; set; }

        public List<VolumeDto> Volumes { get; set; }
    }
}

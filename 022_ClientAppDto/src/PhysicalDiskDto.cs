using System.Collections.Generic;

namespace ClientApp.Dto
{
    public class PhysicalDiskDto
    {
        public string Model { get; set; }

        public string SerialNumber { get; set; }

        public string FwVersion { get; set; }

        public string Interface { get; set; }

        public string NvmeVersion { get; set; }

        public StorageControllerDto Controller { get; set; }

        public List<PartitionDto> Partitions { get; set; }

        /// <summary>
        /// Base64 of the firmware telemetry log page, or empty.
        /// </summary>
        public string FwTelemetry { get; set; }

        /// <summary>
        /// The host memory controller status name, or "NO_DATA".
        /// </summary>
        public string HmcStatus { get; set; }
    }
}

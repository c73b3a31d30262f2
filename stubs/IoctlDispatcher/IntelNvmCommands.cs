// A stand-in for the maker's driver-command library (IoctlDispatcher), which can't be had:
// only what the telemetry collectors use.
using IoctlDispatcher.DriverTypes.Nvm;

namespace IoctlDispatcher.SrbControlCodes.IntelNvm
{
    /// <summary>
    /// Reads a telemetry log page; after sending, OutBuffer.LogPage.Buffer holds it.
    /// </summary>
    public class NvmePassThroughCommandQueryGetLogPageTelemetry
    {
        public NvmePassThroughCommandQueryGetLogPageTelemetry(ScsiAddress address, byte telemetryIdentifier)
        {
        }

        public LogPageOutBuffer OutBuffer { get; } = new LogPageOutBuffer();

        public class LogPageOutBuffer
        {
            public LogPage LogPage { get; } = new LogPage();
        }

        public class LogPage
        {
            public byte[] Buffer { get; set; }
        }
    }

    /// <summary>
    /// Reads the host memory controller status; after sending, OutBuffer.HmcStatus.Status holds it.
    /// </summary>
    public class NvmePassThroughHmcGetStatus
    {
        public NvmePassThroughHmcGetStatus(ScsiAddress address)
        {
        }

        public HmcStatusOutBuffer OutBuffer { get; } = new HmcStatusOutBuffer();

        public class HmcStatusOutBuffer
        {
            public HmcStatusData HmcStatus { get; } = new HmcStatusData();
        }

        public class HmcStatusData
        {
            public HMC_STATUS Status { get; set; }
        }
    }
}

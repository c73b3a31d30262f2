// A stand-in for the maker's driver-command library (IoctlDispatcher), which can't be had:
// only what the telemetry collectors use.
namespace IoctlDispatcher.DriverTypes.Dictionary
{
    public enum DICTIONARY_CONTROLLER_TYPE
    {
        DICTIONARY_CONTROLLER_TYPE_SCSI
    }
}

namespace IoctlDispatcher.DriverTypes.Nvm
{
    public enum NVME_PASS_THROUGH_TELEMETRY_IDENTIFIER : byte
    {
        NVME_PASS_THROUGH_TELEMETRY_IDENTIFIER_FW
    }

    /// <summary>
    /// The host memory controller status a drive reports.
    /// </summary>
    public enum HMC_STATUS
    {
        HMC_STATUS_UNKNOWN
    }
}

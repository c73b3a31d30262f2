/*
 * Telemetry feature: callers set SaveFile and HostInitiated, while only subclasses can set
 * DataOutput.
 */
namespace ManagedTDK.Interfaces
{

    public abstract class TelemetryBase : FeatureBase
    {
        // Properties
        #region Properties
        public string SaveFile { get; set; }
        public string DataOutput { get; protected set; }

        public abstract bool HostInitiated { set; } 

        #endregion


    }
}

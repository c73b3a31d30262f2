/*
 * Scan feature; subclasses implement a readable and writable FastScan switch.
 */
namespace ManagedTDK.Interfaces
{
    public abstract class ScanBase : FeatureBase
    {
        public abstract bool FastScan { get; set; }
    }
}

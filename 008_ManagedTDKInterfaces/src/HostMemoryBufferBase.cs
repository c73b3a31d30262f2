/*
 * Feature base whose subclasses report host memory buffer support, enabled state and size.
 */
namespace ManagedTDK.Interfaces
{
    public abstract class HostMemoryBufferBase : FeatureBase
    {
        public abstract bool IsSupported { get; }
        public abstract bool IsEnabled { get; }
        public abstract uint Size { get; }
    }
}

/*
 * Secure erase feature; subclasses supply the IDevice it refers to.
 */
namespace ManagedTDK.Interfaces
{
    public abstract class SecureEraseBase : FeatureBase
    {
        public abstract IDevice Device { get; }
    }
}

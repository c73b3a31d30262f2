/*
 * Target architectures. The value any is zero and the default; x86 is 1, up to arm64 at 5.
 */
namespace SetupCore.Interfaces.Inf
{
    public enum InfTargetOsArch
    {
        any = 0,
        x86,
        ia64,
        amd64,
        arm,
        arm64,
    }
}

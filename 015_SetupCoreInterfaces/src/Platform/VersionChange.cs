/*
 * The kind of version change. Unknown is zero, then come Upgrade, Downgrade and Clean.
 */
namespace SetupCore.Interfaces.Platform
{
    public enum VersionChange
    {
        Unknown,
        Upgrade,
        Downgrade,
        Clean
    }
}

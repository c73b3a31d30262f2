/*
 * Target OS requirements from an INF. Every member except Architecture is nullable, so each may be
 * absent.
 */
namespace SetupCore.Interfaces.Inf
{
    public interface IInfTargetOsVersion
    {
        InfTargetOsArch Architecture { get; }

        int? BuildNumber { get; }

        int? MajorVersion { get; }

        int? MinorVersion { get; }

        int? ProductType { get; }

        int? SuiteMask { get; }
    }
}

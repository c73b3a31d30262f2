/*
 * Holds the installed and online packages, the update status, and the app installer and MSIX URLs.
 */
namespace Domain.Interfaces
{
    public interface IToolkitUpdateEntity
    {
        IMsixPackageEntity CurrentPackage { get; }
        IMsixPackageEntity OnlinePackage { get; }
        ToolkitUpdateStatus UpdateStatus { get; }
        string AppInstallerUrl { get; }
        string MsixUrl { get; }
    }
}

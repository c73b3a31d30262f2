/*
 * Describes an application update check: the installed package, the package found online, the
 * resulting status, and the App Installer and MSIX URLs. Each value is stored as given and has no
 * setter here.
 */
using Domain.Interfaces;

namespace Domain.Entities
{
    public class ToolkitUpdateEntity : IToolkitUpdateEntity
    {
        public ToolkitUpdateEntity(IMsixPackageEntity currentPackage, IMsixPackageEntity onlinePackage, ToolkitUpdateStatus updateStatus, string appInstallerUrl, string msixUrl)
        {
            CurrentPackage = currentPackage;
            OnlinePackage = onlinePackage;
            UpdateStatus = updateStatus;
            AppInstallerUrl = appInstallerUrl;
            MsixUrl = msixUrl;
        }

        public IMsixPackageEntity CurrentPackage { get; }
        public IMsixPackageEntity OnlinePackage { get; }
        public ToolkitUpdateStatus UpdateStatus { get; }
        public string AppInstallerUrl { get; }
        public string MsixUrl { get; }
    }
}

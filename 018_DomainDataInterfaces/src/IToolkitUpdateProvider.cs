using System;
using System.Threading.Tasks;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Installs the application's update package and launches an installed package.
    /// </summary>
    public interface IToolkitUpdateProvider
    {
        Task<IToolkitUpdateResult> InstallUpdate();
        Task<bool> LaunchApplication(string packageName, string publisher, Version version);
    }
}

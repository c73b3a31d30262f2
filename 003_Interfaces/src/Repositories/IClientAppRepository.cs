/*
 * Holds one IClientAppPackage and loads bundles from an ISecureDirectory.
 */
using SetupCore.Interfaces;

namespace Interfaces.Repositories
{
    public interface IClientAppRepository
    {
        IClientAppPackage ClientAppPackage { get; }

        void LoadBundles(ISecureDirectory secureDirectory);
    }
}

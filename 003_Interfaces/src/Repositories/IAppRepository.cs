/*
 * Holds one IAppPackage and loads bundles from an ISecureDirectory.
 */
using SetupCore.Interfaces;

namespace Interfaces.Repositories
{
    public interface IAppRepository
    {
        IAppPackage AppPackage { get; }

        void LoadBundles(ISecureDirectory secureDirectory);
    }
}

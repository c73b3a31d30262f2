/*
 * Holds one IDriverPackage, named Drivers, and loads packages from an ISecureDirectory.
 */
using SetupCore.Interfaces;

namespace Interfaces.Repositories
{
    public interface IDriverRepository
    {
        IDriverPackage Drivers { get; }

        void LoadPackages(ISecureDirectory secureDirectory);
    }
}

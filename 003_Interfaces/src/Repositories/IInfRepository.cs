/*
 * Loads from an IDriverRepository and exposes one IInfDocument, NvmeMpDocument.
 */
using SetupCore.Interfaces.Inf;

namespace Interfaces.Repositories
{
    public interface IInfRepository
    {
        IInfDocument NvmeMpDocument { get; }

        void Load(IDriverRepository driverBundles);
    }
}

/*
 * Checks a parsed INF document against the machine. It tells whether the document can be
 * installed, which devices it matches or misses, and answers UnsupportedByInfLanberoDriveExists.
 */
using SetupCore.Interfaces.Hardware;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.Inf
{
    public interface IInfChecker
    {
        Task<bool> CanBeInstalledAsync(IInfDocument document);

        bool CanBeInstalled(IInfDocument document);

        IEnumerable<IDevice> GetInfMatchingDevices(IInfDocument document);

        Task<bool> UnsupportedByInfLanberoDriveExists(IInfDocument document);

        Task<IEnumerable<IDevice>> GetNotMatchedByInfDevices(IInfDocument document);
    }
}

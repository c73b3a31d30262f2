/*
 * Runs setup for an IConfig asynchronously, returning an ISetupResult and raising integer progress
 * through ProgressChanged.
 */
using System;
using System.Threading.Tasks;
using Interfaces.Config;
using Interfaces.SetupProcedures;

namespace Interfaces
{
    public interface ISetupModel
    {
        event EventHandler<int> ProgressChanged;

        Task<ISetupResult> RunSetup(IConfig config);
    }
}

/*
 * One setup step run asynchronously, reporting integer progress and returning an ISetupResult.
 */
using SetupCore.Interfaces;
using System;
using System.Threading.Tasks;

namespace Interfaces.SetupProcedures
{
    public interface ISetupProcedure
    {
        Task<ISetupResult> RunSetup(IProgress<int> progress);
    }
}

/*
 * A setup procedure that also carries a settable ClientAppPath.
 */
namespace Interfaces.SetupProcedures
{
    public interface IClientAppSetupProcedure: ISetupProcedure
    {
        string ClientAppPath { get; set; }
    }
}

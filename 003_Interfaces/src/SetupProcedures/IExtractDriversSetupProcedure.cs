/*
 * A setup procedure that also carries a settable DestinationRootDirectory.
 */
namespace Interfaces.SetupProcedures
{
    public interface IExtractDriversSetupProcedure: ISetupProcedure
    {
        string DestinationRootDirectory { get; set; }
    }
}

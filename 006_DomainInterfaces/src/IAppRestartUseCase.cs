/*
 * Registers a restart command line with combined flags, returning success and an unsigned result
 * code through outcome.
 */
namespace Domain.Interfaces
{
    public interface IAppRestartUseCase
    {
        bool RegisterAppRestart(string pwzCommandLine, AppRestartFlags dwFlags, out uint outcome);
    }
}

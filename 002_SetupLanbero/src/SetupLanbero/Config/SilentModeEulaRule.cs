using Interfaces.Config;
using SetupCore;
using SetupCore.Interfaces;

namespace SetupLanbero.Config
{
    /// <summary>
    /// A silent setup shows no licence, so it runs only when the EULA was accepted on the command
    /// line.
    /// </summary>
    public class SilentModeEulaRule : IConfigValidationRule
    {
        public void Validate(IConfig config)
        {
            if (config.SilentMode && !config.EulaAccepted)
            {
                throw new SetupException(InternalErrorCode.Setup_Eula_Not_Accepted, "Silent mode requires the EULA to be accepted");
            }
        }
    }
}

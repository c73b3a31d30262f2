using Interfaces.Config;
using SetupCore;
using SetupCore.Interfaces;

namespace SetupLanbero.Config
{
    /// <summary>
    /// Only the driver and only the app exclude each other.
    /// </summary>
    public class OnlyDriverOrOnlyAppRule : IConfigValidationRule
    {
        public void Validate(IConfig config)
        {
            if (config.OnlyDriver && config.OnlyApp)
            {
                throw new SetupException(InternalErrorCode.CommandLineParser_ValidationFailed, "Only driver and only app cannot be used together");
            }
        }
    }
}

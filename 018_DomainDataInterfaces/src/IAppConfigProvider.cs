using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The application's configuration values, as text.
    /// </summary>
    public interface IAppConfigProvider
    {
        string GetAppConfigValue(AppConfigKeys key);
    }
}

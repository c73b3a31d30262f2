/*
 * Setup modes with fixed values 0 to 5; IConfig.SetupMode holds one.
 */
namespace Interfaces
{
    public enum SetupMode
    {
        Help = 0,
        InstallDrivers = 1,
        ClientAppInstallation = 2,
        InstallApp = 3,
        ExtractDrivers = 4,
        FullInstallation = 5,
    }
}

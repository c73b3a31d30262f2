/*
 * Installs a driver from a path, returning an integer code and a reboot flag.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public interface INativeDriverInstaller
    {
        int InstallDriver(string path, bool forceOnDevice, out bool needReboot);
    }
}

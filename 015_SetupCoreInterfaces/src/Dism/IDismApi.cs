/*
 * Declares the DISM calls. The API is initialized with a log level and log file, then unloaded.
 * Images are mounted or unmounted at a path, sessions open on a mounted path, and drivers are
 * added through a session.
 */
namespace SetupCore.Interfaces.Dism
{
    public interface IDismApi
    {
        void AddDriver(IDismSession session, string driverPath, bool forceUnsigned);

        void CloseSession(IDismSession session);

        void Initialize(DismLogLevel logLevel, string logFilePath);

        void Unload();

        void MountImage(string imageFilePath, string mountPath, uint imageIndex, DismProgressCallback progressCallback);

        IDismSession OpenSession(string mountPath);

        void UnmountImage(string mountPath, bool commitChanges);

        void UnmountImage(string mountPath, bool commitChanges, DismProgressCallback progressCallback);
    }
}

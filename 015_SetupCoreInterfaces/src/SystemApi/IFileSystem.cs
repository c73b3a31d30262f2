/*
 * Groups the directory, file and path wrappers, and adds a symlink-deleting call.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public interface IFileSystem
    {
        IDirectory Directory { get; }

        IFile File { get; }

        IPath Path { get; }

        void DeleteIfSymlink(string filePath);
    }
}

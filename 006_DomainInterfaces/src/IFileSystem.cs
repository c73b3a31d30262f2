/*
 * Groups file, directory and path operations behind one interface, covering copies, deletes,
 * existence checks, reads, zip extraction, creation with access control and path helpers.
 */
using System.IO;
using System.Security.AccessControl;

namespace Domain.Interfaces
{
    public interface IFileSystem
    {
        void DeleteIfSymlink(string filePath);
        void CopyFile(string sourceFileName, string destFileName, bool overwrite);
        void DeleteFile(string path);
        bool FileExists(string path);
        string[] ReadAllFileLines(string path);
        void ExtractFromZipFile(string archiverFileName, string destinationPath);
        Stream FileOpenStream(string path, FileMode mode, FileAccess access, FileShare share);
        /// <summary>
        /// Creates a file with an explicit buffer size, options and access-control security,
        /// returning the open FileStream.
        /// </summary>
        FileStream FileCreate(string path, int bufferSize, FileOptions options, FileSecurity fileSecurity);
        DirectoryInfo CreateDirectory(string path);
        /// <summary>
        /// This overload applies directory security at creation, while SetDirectoryAccessControl
        /// changes the security of an existing directory.
        /// </summary>
        DirectoryInfo CreateDirectory(string directoryPath, DirectorySecurity directorySecurity);
        void DeleteDirectory(string path, bool recursive);
        bool DirectoryExists(string path);
        void SetDirectoryAccessControl(string dir, DirectorySecurity directorySecurity);
        /// <summary>
        /// The params array lets callers pass any number of path segments.
        /// </summary>
        string CombinePaths(params string[] paths);
        string GetDirectoryName(string path);
        string GetTempPath();
        string GetPathRoot(string path);
        string GetRandomFileName();
        string GetFullPath(string path);
        string GetFileName(string path);
        string GetFileNameWithoutExtension(string path);
        string ReadAllText(string path);
        string PackageInstalledDirectory();
    }
}

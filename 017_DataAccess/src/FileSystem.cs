/*
 * Puts System.IO file, directory, path, access-control and zip calls behind IFileSystem. Most
 * members pass their arguments unchanged to one framework call and let its exceptions through.
 * DeleteIfSymlink is the method with logic of its own: it asks the injected factory for a fresh
 * info wrapper, checks existence and the reparse-point attribute, and then deletes.
 * PackageInstalledDirectory reads the packaged app's install location, which needs the process to
 * run with package identity.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// File, directory, path and zip operations over System.IO.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        /// <summary>
        /// Builds the wrapper that DeleteIfSymlink inspects; it is not null-checked.
        /// </summary>
        private readonly Func<string, IFileSystemInfoWrapper> _fileSystemInfoCreator;

        public FileSystem(Func<string, IFileSystemInfoWrapper> fileSystemInfoCreator)
        {
            _fileSystemInfoCreator = fileSystemInfoCreator;
        }

        /// <summary>
        /// ReparsePoint covers symbolic links and junctions. File.Delete removes the link itself,
        /// not its target.
        /// </summary>
        public void DeleteIfSymlink(string filePath)
        {
            var fileInfo = _fileSystemInfoCreator(filePath);
            // Exists is checked first so a missing path never reaches File.Delete; a regular file
            // or folder is left in place.
            if (fileInfo.Exists && fileInfo.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                File.Delete(filePath);
            }
        }

        public void CopyFile(string sourceFileName, string destFileName, bool overwrite) => File.Copy(sourceFileName, destFileName, overwrite);

        public void DeleteFile(string path) => File.Delete(path);

        public bool FileExists(string path) => File.Exists(path);

        public string[] ReadAllFileLines(string path) => File.ReadAllLines(path);

        /// <summary>
        /// The two-argument ExtractToDirectory does not overwrite, so a file that already exists at
        /// the destination raises IOException.
        /// </summary>
        public void ExtractFromZipFile(string archiverFileName, string destinationPath) => ZipFile.ExtractToDirectory(archiverFileName, destinationPath);

        public Stream FileOpenStream(string path, FileMode mode, FileAccess access, FileShare share) => File.Open(path, mode, access, share);

        /// <summary>
        /// Always uses FileMode.Create, FullControl rights and no sharing: an existing file is
        /// truncated, and no other handle can open it while this stream is open.
        /// </summary>
        public FileStream FileCreate(string path, int bufferSize, FileOptions options, FileSecurity fileSecurity) =>
            new FileInfo(path).Create(FileMode.Create, FileSystemRights.FullControl, FileShare.None, bufferSize, options, fileSecurity);

        public DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);

        /// <summary>
        /// Uses the FileSystemAclExtensions method on DirectorySecurity, so the directory is
        /// created with the given security already applied.
        /// </summary>
        public DirectoryInfo CreateDirectory(string directoryPath, DirectorySecurity directorySecurity) => directorySecurity.CreateDirectory(directoryPath);

        /// <summary>
        /// With recursive false, a directory that is not empty throws IOException.
        /// </summary>
        public void DeleteDirectory(string path, bool recursive) => Directory.Delete(path, recursive);

        public bool DirectoryExists(string path) => Directory.Exists(path);

        /// <summary>
        /// Applies the given descriptor to the existing directory.
        /// </summary>
        public void SetDirectoryAccessControl(string dir, DirectorySecurity directorySecurity) => new DirectoryInfo(dir).SetAccessControl(directorySecurity);

        public string CombinePaths(params string[] paths) => Path.Combine(paths);

        public string GetDirectoryName(string path) => Path.GetDirectoryName(path);

        public string GetTempPath() => Path.GetTempPath();

        public string GetPathRoot(string path) => Path.GetPathRoot(path);

        /// <summary>
        /// Only makes up a name; no file is created.
        /// </summary>
        public string GetRandomFileName() => Path.GetRandomFileName();

        public string GetFullPath(string path) => Path.GetFullPath(path);

        public string GetFileName(string path) => Path.GetFileName(path);

        public string GetFileNameWithoutExtension(string path) => Path.GetFileNameWithoutExtension(path);

        public string ReadAllText(string path) => File.ReadAllText(path);

        /// <summary>
        /// The folder the application package is installed in.
        /// </summary>
        public string PackageInstalledDirectory() => Windows.ApplicationModel.Package.Current.InstalledLocation.Path;
    }
}

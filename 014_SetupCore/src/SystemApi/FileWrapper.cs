/*
 * Implements IFile as thin calls into System.IO and ZipFile, and adds an overload that creates a
 * file with a given access list passed along in the create call.
 */
using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class FileWrapper : IFile
    {
        public void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }

        public FileStream Create(
            string path,
            int bufferSize,
            FileOptions options,
            FileSecurity fileSecurity)
        {
            FileInfo fileInfo = new FileInfo(path);
            // FileMode.Create overwrites an existing file. The stream is opened with full rights
            // and shared for reading and writing, and it belongs to the caller, who must dispose
            // it.
            return fileInfo.Create(
                FileMode.Create,
                FileSystemRights.FullControl,
                FileShare.ReadWrite,
                bufferSize,
                options,
                fileSecurity);
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public void ExtractFromZip(string archiveFilePath, string destinationPath)
        {
            // This overload throws if a file being extracted already exists in destinationPath.
            ZipFile.ExtractToDirectory(archiveFilePath, destinationPath);
        }

        public string[] ReadAllLines(string path)
        {
            return File.ReadAllLines(path);
        }

        public Stream OpenStream(string path, FileMode mode, FileAccess access, FileShare share)
        {
            // The caller owns the returned stream and must dispose it.
            return new FileStream(path, mode, access, share);
        }

        public void Move(string path, string newFileName)
        {
            // Throws if newFileName already exists.
            File.Move(path, newFileName);
        }
    }
}

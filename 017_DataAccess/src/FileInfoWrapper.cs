using System.IO;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Name, folder and size of one file or folder path. Each read asks the file system again.
    /// </summary>
    public class FileInfoWrapper : IFileInfoWrapper
    {
        private readonly string _path;

        public FileInfoWrapper(string path)
        {
            _path = path;
        }

        public string FileName => Path.GetFileName(_path);

        public string DirectoryName => Path.GetDirectoryName(_path);

        /// <summary>
        /// Throws FileNotFoundException when no file is at the path.
        /// </summary>
        public long FileSize => new FileInfo(_path).Length;
    }
}

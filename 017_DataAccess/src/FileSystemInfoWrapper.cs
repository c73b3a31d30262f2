/*
 * Wraps one FileSystemInfo and exposes the existence and attributes that
 * FileSystem.DeleteIfSymlink checks, along with its extension. A separately supplied
 * FileInfoWrapper gives the name and size.
 */
using System.IO;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Existence, attributes and extension of one path, with its name and size through
    /// FileInfoWrapper.
    /// </summary>
    public class FileSystemInfoWrapper : IFileSystemInfoWrapper
    {
        private readonly FileSystemInfo _fileSystemInfo;

        public FileSystemInfoWrapper(FileSystemInfo fileSystemInfo, IFileInfoWrapper fileInfoWrapper)
        {
            _fileSystemInfo = fileSystemInfo;
            FileInfoWrapper = fileInfoWrapper;
        }

        public bool Exists
        {
            get
            {
                // Refresh discards the cached state, so each read reflects the disk now; without
                // it, Exists would keep the value from the first read.
                _fileSystemInfo.Refresh();
                return _fileSystemInfo.Exists;
            }
        }

        public FileAttributes Attributes
        {
            get
            {
                // Refreshed for the same reason, so a link created or removed since the last read
                // is seen.
                _fileSystemInfo.Refresh();
                return _fileSystemInfo.Attributes;
            }
        }

        public IFileInfoWrapper FileInfoWrapper { get; }

        /// <summary>
        /// Taken from the path text, so no refresh is needed.
        /// </summary>
        public string Extenstion => _fileSystemInfo.Extension;
    }
}

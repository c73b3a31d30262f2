/*
 * Exposes one file's existence and attributes through IFileInfo. FileInfo caches its state on
 * first read and this wrapper never refreshes it, so later changes on disk are not seen.
 */
using System.IO;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class FileInfoWrapper : IFileInfo
    {
        private FileInfo _fileInfo;

        public FileInfoWrapper(string fileName)
        {
            _fileInfo = new FileInfo(fileName);
        }

        public bool Exists => _fileInfo.Exists;

        public FileAttributes Attributes
        {
            set => _fileInfo.Attributes = value;
            get => _fileInfo.Attributes;
        }
    }
}

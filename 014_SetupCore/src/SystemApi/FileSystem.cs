/*
 * Bundles the file, directory and path wrappers behind IFileSystem. The wrappers are static, so
 * every FileSystem instance shares them. DeleteIfSymlink deletes any path whose attributes carry
 * ReparsePoint, which covers symbolic links, junctions and other reparse points alike, and leaves
 * a missing path alone.
 */
using System.IO;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class FileSystem : IFileSystem
    {
        private static readonly FileWrapper _fileWrapper = new FileWrapper();
        private static readonly DirectoryWrapper _directoryWrapper = new DirectoryWrapper();
        private static readonly PathWrapper _pathWrapper = new PathWrapper();

        public IFile File => _fileWrapper;
        public IDirectory Directory => _directoryWrapper;
        public IPath Path => _pathWrapper;

        public void DeleteIfSymlink(string filePath)
        {
            IFileInfo fileInfo = new FileInfoWrapper(filePath);
            if (fileInfo.Exists && fileInfo.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                File.Delete(filePath);
            }
        }
    }
}

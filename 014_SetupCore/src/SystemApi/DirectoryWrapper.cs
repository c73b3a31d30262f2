/*
 * Implements IDirectory by passing each call straight to System.IO's Directory or DirectoryInfo,
 * so code written against IDirectory runs on the real file system.
 */
using System.IO;
using System.Security.AccessControl;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class DirectoryWrapper : IDirectory
    {
        public DirectoryInfo CreateDirectory(string path)
        {
            return Directory.CreateDirectory(path);
        }

        public DirectoryInfo CreateDirectory(string directoryPath, DirectorySecurity directorySecurity)
        {
            // Directory.CreateDirectory returns an existing directory without error, so for an
            // existing path this call only replaces its access list.
            DirectoryInfo directoryInfo = Directory.CreateDirectory(directoryPath);
            directoryInfo.SetAccessControl(directorySecurity);
            return directoryInfo;
        }

        public void Delete(string path, bool recursive)
        {
            Directory.Delete(path, recursive);
        }

        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public string[] GetFiles(string path)
        {
           // Returns only the files directly inside path, not those in subdirectories, each
           // prefixed with the given path.
           return Directory.GetFiles(path);
        }

        public void SetAccessControl(string dir, DirectorySecurity directorySecurity)
        {
            new DirectoryInfo(dir).SetAccessControl(directorySecurity);
        }

        public DirectorySecurity GetAccessControl(string dirPath)
        {
            return new DirectoryInfo(dirPath).GetAccessControl();
        }

        public DirectoryInfo GetParent(string dirPath)
        {
            // Returns null when dirPath is a root.
            return Directory.GetParent(dirPath);
        }
    }
}

/*
 * Directory operations behind an interface: create with or without a DirectorySecurity, delete
 * with optional recursion, check existence, list files, read or apply access control, and get the
 * parent.
 */
using System.IO;
using System.Security.AccessControl;

namespace SetupCore.Interfaces.SystemApi
{
    public interface IDirectory
    {
        DirectoryInfo CreateDirectory(string path);

        DirectoryInfo CreateDirectory(string directoryPath, DirectorySecurity directorySecurity);

        void Delete(string path, bool recursive);

        bool Exists(string path);

        string[] GetFiles(string path);

        void SetAccessControl(string dir, DirectorySecurity directorySecurity);

        DirectorySecurity GetAccessControl(string dir);

        DirectoryInfo GetParent(string dir);
    }
}

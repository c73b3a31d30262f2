/*
 * Gives files and directories access lists that grant full control only to the built-in
 * Administrators group and LocalSystem, with inheritance from the parent switched off.
 * SecureConfig builds those rules and can rewrite the access list of an existing path.
 * SecureDirectory and SecureFile create or reuse a path in their constructors, apply the rules
 * there, and delete the path again in Dispose. Failures are wrapped in SetupException with a
 * specific InternalErrorCode, sometimes twice when a private helper has already wrapped them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore
{
    public abstract class SecureConfig
    {
        /// <summary>
        /// Lists the accounts that receive full control; the directory and file rule builders each
        /// yield one rule per entry, in this order.
        /// </summary>
        private static readonly WellKnownSidType[] WellKnownSidTypes = {
            WellKnownSidType.BuiltinAdministratorsSid,
            WellKnownSidType.LocalSystemSid,
        };

        public void SetAccessRulesForDirectory(string dirPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
            // Captured before protection changes, so it still lists both explicit and inherited
            // rules; the identities found here are the ones purged below.
            AuthorizationRuleCollection authorizationRuleCollection =
                directorySecurity.GetAccessRules(true, true, typeof(NTAccount));
            // Turns inheritance off, and the false argument drops the inherited rules instead of
            // copying them in as explicit ones.
            directorySecurity.SetAccessRuleProtection(true, false);
            foreach (FileSystemAccessRule fileSystemAccessRule in authorizationRuleCollection)
            {
                // Removes every explicit rule for that identity, so after the loop only the admin
                // rules added next remain.
                directorySecurity.PurgeAccessRules(fileSystemAccessRule.IdentityReference);
            }

            foreach (FileSystemAccessRule fileSystemAccessRule in CreateAdminAccessRulesForDirectory())
            {
                directorySecurity.AddAccessRule(fileSystemAccessRule);
            }

            // Nothing reaches the disk before this call; until then directorySecurity is only an
            // in-memory copy.
            directoryInfo.SetAccessControl(directorySecurity);
        }

        public void SetAccessRulesForFile(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            FileSecurity fileSecurity = fileInfo.GetAccessControl();
            AuthorizationRuleCollection authorizationRuleCollection = fileSecurity.GetAccessRules(true, true, typeof(NTAccount));
            fileSecurity.SetAccessRuleProtection(true, false);
            foreach (FileSystemAccessRule fileSystemAccessRule in authorizationRuleCollection)
            {
                fileSecurity.PurgeAccessRules(fileSystemAccessRule.IdentityReference);
            }
            foreach (FileSystemAccessRule fileSystemAccessRule in CreateAdminAccessRulesForFile())
            {
                fileSecurity.AddAccessRule(fileSystemAccessRule);
            }
            fileInfo.SetAccessControl(fileSecurity);
        }

        public IEnumerable<FileSystemAccessRule> CreateAdminAccessRulesForDirectory()
        {
            List<FileSystemAccessRule> accessRules = new List<FileSystemAccessRule>();
            foreach (WellKnownSidType wellKnownSidType in WellKnownSidTypes)
            {
                SecurityIdentifier account = new SecurityIdentifier(wellKnownSidType, null);
                // Container and object inheritance pass the same full-control entry down to child
                // folders and files.
                accessRules.Add(new FileSystemAccessRule(account.Translate(typeof(SecurityIdentifier)),
                                                         FileSystemRights.FullControl,
                                                         InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                         PropagationFlags.None,
                                                         AccessControlType.Allow));
            }

            return accessRules;
        }

        public IEnumerable<FileSystemAccessRule> CreateAdminAccessRulesForFile()
        {
            List<FileSystemAccessRule> accessRules = new List<FileSystemAccessRule>();
            foreach (WellKnownSidType wellKnownSidType in WellKnownSidTypes)
            {
                SecurityIdentifier account = new SecurityIdentifier(wellKnownSidType, null);
                // Files have no children, so these rules carry no inheritance flags.
                accessRules.Add(new FileSystemAccessRule(account.Translate(typeof(SecurityIdentifier)),
                    FileSystemRights.FullControl, AccessControlType.Allow));
            }

            return accessRules;
        }
    }

    /// <summary>
    /// Owns a directory with admin-only access, either a new randomly named one under the temp
    /// folder or a path the caller gives. Dispose deletes it recursively in both cases.
    /// </summary>
    public sealed class SecureDirectory : SecureConfig, ISecureDirectory
    {
        private readonly IFileSystem _fileSystem;

        public SecureDirectory(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
            CreateSecureTempDirectory();
        }

        /// <summary>
        /// An existing directory has its access list rewritten in place, and a missing one is
        /// created with the rules. DirectoryInfo stays null on this path. A SetupException from
        /// CreateSecureDirectory is wrapped a second time.
        /// </summary>
        public SecureDirectory(IFileSystem fileSystem, string dir)
        {
            _fileSystem = fileSystem;
            SecurePath = dir;
            try
            {
                if (!_fileSystem.Directory.Exists(dir))
                {
                    CreateSecureDirectory(dir);
                }
                else
                {
                    SetAccessRulesForDirectory(dir);
                }
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.SecureDirectory_CreatingSecureDirFailed, "Creating secure directory failed", ex);
            }
        }

        public string SecurePath { get; private set; }

        public DirectoryInfo DirectoryInfo { get; private set; }

        private void CreateSecureTempDirectory()
        {
            try
            {
                // Joins a random file name with the hex form of the current tick count's hash;
                // GetRandomFileName creates nothing on disk.
                string suffix = string.Format("{0}.{1:x}", _fileSystem.Path.GetRandomFileName(), DateTime.Now.Ticks.GetHashCode());
                string directoryPath = _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(), suffix));
                // A leftover directory with the same name is removed with its contents, so the new
                // one starts empty and carries only the admin rules.
                if (_fileSystem.Directory.Exists(directoryPath))
                {
                    _fileSystem.Directory.Delete(directoryPath, true);
                }

                // DirectoryInfo is assigned only here, so it is non-null only for temp
                // directories.
                DirectoryInfo = CreateSecureDirectory(directoryPath);
                SecurePath = DirectoryInfo.FullName;
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.SecureDirectory_CreatingTempDirFailed, "Creating secure directory failed", ex);
            }
        }

        private DirectoryInfo CreateSecureDirectory(string directoryPath)
        {
            try
            {
                // With DirectoryWrapper the folder is created first and the access list is applied
                // right after.
                return _fileSystem.Directory.CreateDirectory(directoryPath, CreateAdminDirectorySecurity());
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.SecureDirectory_CreatingSecureDirFailed, "Creating secure directory failed", ex);
            }
        }

        private DirectorySecurity CreateAdminDirectorySecurity()
        {
            DirectorySecurity systemSecurity = new DirectorySecurity();
            foreach (FileSystemAccessRule accessRule in CreateAdminAccessRulesForDirectory())
            {
                systemSecurity.AddAccessRule(accessRule);
            }

            return systemSecurity;
        }

        public void Dispose()
        {
            // Makes up to three delete attempts and pauses one second after each failure, the last
            // one included; a path that no longer exists counts as success.
            int retries = 3;
            Exception lastException = null;
            while (retries-- > 0)
            {
                try
                {
                    if (_fileSystem.Directory.Exists(SecurePath))
                    {
                        _fileSystem.Directory.Delete(SecurePath, true);
                    }
                }
                catch (Exception ex)
                {
                    lastException = ex;
                    Thread.Sleep(1000);
                    continue;
                }

                return;
            }

            // Reached only when all three attempts threw; lastException then holds the third
            // failure.
            throw new SetupException(InternalErrorCode.SecureDirectory_DeletingSecureDirFailed,
                                     "Disposing secure directory failed after retries. Path: " + SecurePath, lastException);
        }
    }

    /// <summary>
    /// Owns one file with admin-only access. The single-argument constructor leaves SecurePath
    /// null; Dispose then does nothing, because File.Exists returns false for null.
    /// </summary>
    public sealed class SecureFile : SecureConfig, ISecureFile
    {
        private readonly IFileSystem _fileSystem;

        public string SecurePath { get; private set; }

        public SecureFile(IFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        public SecureFile(IFileSystem fileSystem, string file)
        {
            _fileSystem = fileSystem;
            SecurePath = file;
            // Runs outside the try, so its exception reaches the caller unwrapped.
            file.ThrowOnNullOrEmpty(nameof(file));
            try
            {
                if (!_fileSystem.File.Exists(file))
                {
                    CreateSecureFile(file);
                }

                // Also runs on a file that was just created, so a new file and an existing one
                // both end with the same admin-only list and inheritance turned off.
                SetAccessRulesForFile(file);
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.SecureFile_CreatingSecureFileFailed, "Creating secure file failed", ex);
            }
        }

        private void CreateSecureFile(string filePath)
        {
            try
            {
                // Creates the file with the admin FileSecurity and closes the returned stream at
                // once, because only the file and its access list are needed.
                _fileSystem.File
                    .Create(filePath, 1024, FileOptions.None, CreateAdminFileSecurity())
                    .Close();

                // Deletes the path if it is a reparse point such as a symbolic link, rather than
                // keeping it.
                _fileSystem.DeleteIfSymlink(filePath);
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.SecureFile_CreatingSecureFileFailed, "Creating secure file failed", ex);
            }
        }

        private FileSecurity CreateAdminFileSecurity()
        {
            FileSecurity systemSecurity = new FileSecurity();
            foreach (FileSystemAccessRule accessRule in CreateAdminAccessRulesForFile())
            {
                systemSecurity.AddAccessRule(accessRule);
            }

            return systemSecurity;
        }

        public void Dispose()
        {
            try
            {
                if (_fileSystem.File.Exists(SecurePath))
                {
                    // Deletes only the file; unlike SecureDirectory.Dispose, there is no retry.
                    _fileSystem.File.Delete(SecurePath);
                }
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.SecureFile_DeletingSecureFileFailed, "Disposing secure file failed", ex);
            }
        }
    }
}

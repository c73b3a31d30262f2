using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// The size of a folder on disk: the lengths of all files under it, subfolders included.
    /// </summary>
    public class DirectoryInfoWrapper : IDirectoryInfoWrapper
    {
        private readonly string _path;
        private readonly ILogger _logger;

        public DirectoryInfoWrapper(string path, ILogger logger)
        {
            _path = path;
            _logger = logger;
        }

        /// <summary>
        /// Counted on a worker thread; files and folders that cannot be read are skipped. Null when
        /// the folder cannot be read at all.
        /// </summary>
        public Task<long?> GetDirectorySize()
        {
            return Task.Run<long?>(() =>
            {
                try
                {
                    var options = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true };
                    return new DirectoryInfo(_path).EnumerateFiles("*", options).Sum(file => file.Length);
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, $"Size of directory {_path} could not be read");
                    return null;
                }
            });
        }
    }
}

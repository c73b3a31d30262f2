/*
 * Gives the setup tests Windows-free pieces. Folder and file wrappers simply create or remember a
 * path. A hardware checker serves a fixed device list. A helper makes unique temporary folders and
 * a file logger writing into one of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Logging;
using SetupCore.SystemApi;
using SetupLanbero.Tools;
using SetupLanbero.Tools.Logging;

namespace Tests.Setup
{
    /// <summary>
    /// Test doubles for what faces Windows: the secure folder and file (Windows ACLs) and the
    /// hardware checker (WMI). The double hardware checker matches IDs as HardwareChecker does.
    /// </summary>
    public sealed class PlainDirectory : ISecureDirectory
    {
        /// <summary>
        /// Creates the folder at once, so code can write into it as soon as it gets the wrapper;
        /// Dispose has nothing to release.
        /// </summary>
        public PlainDirectory(string path)
        {
            DirectoryInfo = Directory.CreateDirectory(path);
            SecurePath = path;
        }

        public string SecurePath { get; }
        public DirectoryInfo DirectoryInfo { get; }
        public void Dispose() { }
    }

    public sealed class PlainFile : ISecureFile
    {
        public PlainFile(string path) => SecurePath = path;
        public string SecurePath { get; }
        public void Dispose() { }
    }

    public class HardwareCheckerDouble : IHardwareChecker
    {
        private readonly IEnumerable<IDevice> _devices;

        /// <summary>
        /// The params array becomes the device list as given; calling with no arguments yields no
        /// devices.
        /// </summary>
        public HardwareCheckerDouble(params IDevice[] devices) => _devices = devices;

        public Task<IEnumerable<IDevice>> GetDevicesAsync() => Task.FromResult(_devices);

        public Task<IEnumerable<IDevice>> GetMatchedDevicesAsync(IEnumerable<string> deviceIds) => Task.FromResult(GetMatchedDevices(deviceIds));

        /// <summary>
        /// A device matches when any hardware or compatible ID equals a requested ID. IDs are
        /// compared with default string equality, so case matters, and a null ID list counts as no
        /// match. ToList runs the query once, at call time.
        /// </summary>
        public IEnumerable<IDevice> GetMatchedDevices(IEnumerable<string> deviceIds) =>
            _devices.Where(d => d.HardwareIds?.Intersect(deviceIds).Any() == true || d.CompatibleIds?.Intersect(deviceIds).Any() == true).ToList();
    }

    public static class SetupTestEnvironment
    {
        public static string NewTempDirectory()
        {
            // A GUID subfolder under a shared root, so tests running side by side never share
            // files.
            var path = Path.Combine(Path.GetTempPath(), "setup-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The setup's own logger, writing into a temporary folder.
        /// </summary>
        public static Logger CreateLogger()
        {
            // Each logger gets its own folder; ArchiveAboveSize is 1024 * 1024, that is 1048576,
            // and the archive name adds .old to the log name.
            var config = new LoggerConfig
            {
                LogDirPath = NewTempDirectory(),
                LogFileName = Logger.DefaultLogFileName,
                ArchiveFileName = Logger.DefaultLogFileName + ".old",
                ArchiveAboveSize = 1024 * 1024
            };
            // Entries carry only level and message, and the logger reaches folders and files
            // through the plain wrappers.
            return new Logger(config, new ObjectDecoder(),
                new LogEntryFormatter(new[] { LogOutputField.LEVEL, LogOutputField.MESSAGE }),
                new FileSystem(), dir => new PlainDirectory(dir), file => new PlainFile(file));
        }
    }
}

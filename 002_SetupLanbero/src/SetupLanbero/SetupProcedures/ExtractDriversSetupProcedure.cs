/*
 * Copies the folder that DriverRepository unpacked into DestinationRootDirectory, keeping relative
 * subfolders and overwriting existing files. The caller sets DestinationRootDirectory before
 * RunSetup; with at least one file, a null one makes Path.Combine throw, which is caught like any
 * copy error and reported with the driver extract code.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Interfaces.Repositories;
using Interfaces.SetupProcedures;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.SetupProcedures
{
    /// <summary>
    /// Copies the extracted drivers, keeping their folders, into DestinationRootDirectory.
    /// </summary>
    public class ExtractDriversSetupProcedure : IExtractDriversSetupProcedure
    {
        private readonly ILogger _logger;
        private readonly IDriverRepository _driverRepository;

        public ExtractDriversSetupProcedure(ILogger logger, IDriverRepository driverRepository)
        {
            _logger = logger;
            _driverRepository = driverRepository;
        }

        public string DestinationRootDirectory { get; set; }

        public Task<ISetupResult> RunSetup(IProgress<int> progress)
        {
            // A null Drivers or a bundle without a driver zip both end here, before any file is
            // touched.
            if (_driverRepository.Drivers?.IsExtracted != true)
            {
                return Task.FromResult<ISetupResult>(SetupResult.Failure(InternalErrorCode.Setup_DriverNotExtracted));
            }

            var source = _driverRepository.Drivers.Path;
            try
            {
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    // E.g. source S\Drivers and file S\Drivers\x64\d.inf give
                    // DestinationRootDirectory\x64\d.inf.
                    var destination = Path.Combine(DestinationRootDirectory, Path.GetRelativePath(source, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    File.Copy(file, destination, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Copying the drivers to {DestinationRootDirectory} failed");
                return Task.FromResult<ISetupResult>(SetupResult.Failure(InternalErrorCode.DriverRepository_DriverExtractFailed));
            }

            // Reported only after every file was copied; an empty drivers folder copies nothing
            // and still succeeds.
            progress.Report(100);
            _logger.Info($"Drivers extracted to {DestinationRootDirectory}");
            return Task.FromResult<ISetupResult>(SetupResult.Success());
        }
    }
}

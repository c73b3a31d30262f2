/*
 * Unpacks the embedded driver zip into the secure directory and publishes it as Drivers, which
 * InfRepository, DriverSetupProcedure and ExtractDriversSetupProcedure read through IsExtracted
 * and Path. A missing zip is only logged as a warning, while a failed extraction throws.
 */
using System;
using Interfaces.EmbeddedResource;
using Interfaces.Repositories;
using SetupCore;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// Unpacks the bundle's driver zip. A bundle without one leaves Drivers not extracted, so the
    /// driver steps report Setup_DriverNotExtracted.
    /// </summary>
    public class DriverRepository : IDriverRepository
    {
        public const string DriversZipFileName = "Drivers.zip";
        private const string DriversName = "Drivers";

        private readonly IEmbeddedResourceExtractor _extractor;
        private readonly IFileSystem _fileSystem;
        private readonly ILogger _logger;

        public DriverRepository(IEmbeddedResourceExtractor extractor, IFileSystem fileSystem, ILogger logger)
        {
            _extractor = extractor;
            _fileSystem = fileSystem;
            _logger = logger;
        }

        public IDriverPackage Drivers { get; private set; }

        public void LoadPackages(ISecureDirectory secureDirectory)
        {
            var package = new DriverPackage(new EmbeddedResource.EmbeddedResource(BundleExtractor.BundlePrefix + DriversZipFileName))
            {
                Name = DriversName,
                ZipFileName = DriversZipFileName
            };
            // Published before the existence check, so even when the zip is absent or extraction
            // throws, Drivers is a package, with IsExtracted false and Path null.
            Drivers = package;

            if (!BundleExtractor.Exists(_extractor, DriversZipFileName))
            {
                _logger.Warn($"The bundle holds no {DriversZipFileName}");
                return;
            }

            // IsExtracted turns true only after Extract returned without throwing; any exception
            // is rethrown as a SetupException with the driver extract code.
            try
            {
                package.Path = BundleExtractor.Extract(_extractor, _fileSystem, secureDirectory, package.EmbeddedResource, DriversZipFileName, DriversName);
                package.IsExtracted = true;
                _logger.Info($"Drivers extracted to {package.Path}");
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.DriverRepository_DriverExtractFailed, "Extracting the drivers failed", ex);
            }
        }
    }
}

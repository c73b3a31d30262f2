/*
 * Unpacks the embedded client app zip into the secure directory through BundleExtractor and
 * publishes the package that ClientAppSetupProcedure copies from ClientAppTempPath into
 * ClientAppPath. LoadBundles has to run before that procedure is built, since its constructor
 * reads ClientAppPath once.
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
    /// Unpacks the bundle's telemetry client app zip. It is installed into Lanbero\ClientApp under
    /// the program files folder.
    /// </summary>
    public class ClientAppRepository : IClientAppRepository
    {
        public const string ClientAppZipFileName = "ClientApp.zip";
        private const string ClientAppName = "ClientApp";

        private readonly IEmbeddedResourceExtractor _extractor;
        private readonly IFileSystem _fileSystem;
        private readonly ILogger _logger;

        public ClientAppRepository(IEmbeddedResourceExtractor extractor, IFileSystem fileSystem, ILogger logger)
        {
            _extractor = extractor;
            _fileSystem = fileSystem;
            _logger = logger;
        }

        public IClientAppPackage ClientAppPackage { get; private set; }

        public void LoadBundles(ISecureDirectory secureDirectory)
        {
            // The resource name is BundlePrefix plus the zip name, which is the name
            // BundleExtractor looks up in the manifest.
            var package = new ClientAppPackage(new EmbeddedResource.EmbeddedResource(BundleExtractor.BundlePrefix + ClientAppZipFileName))
            {
                Name = ClientAppName,
                ZipFileName = ClientAppZipFileName,
                ClientAppPath = _fileSystem.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Lanbero", ClientAppName)
            };

            // Path is the zip file written to the secure directory, and ClientAppTempPath is the
            // folder beside it, e.g. SecurePath\ClientApp.zip and SecurePath\ClientApp. Any
            // failure becomes a SetupException with the client app extract code.
            try
            {
                package.ClientAppTempPath = BundleExtractor.Extract(_extractor, _fileSystem, secureDirectory, package.EmbeddedResource, ClientAppZipFileName, ClientAppName);
                package.Path = _fileSystem.Path.Combine(secureDirectory.SecurePath, ClientAppZipFileName);
            }
            catch (Exception ex)
            {
                throw new SetupException(InternalErrorCode.ClientAppInstaller_ExtractFailed, "Extracting the client app failed", ex);
            }

            _logger.Info($"Client app extracted to {package.ClientAppTempPath}");
            // Set only after extraction succeeded, so a failed call leaves the property unchanged.
            ClientAppPackage = package;
        }
    }
}

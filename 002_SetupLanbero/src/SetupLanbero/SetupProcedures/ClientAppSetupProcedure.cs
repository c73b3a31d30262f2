/*
 * Copies every file under the client app's extracted folder into ClientAppPath, keeping relative
 * subfolders and overwriting existing files, and reports 100 only when all copies succeeded. Any
 * exception, including one from a null source or target path, becomes the client app install
 * failure code instead of escaping.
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
    /// Installs the telemetry client app by copying its extracted files into ClientAppPath, which
    /// starts as the package's install folder.
    /// </summary>
    public class ClientAppSetupProcedure : IClientAppSetupProcedure
    {
        private readonly ILogger _logger;
        private readonly IClientAppRepository _clientAppRepository;

        public ClientAppSetupProcedure(ILogger logger, IClientAppRepository clientAppRepository)
        {
            _logger = logger;
            _clientAppRepository = clientAppRepository;
            // Read once here, so the repository must have loaded its package first; a caller may
            // still replace the path through the setter before RunSetup.
            ClientAppPath = clientAppRepository.ClientAppPackage?.ClientAppPath;
        }

        public string ClientAppPath { get; set; }

        public Task<ISetupResult> RunSetup(IProgress<int> progress)
        {
            var source = _clientAppRepository.ClientAppPackage?.ClientAppTempPath;
            try
            {
                foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
                {
                    // E.g. source S\ClientApp and file S\ClientApp\bin\a.dll give
                    // ClientAppPath\bin\a.dll; the folder is created first because File.Copy does
                    // not create it.
                    var destination = Path.Combine(ClientAppPath, Path.GetRelativePath(source, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    File.Copy(file, destination, true);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Installing the client app to {ClientAppPath} failed");
                return Task.FromResult<ISetupResult>(SetupResult.Failure(InternalErrorCode.ClientAppInstaller_ClientAppInstallationUnknownError));
            }

            progress.Report(100);
            _logger.Info($"Client app installed to {ClientAppPath}");
            return Task.FromResult<ISetupResult>(SetupResult.Success());
        }
    }
}

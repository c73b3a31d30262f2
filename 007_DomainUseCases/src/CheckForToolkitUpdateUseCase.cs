/*
 * Checks online for a newer app package. CheckForUpdateAsync downloads an app installer XML from
 * the base URL joined with the installer name. GetOnlineMsixPackageEntity then uses the injected
 * XML factory to pull out the package version, publisher, name and both URIs, and the result is
 * compared with the installed package. The status, both package entities and the URLs go to the
 * injected result factory, and any failure in download or parsing yields null instead.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Domain.UseCases
{
    public class CheckForToolkitUpdateUseCase : ICheckForToolkitUpdateUseCase
    {
        private ILogger _logger;
        private IHttpClientProvider _httpClientProvider;
        private IMsixPackageEntity _currentMsixPackageEntity;
        private Func<string, XmlNode> _xmlDocCreator;
        /// <summary>
        /// When publishers differ, OS versions below this one take the manual reinstall path.
        /// Version compares component by component, so 10.0.19045 is lower and 10.0.22621 is not.
        /// </summary>
        private Version _firstWin11BuildVersion = new Version(10,0, 22000);
        private string _appWebLocationUrl;
        private Func<string, string, Version, IMsixPackageEntity> _msixPackageEntityCreator;
        private Func<IMsixPackageEntity, IMsixPackageEntity, ToolkitUpdateStatus, string,string, IToolkitUpdateEntity> _toolkitUpdateEntityCreator;
        public CheckForToolkitUpdateUseCase(ILogger logger, IHttpClientProvider httpClientProvider, IMsixPackageEntity currentMsixPackageEntity, Func<string, XmlNode> xmlDocCreator, Func<string, string, Version, IMsixPackageEntity> msixPackageEntityCreator, Func<IMsixPackageEntity, IMsixPackageEntity, ToolkitUpdateStatus, string,string, IToolkitUpdateEntity> toolkitUpdateEntityCreator, string appWebLocationUrl, string appInstalerName)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(httpClientProvider, nameof(httpClientProvider));
            ArgumentNullException.ThrowIfNull(currentMsixPackageEntity, nameof(currentMsixPackageEntity));
            ArgumentNullException.ThrowIfNull(xmlDocCreator, nameof(xmlDocCreator));
            ArgumentNullException.ThrowIfNull(appWebLocationUrl, nameof(appWebLocationUrl));
            ArgumentNullException.ThrowIfNull(appInstalerName, nameof(appInstalerName));
            ArgumentNullException.ThrowIfNull(msixPackageEntityCreator, nameof(msixPackageEntityCreator));
            ArgumentNullException.ThrowIfNull(toolkitUpdateEntityCreator, nameof(toolkitUpdateEntityCreator));
            _logger = logger;
            _httpClientProvider = httpClientProvider;
            _currentMsixPackageEntity = currentMsixPackageEntity;
            _xmlDocCreator = xmlDocCreator;
            // Plain string concatenation, so any separator between the location and the installer
            // name must already be part of the location string.
            _appWebLocationUrl = appWebLocationUrl + appInstalerName;
            _msixPackageEntityCreator = msixPackageEntityCreator;
            _toolkitUpdateEntityCreator = toolkitUpdateEntityCreator;
        }
        public async Task<IToolkitUpdateEntity?> CheckForUpdateAsync(Version currentOsVersion)
        {
            var status = ToolkitUpdateStatus.Unknown;
            IMsixPackageEntity onlineMsixPackageEntity = null;
            string appInstallerUrl = String.Empty;
            string msixUrl = String.Empty;
            try
            {
                _logger.Info("Executing CheckForUpdateAsync");
                var serverInfo = await _httpClientProvider.GetFileContentAsStringAsync(_appWebLocationUrl);
                _logger.Info("Obtained following app installer xml data: " + serverInfo);
                onlineMsixPackageEntity = GetOnlineMsixPackageEntity(serverInfo, out appInstallerUrl, out msixUrl);
                // Only a strictly greater online version counts, and an equal or lower one gives
                // NoUpdates. With a higher version, a matching publisher gives Available.
                // Otherwise the OS version chooses between ManualReinstall and
                // AvailableWithReinstall.
                if (onlineMsixPackageEntity.Version > _currentMsixPackageEntity.Version)
                {
                    _logger.Info($"New version detected: {onlineMsixPackageEntity.Version}");
                    if (onlineMsixPackageEntity.Publisher == _currentMsixPackageEntity.Publisher)
                    {
                        status = ToolkitUpdateStatus.Available;
                    }
                    else
                    {
                        if (currentOsVersion < _firstWin11BuildVersion)
                        {
                            _logger.Info("Publisher information do not match, manual install is needed due to win10 issue: current" + _currentMsixPackageEntity.Publisher + ", online:" + onlineMsixPackageEntity.Publisher);
                            status = ToolkitUpdateStatus.ManualReinstall;
                        }
                        else
                        {
                            _logger.Info("Publisher information do not match, reinstall needed: current:" + _currentMsixPackageEntity.Publisher + ", online:" + onlineMsixPackageEntity.Publisher);
                            status = ToolkitUpdateStatus.AvailableWithReinstall;
                        }
                    }
                }
                else
                {
                    _logger.Info("No updates found");
                    status = ToolkitUpdateStatus.NoUpdates;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception thrown while checking for Toolkit Update");
                // Null separates a failed check from NoUpdates, and the status and URLs gathered
                // so far are dropped. Exceptions from GetOnlineMsixPackageEntity also end here.
                return null;
            }

            return _toolkitUpdateEntityCreator(_currentMsixPackageEntity, onlineMsixPackageEntity, status, appInstallerUrl, msixUrl);
        }

        /// <summary>
        /// Parsing is positional. The document's second child node is taken as the installer
        /// element carrying a Uri attribute, and that element's first child is taken as the package
        /// element with Version, Publisher, Name and Uri. A missing node or attribute throws, and
        /// CheckForUpdateAsync turns that into null.
        /// </summary>
        private IMsixPackageEntity GetOnlineMsixPackageEntity(string appInstallerXml, out string appInstallerUrl, out string msixUrl)
        {
            appInstallerUrl = String.Empty;
            msixUrl = String.Empty;
            var appInstallerNode = _xmlDocCreator(appInstallerXml).ChildNodes[1];
            appInstallerUrl = appInstallerNode.Attributes["Uri"].Value;
            var packageTag = appInstallerNode.ChildNodes[0];
            var onlineVersion = packageTag.Attributes["Version"].Value;
            var publisher = packageTag.Attributes["Publisher"].Value;
            var packageName = packageTag.Attributes["Name"].Value;
            msixUrl = packageTag.Attributes["Uri"].Value;
            _logger.Info($"Extracted installer params: onlineVersion:{onlineVersion}, publisher:{publisher}, packageName:{packageName}, installer url:{appInstallerUrl}");

            return _msixPackageEntityCreator(publisher, packageName, new Version(onlineVersion));
        }
    }
}

using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Domain.UseCases
{
    public class ShowAboutInfoUseCase : IShowAboutInfoUseCase
    {
        public ShowAboutInfoUseCase(ILogger logger, IThirdPartyAssemblyInfoProvider thirdPartyAssemblyInfoProvider, Func<string, string, string, string, IThirdPartyInfoEntity> thirdPartyInfoEntityCreator, Assembly entryAsembly, Func<string, string, List<IThirdPartyInfoEntity>, string, IApplicationInfoEntity> applicationInfoEntityCreator, string boostVersion, Func<string, Assembly> assemblyLoadCreator)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(thirdPartyAssemblyInfoProvider);
            ArgumentNullException.ThrowIfNull(thirdPartyInfoEntityCreator);
            ArgumentNullException.ThrowIfNull(entryAsembly);
            ArgumentNullException.ThrowIfNull(applicationInfoEntityCreator);
            ArgumentNullException.ThrowIfNull(boostVersion);
            ArgumentNullException.ThrowIfNull(assemblyLoadCreator);
            _logger = logger;
            _entryAssembly = entryAsembly;
            _thirdPartyAssemblyInfoProvider = thirdPartyAssemblyInfoProvider;
            _thirdPartyInfoEntityCreator = thirdPartyInfoEntityCreator;
            _applicationInfoEntityCreator = applicationInfoEntityCreator;
            _boostVersion = boostVersion;
            _assemblyLoadCreator = assemblyLoadCreator;
        }

        /// <summary>
        /// The creator receives product name, company, third-party list and version, in that order.
        /// On any exception the out entity is still assigned, with empty strings and an empty list,
        /// and the method returns false.
        /// </summary>
        public bool PopulateAboutInformation(out IApplicationInfoEntity aboutEntity)
        {
            try
            {
                _logger.InfoWithSeparator("Executing PopulateAboutInformation");
                aboutEntity = _applicationInfoEntityCreator(GetProductName(), GetCompany(), GetThirdPartyInfoEntities(), GetVersion());
                _logger.Info("Completed PopulateAboutInformation");
            }
            catch (Exception e)
            {
                _logger.Error($"Cannot Populate About Information Use Case, Exception {e}");
                aboutEntity = _applicationInfoEntityCreator(string.Empty, string.Empty, new List<IThirdPartyInfoEntity>(), string.Empty);
                return false;
            }

            return true;
        }

        private string GetVersion()
        {
            Version? version = _entryAssembly.GetName().Version;
            if (version != null)
            {
                return version.ToString();
            }

            return string.Empty;
        }

        private string GetProductName()
        {
            if (_entryAssembly != null)
            {
                // Only the first matching attribute is used. The inherit flag has no effect for
                // assemblies, but the result is the same either way.
                var attributes = _entryAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
                if (attributes.Length > 0)
                {
                    return ((AssemblyProductAttribute)attributes[0]).Product;
                }
            }

            return string.Empty;
        }

        private string GetCompany()
        {
            if (_entryAssembly != null)
            {
                var attributes = _entryAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
                if (attributes.Length > 0)
                {
                    return ((AssemblyCompanyAttribute)attributes[0]).Company;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Produces one entity per provider record, in provider order. Records that fail to load
        /// are kept through the fallback rather than dropped.
        /// </summary>
        private List<IThirdPartyInfoEntity> GetThirdPartyInfoEntities()
        {
            var thirdPartyInfoEntities = new List<IThirdPartyInfoEntity>();

            foreach (var assemblyCopyrightEntity in _thirdPartyAssemblyInfoProvider.GetCopyright())
            {
                // The comparison is exact and case-sensitive. A record named differently, such as
                // "boost", goes through assembly loading instead of the special case.
                if (assemblyCopyrightEntity.AssemblyName == "Boost")
                {
                    thirdPartyInfoEntities.Add(_thirdPartyInfoEntityCreator(assemblyCopyrightEntity.AssemblyName,
                        assemblyCopyrightEntity.CopyRightNotice, assemblyCopyrightEntity.Url, _boostVersion));
                    continue;
                }

                string componentName = string.Empty;
                string copyright = string.Empty;
                string url = string.Empty;
                string version = string.Empty;
                try
                {
                    Assembly assembly = _assemblyLoadCreator(assemblyCopyrightEntity.AssemblyName);
                    componentName = GetComponentName(assembly);
                    copyright = GetCopyright(assembly);
                    url = assemblyCopyrightEntity.Url;
                    version = GetVersion(assembly);
                }
                catch (Exception)
                {
                    // In the fallback, all four fields come from the provider record. This keeps
                    // the component listed even if its assembly cannot be loaded.
                    _logger.Error("Failed to load assembly, AssemblyName " + assemblyCopyrightEntity.AssemblyName + " getting data from dto instead");
                    componentName = assemblyCopyrightEntity.AssemblyName;
                    copyright = assemblyCopyrightEntity.CopyRightNotice;
                    url = assemblyCopyrightEntity.Url;
                    version = assemblyCopyrightEntity.Version;
                }

                thirdPartyInfoEntities.Add(_thirdPartyInfoEntityCreator(componentName, copyright, assemblyCopyrightEntity.Url, version));
            }

            return thirdPartyInfoEntities;
        }

        private string GetCopyright(Assembly assembly)
        {
            if (assembly.GetCustomAttribute(typeof(AssemblyCopyrightAttribute)) is AssemblyCopyrightAttribute attribute)
            {
                return attribute.Copyright;
            }
            return string.Empty;
        }

        private string GetComponentName(Assembly assembly)
        {
            if (assembly.GetCustomAttribute(typeof(AssemblyProductAttribute)) is AssemblyProductAttribute attribute)
            {
                return attribute.Product;
            }
            return string.Empty;
        }

        private string GetVersion(Assembly assembly)
        {
            // This reads the file version attribute, not the assembly name version that the entry
            // assembly's GetVersion uses. The two can differ for the same assembly.
            if (assembly.GetCustomAttribute(typeof(AssemblyFileVersionAttribute)) is AssemblyFileVersionAttribute attribute)
            {
                return attribute.Version;
            }
            return string.Empty;
        }

        private ILogger _logger;
        private IThirdPartyAssemblyInfoProvider _thirdPartyAssemblyInfoProvider;
        private Func<string, string, string, string, IThirdPartyInfoEntity> _thirdPartyInfoEntityCreator;
        private Assembly _entryAssembly;
        private Func<string, string, List<IThirdPartyInfoEntity>, string, IApplicationInfoEntity> _applicationInfoEntityCreator;
        private string _boostVersion;
        private Func<string, Assembly> _assemblyLoadCreator;
    }
}

/*
 * Finds the embedded telemetry license HTML that best matches the user's culture and loads its
 * text. LoadLicenseAsync gathers the tag part of each embedded telemetry license name and picks a
 * tag through a chain of fallbacks. It then turns the tag into a manifest name and asks the
 * extractor for that resource's text, which it keeps in TelemetryLicenseContent. Until that call
 * completes, the property is null.
 */
using Interfaces;
using Interfaces.EmbeddedResource;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System;

namespace SetupLanbero.Tools
{
    public class TelemetryLicenseLoader : ITelemetryLicenseLoader
    {
        #region Private Consts

        private const string _prefix = "SetupLanbero.TelemetryLicense";
        private const string _postfix = "html";

        #endregion

        #region Private Memebers

        private readonly IEmbeddedResourceExtractor _embeddedResourceExtractor;

        #endregion

        #region Constructor
        public TelemetryLicenseLoader(IEmbeddedResourceExtractor embeddedResourceExtractor)
        {
            _embeddedResourceExtractor = embeddedResourceExtractor;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Written only by LoadLicenseAsync, through the private setter.
        /// </summary>
        public string TelemetryLicenseContent { get; private set; }

        public async Task LoadLicenseAsync()
        {
            TelemetryLicenseContent = await GetLocalizedLicenseAsync();
        }

        #endregion

        #region Private Memebers

        /// <summary>
        /// Collects the third dot-separated part of each matching resource name, keeping the
        /// extractor's order.
        /// </summary>
        private IEnumerable<string> GetSupportedPrefixes()
        {
            var supportedResources = new List<string>();

            var resources = _embeddedResourceExtractor.GetEnumerableResources();

            foreach (var res in resources)
            {
                if (res.StartsWith(_prefix))
                {
                    // "SetupLanbero.TelemetryLicense.de-AT.html" splits into four parts and
                    // yields "de-AT". The neutral "SetupLanbero.TelemetryLicense.html" yields
                    // "html".
                    var splited = res.Split('.');
                    supportedResources.Add((splited[2]));
                }
            }

            return supportedResources;
        }

        private async Task<string> GetLocalizedLicenseAsync()
        {
            string lisenseTag = GetLicenseTagForCurrnetUILanguage();
            string manifestLicenseName = GetManifestLicenseName(lisenseTag);

            return await _embeddedResourceExtractor.ExtractToString(manifestLicenseName);
        }

        /// <summary>
        /// Returns the first match among the Chinese parent culture, "language-region" and the bare
        /// language. Failing those, it returns "no" for the Norwegian codes, or else an empty
        /// string. For example, a German UI with Austrian regional settings tries "de-AT" before
        /// "de". A zh-TW UI checks its parent, zh-Hant, first.
        /// </summary>
        private string GetLicenseTagForCurrnetUILanguage()
        {
            IEnumerable<string> supportedResources = GetSupportedPrefixes();
            string manifestLicenseName = string.Empty;
            string whoLetterISOLanguageName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Taken from the user's regional settings rather than the UI culture, so the combined
            // tag can pair a language with an unrelated region.
            string twoLetterISORegionName = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            string checkingIfLicenseExistsOnCurrentLanguageAndRegion = whoLetterISOLanguageName + '-' + twoLetterISORegionName;

            if (whoLetterISOLanguageName == "zh" && supportedResources.Contains(CultureInfo.CurrentUICulture.Parent.IetfLanguageTag))
            {
                manifestLicenseName = CultureInfo.CurrentUICulture.Parent.IetfLanguageTag;
            }
            else if (supportedResources.Contains(checkingIfLicenseExistsOnCurrentLanguageAndRegion))
            {
                manifestLicenseName = checkingIfLicenseExistsOnCurrentLanguageAndRegion;
            }
            else if (supportedResources.Contains(whoLetterISOLanguageName))
            {
                manifestLicenseName = whoLetterISOLanguageName;
            }
            else if (whoLetterISOLanguageName == "no" || whoLetterISOLanguageName == "nb" || whoLetterISOLanguageName == "nn")
            {
                // nb, nn and no all end up here, and this branch chooses "no" without checking the
                // resource list.
                manifestLicenseName = "no";
            }

            return manifestLicenseName;
        }

        /// <summary>
        /// An empty tag, returned when nothing matched, yields the neutral telemetry license name.
        /// </summary>
        private string GetManifestLicenseName(string tag)
        {
            // For example, tag "fr" gives "SetupLanbero.TelemetryLicense.fr.html".
            return string.IsNullOrEmpty(tag) ? "SetupLanbero.TelemetryLicense.html" : $"SetupLanbero.TelemetryLicense.{tag}.html";
        }
        #endregion
    }

}

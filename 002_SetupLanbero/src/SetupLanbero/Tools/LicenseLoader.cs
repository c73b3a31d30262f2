/*
 * Picks the embedded license HTML that best fits the user's UI language and region, and reads it.
 * LoadLicenseAsync lists the embedded resource names through the extractor and keeps the culture
 * tag from each license name. It chooses a tag by a fixed order of fallbacks, builds the manifest
 * name from that tag and stores the extracted text in LicenseContent. LicenseContent stays null
 * until LoadLicenseAsync has completed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Interfaces;
using Interfaces.EmbeddedResource;


namespace SetupLanbero.Tools
{
    public class LicenseLoader : ILicenseLoader
    {
        #region Private Consts

        private const string _prefix = "SetupLanbero.License";
        private const string _postfix = "html";

        #endregion

        #region Private Memebers

        private readonly IEmbeddedResourceExtractor _embeddedResourceExtractor;

        #endregion

        #region Constructor

        public LicenseLoader(IEmbeddedResourceExtractor embeddedResourceExtractor)
        {
            _embeddedResourceExtractor = embeddedResourceExtractor;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Only LoadLicenseAsync fills this, through the private setter, so readers must await that
        /// method first.
        /// </summary>
        public string LicenseContent { get; private set; }

        public async Task LoadLicenseAsync()
        {
            LicenseContent = await GetLocalizedLicenseAsync();
        }

        #endregion

        #region Private Memebers

        /// <summary>
        /// Returns the tag part of every embedded name that starts with the license prefix, in the
        /// order the extractor lists them. The neutral file contributes "html" alongside the real
        /// culture tags.
        /// </summary>
        private IEnumerable<string> GetSupportedPrefixes()
        {
            var supportedResources = new List<string>();

            var resources = _embeddedResourceExtractor.GetEnumerableResources();

            foreach (var res in resources)
            {
                if (res.StartsWith(_prefix))
                {
                    // "SetupLanbero.License.fr-CA.html" yields "fr-CA" at index 2. The neutral
                    // "SetupLanbero.License.html" yields "html".
                    var splited = res.Split('.');
                    supportedResources.Add((splited[2]));
                }
            }

            return supportedResources;
        }

        private async Task<string> GetLocalizedLicenseAsync()
        {
            string licenseTag = GetLicenseTagForCurrnetUILanguage();
            string manifestLicenseName = GetManifestLicenseName(licenseTag);

            return await _embeddedResourceExtractor.ExtractToString(manifestLicenseName);
        }

        /// <summary>
        /// Tries these in order: the parent culture for Chinese, then language plus region, then
        /// language alone, then "no" for any Norwegian code. Otherwise it returns an empty string,
        /// which selects the neutral license. For example, UI culture zh-CN has parent zh-Hans, so
        /// a zh-Hans license wins; a French UI with Canadian regional settings tries "fr-CA" and
        /// then "fr".
        /// </summary>
        private string GetLicenseTagForCurrnetUILanguage()
        {
            IEnumerable<string> supportedResources = GetSupportedPrefixes();
            string manifestLicenseName = string.Empty;
            string whoLetterISOLanguageName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // The region comes from the regional settings, not from the UI culture, so the pair
            // can mix; an English UI with German regional settings gives "en-DE".
            string twoLetterISORegionName = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            string checkingIfLicenseExistsOnCurrentLanguageAndRegion = $"{whoLetterISOLanguageName}-{twoLetterISORegionName}";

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
                // Bokmål, Nynorsk and generic Norwegian all map to the single "no" tag, and unlike
                // the branches above this one does not consult the resource list.
                manifestLicenseName = "no";
            }

            return manifestLicenseName;
        }

        /// <summary>
        /// The selector returns an empty tag when no branch matched, and that empty tag falls back
        /// to the neutral license name.
        /// </summary>
        private string GetManifestLicenseName(string tag)
        {
            // For example, tag "de" gives "SetupLanbero.License.de.html".
            return string.IsNullOrEmpty(tag) ? "SetupLanbero.License.html" : $"SetupLanbero.License.{tag}.html";
        }

        #endregion

    }
}

using System.Reflection;
using Domain.Interfaces;
using Presentation.Interfaces;
using Presentation.Localization.Languages;

namespace Presentation.Localization
{
    /// <summary>
    /// Looks strings up in the language resources by name. A name with no entry gives null.
    /// </summary>
    public class ResourceFetcher : IResourceFetcher
    {
        public string Fetch(string key)
        {
            return Resources.ResourceManager.GetString(key, Resources.Culture);
        }

        /// <summary>
        /// An enum member names its string through its Localization attribute; a member without one
        /// is shown by its own name.
        /// </summary>
        public string GetEnumString(Enum value)
        {
            var localization = value.GetType().GetField(value.ToString())?.GetCustomAttribute<LocalizationAttribute>();

            return localization is null ? value.ToString() : Fetch(localization.Key);
        }
    }
}

using Domain.Interfaces;

namespace Domain.Entities
{
    /// <summary>
    /// One bundled third-party component, as listed in the about box.
    /// </summary>
    public class ThirdPartyInfoEntity : IThirdPartyInfoEntity
    {
        public ThirdPartyInfoEntity(string componentName, string legalCopyright, string url, string version)
        {
            ComponentName = componentName;
            LegalCopyright = legalCopyright;
            Url = url;
            Version = version;
        }

        public string ComponentName { get; }
        public string LegalCopyright { get; }
        public string Url { get; }
        public string Version { get; }
    }
}

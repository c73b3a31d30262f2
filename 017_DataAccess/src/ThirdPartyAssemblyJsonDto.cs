using Domain.DataInterfaces;

namespace Data.Access
{
    /// <summary>
    /// One entry of DataProviders/CopyrightAssembly.json, filled by the JSON deserializer.
    /// </summary>
    public class ThirdPartyAssemblyJsonDto : IThirdPartyAssemblyDto
    {
        public string AssemblyName { get; set; }
        public string CopyRightNotice { get; set; }
        public string Url { get; set; }
        public string Version { get; set; }
    }
}

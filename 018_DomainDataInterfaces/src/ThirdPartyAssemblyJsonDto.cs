namespace Domain.DataInterfaces
{
    /// <summary>
    /// One entry of the third-party components file. Property names match its JSON keys.
    /// </summary>
    public class ThirdPartyAssemblyJsonDto
    {
        public string AssemblyName { get; set; }
        public string CopyRightNotice { get; set; }
        public string Url { get; set; }
        public string Version { get; set; }
    }
}

namespace Domain.DataInterfaces
{
    /// <summary>
    /// One entry of the third-party components list: the assembly, its notice, its home page and
    /// its version as listed.
    /// </summary>
    public interface IThirdPartyAssemblyDto
    {
        string AssemblyName { get; }
        string CopyRightNotice { get; }
        string Url { get; }
        string Version { get; }
    }
}

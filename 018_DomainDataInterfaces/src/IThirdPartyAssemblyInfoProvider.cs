using System.Collections.Generic;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The third-party components the application ships, with their notices.
    /// </summary>
    public interface IThirdPartyAssemblyInfoProvider
    {
        IEnumerable<IThirdPartyAssemblyDto> GetCopyright();
    }
}

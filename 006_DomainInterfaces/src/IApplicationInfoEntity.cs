using System.Collections.Generic;

namespace Domain.Interfaces
{
    /// <summary>
    /// Product details, with one IThirdPartyInfoEntity for each bundled component.
    /// </summary>
    public interface IApplicationInfoEntity
    {
        string ProductName { get; }
        string Copyright { get; }
        List<IThirdPartyInfoEntity> ThirdPartyComponents { get; }
        string BuildNumber { get; }
    }
}

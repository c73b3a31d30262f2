using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.Entities
{
    /// <summary>
    /// About-box data: the product, its build and the bundled components.
    /// </summary>
    public class ApplicationInfoEntity : IApplicationInfoEntity
    {
        public ApplicationInfoEntity(string productName, string copyright, List<IThirdPartyInfoEntity> thirdPartyComponents, string buildNumber)
        {
            ProductName = productName;
            Copyright = copyright;
            // The list is kept by reference, so later changes to it show here.
            ThirdPartyComponents = thirdPartyComponents;
            BuildNumber = buildNumber;
        }

        public string ProductName { get; }
        public string Copyright { get; }
        public List<IThirdPartyInfoEntity> ThirdPartyComponents { get; }
        public string BuildNumber { get; }
    }
}

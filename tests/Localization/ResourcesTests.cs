using System.Linq;
using Presentation.Interfaces;
using Presentation.Localization.Languages;
using Xunit;

namespace Tests.Localization
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryKeyTheCodeAsksForHasAnEntry()
        {
            // A key without an entry shows an empty text.
            Assert.Empty(typeof(ResourceKeys).GetFields().Select(f => (string)f.GetValue(null)).Where(key => Resources.ResourceManager.GetString(key) is null));
        }
    }
}

using System.Linq;
using Presentation.Interfaces;
using Presentation.Localization.Languages;
using Xunit;

namespace Tests.Localization
{
    public class ResourcesTests
    {
        [Fact]
        public void StringIsLookedUpThroughTheResourceManager()
        {
            Assert.Equal("Secure Erase operation cancelled.", Resources.SecureEraseCanceled);
            Assert.Equal("I understand", Resources.ResourceManager.GetString("SecureEraseIUnderstand"));
            // Every key the code asks IResourceFetcher for names an entry, or its text is empty.
            Assert.Empty(typeof(ResourceKeys).GetFields().Select(f => (string)f.GetValue(null)).Where(key => Resources.ResourceManager.GetString(key) is null));
        }
    }
}

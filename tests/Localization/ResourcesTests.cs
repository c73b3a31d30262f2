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
        }
    }
}

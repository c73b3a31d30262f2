using Domain.Interfaces;
using Presentation.Interfaces;
using Presentation.Localization;
using Presentation.Localization.Languages;
using Presentation.ViewModels;
using Presentation.Views;
using Presentation.Views.Utils.Converters;
using Xunit;

namespace Tests.Views
{
    public class ConverterTests
    {
        public ConverterTests()
        {
            InstanceProvider<IResourceFetcher>.Initialize(new ResourceFetcher());
        }

        [Fact]
        public void InvertBoolFlipsBothWays()
        {
            var converter = new InvertBoolConverter();

            Assert.Equal(false, converter.Convert(true, typeof(bool), null, ""));
            Assert.Equal(true, converter.ConvertBack(false, typeof(bool), null, ""));
        }

        [Fact]
        public void IsEqualMatchesAnEnumStateByTheNameInTheParameter()
        {
            var converter = new IsEqualConverter();

            Assert.Equal(true, converter.Convert(TemperatureState.Warning, typeof(bool), "Warning", ""));
            Assert.Equal(false, converter.Convert(TemperatureState.Cold, typeof(bool), "Warning", ""));
            Assert.Equal(false, converter.Convert(null, typeof(bool), "Warning", ""));
        }

        [Fact]
        public void StringFormatPutsTheValueIntoTheParameter()
        {
            var converter = new StringFormatConverter();

            Assert.Equal("DriveInfoTab_HealthState_3", converter.Convert(3u, typeof(string), "DriveInfoTab_HealthState_{0}", ""));
            Assert.Equal("3", converter.Convert(3u, typeof(string), null, ""));
        }

        [Fact]
        public void EnumToResourceShowsTheLocalizedTextAndNothingForNoValue()
        {
            var converter = new EnumToResourceConverter();

            Assert.Equal(Resources.SmartTitle, converter.Convert(FeatureName.SMART, typeof(string), null, ""));
            Assert.Equal(Resources.GptSystemEfi, converter.Convert(PartitionType.GptSystemEfi, typeof(string), null, ""));
            Assert.Equal(string.Empty, converter.Convert(null, typeof(string), null, ""));
        }

        [Fact]
        public void ScalePointLabelsALongTickAndLeavesAnEmptyOneShort()
        {
            var labelled = new ScalePoint(-160, "20", TemperatureUnit.Fahrenheit);
            var empty = new ScalePoint(-168, string.Empty, TemperatureUnit.Celsius);

            Assert.Equal((12d, 46d, 8d, Resources.TempF), (labelled.BarLength, labelled.LineLeft, labelled.TextLeft, labelled.Unit));
            Assert.Equal((8d, 50d, null), (empty.BarLength, empty.LineLeft, empty.Unit));
            Assert.Equal(0d, new ScalePoint(0, "-10", TemperatureUnit.Celsius).TextLeft);
        }
    }
}

/*
 * Checks SaveLoadAppSettingsUseCase against an in-memory store. It shows that values round-trip,
 * that enums are stored by name, and that the extra number argument selects a separate key. It
 * also shows that a missing key or a mismatched type loads as null.
 */
using Domain.Interfaces;
using Domain.UseCases;
using Xunit;

namespace Tests.Domain
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            var store = new MemorySettingsStore();
            var settings = new SaveLoadAppSettingsUseCase(store, new NullLogger());

            Assert.True(settings.SaveSetting(AppSettingsKeys.ThemeMode, ThemeSetting.DarkMode));
            Assert.True(settings.SaveSetting(AppSettingsKeys.TemperatureUnit, TemperatureUnit.Fahrenheit, 3));
            Assert.True(settings.SaveSetting(AppSettingsKeys.IsToolkitUpdatePostponed, true, 1));

            // The enum is expected to be stored as its name "DarkMode" under the key "ThemeMode".
            Assert.Equal("DarkMode", store.Values["ThemeMode"]);
            Assert.Equal(ThemeSetting.DarkMode, settings.LoadSetting<ThemeSetting>(AppSettingsKeys.ThemeMode));
            Assert.Equal(TemperatureUnit.Fahrenheit, settings.LoadSetting<TemperatureUnit>(AppSettingsKeys.TemperatureUnit, 3));
            Assert.True(settings.LoadSetting<bool>(AppSettingsKeys.IsToolkitUpdatePostponed, 1));
            // The unit was saved with 3, so the plain key is expected to hold nothing.
            Assert.Null(settings.LoadSetting<TemperatureUnit>(AppSettingsKeys.TemperatureUnit));
            // Loading the stored theme name as an int is expected to give null rather than throw.
            Assert.Null(settings.LoadSetting<int>(AppSettingsKeys.ThemeMode));

            Assert.True(settings.RemoveSetting(AppSettingsKeys.TemperatureUnit, 3));
            Assert.False(settings.SettingExists(AppSettingsKeys.TemperatureUnit, 3));
            // Removing the numbered key leaves other keys untouched.
            Assert.True(settings.SettingExists(AppSettingsKeys.ThemeMode));
        }
    }
}

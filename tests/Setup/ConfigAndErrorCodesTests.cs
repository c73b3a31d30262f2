/*
 * Checks the setup's command-line handling and error-code sorting. CommandLineParser.Parse turns
 * switches into a config, and Validate then checks it against Program.ValidationRules.
 * Program.Main maps a rejected command line to a Windows exit code. ErrorCodesHandler is tested
 * for how it splits internal codes into fatal errors and user warnings, and for how it turns codes
 * and exceptions into user messages.
 */
using System.IO;
using Interfaces;
using SetupCore;
using SetupCore.Interfaces;
using SetupCore.Interfaces.SystemApi;
using SetupLanbero;
using SetupLanbero.Config;
using Xunit;

namespace Tests.Setup
{
    public class ConfigAndErrorCodesTests
    {
        [Fact]
        public void CommandLine_ValidSwitchesFillTheConfig()
        {
            var report = Path.Combine(SetupTestEnvironment.NewTempDirectory(), "report.log");

            // Both - and / prefixes are accepted, and -report takes the next argument as the log
            // file path.
            var config = CommandLineParser.Parse(new[] { "-silent", "/AcceptEula", "-onlydriver", "-report", report }, Program.ValidationRules);
            // Validate is a separate step after Parse; for these switches it must not throw.
            config.Validate();

            Assert.True(config.SilentMode);
            Assert.True(config.EulaAccepted);
            Assert.Equal(SetupMode.InstallDrivers, config.SetupMode);
            Assert.True(config.ReportFileSwitch);
            Assert.Equal(report, config.LogFilePath);
        }

        [Theory]
        [InlineData(InternalErrorCode.CommandLineParser_ValidationFailed, "-onlydriver", "-onlyapp")]
        [InlineData(InternalErrorCode.Setup_Eula_Not_Accepted, "-silent")]
        [InlineData(InternalErrorCode.CommandLineParser_NoFileNameInPath, "-report", "logs/")]
        [InlineData(InternalErrorCode.CommandLineParser_MissingArgument, "-extract")]
        [InlineData(InternalErrorCode.CommandLineParser_ValidationFailed, "-reboot")]
        public void CommandLine_ContradictingOrBrokenSwitchesAreRejected(InternalErrorCode expected, params string[] args)
        {
            // Parse and Validate share one lambda, so the test holds whichever of them throws. A
            // lone -silent lacks EULA acceptance, a -report path ending in a slash has no file
            // name, and -extract lacks its folder argument.
            var exception = Assert.Throws<SetupException>(() => CommandLineParser.Parse(args, Program.ValidationRules).Validate());

            Assert.Equal(expected, exception.InternalErrorCode);
        }

        [Fact]
        public void Main_ExitsWithInvalidCommandLine()
        {
            // Main returns the exit code for contradicting switches rather than letting the
            // exception escape.
            Assert.Equal((int)WindowsError.INVALID_COMMAND_LINE, Program.Main(new[] { "-onlydriver", "-onlyapp" }));
        }

        [Fact]
        public void ErrorCodes_AreSortedIntoFatalAndWarningsForTheUser()
        {
            var handler = new ErrorCodesHandler();
            var codes = new[]
            {
                InternalErrorCode.SetupProcedure_DriverInjectionFailed,
                InternalErrorCode.DriverInstaller_DriverInstallFailed,
                InternalErrorCode.SetupProcedure_MupComponentRegistrySettingFailed,
                InternalErrorCode.Ui_InstallationFailed,
                InternalErrorCode.Setup_OsNotSupported,
                InternalErrorCode.Ui_InstallationFailed
            };

            // From six codes, the fatal ones keep input order. The warnings keep the duplicate
            // Ui_InstallationFailed twice, while MupComponentRegistrySettingFailed lands in
            // neither list. The data templates come out once each, so the two duplicates give one
            // template.
            Assert.Equal(new[] { InternalErrorCode.DriverInstaller_DriverInstallFailed, InternalErrorCode.Setup_OsNotSupported }, handler.GetFatalErrors(codes));
            Assert.Equal(new[] { InternalErrorCode.SetupProcedure_DriverInjectionFailed, InternalErrorCode.Ui_InstallationFailed, InternalErrorCode.Ui_InstallationFailed },
                handler.GetWarningCodesForUser(codes));
            Assert.Equal(new[] { "DriverInjectionFailedDataTemplate", "ApplicationInstallationFailedDataTemplate" }, handler.GetFilteredWarningsDataTemplates(codes));
        }

        [Fact]
        public void ErrorCodes_UserMessageIsTheCodesResourceKeyOrItsName()
        {
            var handler = new ErrorCodesHandler();

            // A code with a resource key gives the key, a code without one gives its name and
            // number, and any other exception gives its own message.
            Assert.Equal("ERROR_OS_NOT_SUPPORTED", handler.GetUserFriendlyMessage(new SetupException(InternalErrorCode.Setup_OsNotSupported, "old OS")));
            Assert.Equal("ERROR_INVOKING_RESTART_FAILED", handler.GetUserFriendlyMessage(InternalErrorCode.CimHelper_RestartFailed));
            Assert.Equal($"Setup_DriverNotExtracted ({(int)InternalErrorCode.Setup_DriverNotExtracted})", handler.GetUserFriendlyMessage(InternalErrorCode.Setup_DriverNotExtracted));
            Assert.Equal("disk full", handler.GetUserFriendlyMessage(new IOException("disk full")));
        }
    }
}

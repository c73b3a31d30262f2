/*
 * Contract for setup settings: driver extraction and log paths, the chosen SetupMode, and boolean
 * switches for silent mode, EULA, reports and component choice, plus Validate.
 */
namespace Interfaces.Config
{
    public interface IConfig
    {
        void Validate();

        string ExtractDriversRootPath { get; set; }

        string LogDirPath { get; set; }

        string LogFilePath { get; set; }

        SetupMode SetupMode { get; set; }

        bool SilentMode { get; set; }

        bool EulaAccepted { get; set; }

        bool ReportFileSwitch { get; set; }

        bool OnlyDriver { get; set; }

        bool OnlyApp { get; set; }

        bool DriverCheckboxChecked { get; set; }
    }
}

using System.Collections.Generic;
using System.Linq;
using Interfaces;
using Interfaces.Config;

namespace SetupLanbero.Config
{
    /// <summary>
    /// The setup's settings as read from the command line. Validate runs every rule in the order
    /// given; the first rule that fails throws.
    /// </summary>
    public class Config : IConfig
    {
        private readonly IEnumerable<IConfigValidationRule> _validationRules;

        public Config(IEnumerable<IConfigValidationRule> validationRules)
        {
            _validationRules = validationRules.ToList();
        }

        public string ExtractDriversRootPath { get; set; }
        public string LogDirPath { get; set; }
        public string LogFilePath { get; set; }
        public SetupMode SetupMode { get; set; } = SetupMode.FullInstallation;
        public bool SilentMode { get; set; }
        public bool EulaAccepted { get; set; }
        public bool ReportFileSwitch { get; set; }
        public bool OnlyDriver { get; set; }
        public bool OnlyApp { get; set; }
        public bool DriverCheckboxChecked { get; set; }

        public void Validate()
        {
            foreach (var rule in _validationRules)
            {
                rule.Validate(this);
            }
        }
    }
}

/*
 * Turns the argument array into a Config in one left-to-right pass. Each item must be a switch,
 * and -extract, -log and -report consume the item after them as their value. After the pass, the
 * two component flags pick the install mode if no other mode was set. Parse only fills the Config;
 * the rules it is given run later, when the caller invokes Validate, so conflicting flags come
 * back from Parse without error.
 */
using System;
using System.Collections.Generic;
using Interfaces;
using Interfaces.Config;
using SetupCore;
using SetupCore.Interfaces;

namespace SetupLanbero.Config
{
    /// <summary>
    /// Reads the switches into a Config. A switch starts with '-' or '/' and is matched ignoring
    /// case; -extract, -log and -report take the next argument as their path.
    /// </summary>
    public static class CommandLineParser
    {
        /// <summary>
        /// Switch names are compared with the text after the leading '-' or '/' in lower case, so
        /// "/Silent" and "-SILENT" both match.
        /// </summary>
        public const string SilentSwitch = "silent";
        public const string AcceptEulaSwitch = "accepteula";
        public const string OnlyDriverSwitch = "onlydriver";
        public const string OnlyAppSwitch = "onlyapp";
        public const string ExtractSwitch = "extract";
        public const string LogSwitch = "log";
        public const string ReportSwitch = "report";
        public const string HelpSwitch = "help";

        public static IConfig Parse(string[] args, IEnumerable<IConfigValidationRule> validationRules)
        {
            // The Config starts in FullInstallation and later switches overwrite earlier ones:
            // "-log a -log b" keeps b, and between -extract and -help the last one given sets the
            // mode.
            var config = new Config(validationRules);

            for (var i = 0; i < args.Length; i++)
            {
                var argument = args[i];
                // A lone "-" or "/" lands here, as does any bare word that does not follow a value
                // switch.
                if (argument.Length < 2 || (argument[0] != '-' && argument[0] != '/'))
                {
                    throw new SetupException(InternalErrorCode.CommandLineParser_ValidationFailed, $"Unknown argument: {argument}");
                }

                switch (argument.Substring(1).ToLowerInvariant())
                {
                    case SilentSwitch:
                        config.SilentMode = true;
                        break;
                    case AcceptEulaSwitch:
                        config.EulaAccepted = true;
                        break;
                    case OnlyDriverSwitch:
                        config.OnlyDriver = true;
                        break;
                    case OnlyAppSwitch:
                        config.OnlyApp = true;
                        break;
                    case ExtractSwitch:
                        config.SetupMode = SetupMode.ExtractDrivers;
                        config.ExtractDriversRootPath = ReadValue(args, ref i);
                        break;
                    case LogSwitch:
                        config.LogDirPath = ReadValue(args, ref i);
                        break;
                    case ReportSwitch:
                        config.ReportFileSwitch = true;
                        config.LogFilePath = ReadValue(args, ref i);
                        break;
                    case HelpSwitch:
                    case "?":
                        config.SetupMode = SetupMode.Help;
                        break;
                    default:
                        throw new SetupException(InternalErrorCode.CommandLineParser_ValidationFailed, $"Unknown switch: {argument}");
                }
            }

            // The component switches choose the mode unless extraction or help was asked for.
            if (config.SetupMode == SetupMode.FullInstallation)
            {
                // When both flags are set, the mode stays FullInstallation here, and
                // OnlyDriverOrOnlyAppRule rejects the pair once Validate runs.
                if (config.OnlyDriver && !config.OnlyApp)
                {
                    config.SetupMode = SetupMode.InstallDrivers;
                }
                else if (config.OnlyApp && !config.OnlyDriver)
                {
                    config.SetupMode = SetupMode.InstallApp;
                }
            }

            return config;
        }

        private static string ReadValue(string[] args, ref int index)
        {
            // The value is whatever item comes next, taken literally, so "-log -silent" makes
            // "-silent" the log folder; only a value switch at the very end of the array throws.
            if (index + 1 >= args.Length)
            {
                throw new SetupException(InternalErrorCode.CommandLineParser_MissingArgument, $"Switch {args[index]} needs a path");
            }

            // Advancing the caller's index makes the loop skip the value instead of reading it as
            // a switch.
            index++;
            return args[index];
        }
    }
}

/*
 * Parses an INF target OS decoration of the form
 * nt[arch][.major[.minor[.product[.suite[.buildnumber]]]]] into typed properties. A single static
 * regex that ignores case splits the string. The constructor maps the arch group to
 * InfTargetOsArch and runs int.Parse on each non-blank numeric group, leaving absent parts null. A
 * failed match, an unknown architecture or a non-numeric part raises InfParserException.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Inf;

namespace SetupCore.Inf
{
    public class InfTargetOsVersion : IInfTargetOsVersion
    {
        /// <summary>
        /// The groups nest, so each part can appear only after the ones before it, and [^.] keeps
        /// each group inside one segment. Example: "NTamd64.10.0" gives arch amd64, major 10 and
        /// minor 0, and leaves the remaining groups unmatched.
        /// </summary>
        private static Regex _osVerRegex = new Regex(
            pattern: @"nt(?<arch>[^.]+)?(.(?<major>[^.]*)(.(?<minor>[^.]*)(.(?<product>[^.]*)(.(?<suite>[^.]*)(.(?<buildnumber>[^.]*))?)?)?)?)?" // ntarch.major.minor.prod.suitemask.buildnum
            , options: RegexOptions.IgnoreCase
            );

        public InfTargetOsVersion(string sourceString)
        {
            var match = _osVerRegex.Match(sourceString);
            if (!match.Success)
            {
                throw new InfParserException(InternalErrorCode.InfParser_TargetOsVersionNotRecognized, $"Failed to match inf target os version. Input was: {sourceString}");
            }

            if (match.Groups["arch"].Success)
            {
                // Trim and ToLower make the check ignore case and surrounding spaces. An arch that
                // is present but not listed, such as "mips", throws. An absent arch leaves
                // Architecture at its default value.
                switch (match.Groups["arch"].Value.ToLower().Trim())
                {
                    case "x86":
                        Architecture = InfTargetOsArch.x86;
                        break;
                    case "ia64":
                        Architecture = InfTargetOsArch.ia64;
                        break;
                    case "amd64":
                        Architecture = InfTargetOsArch.amd64;
                        break;
                    case "arm":
                        Architecture = InfTargetOsArch.arm;
                        break;
                    case "arm64":
                        Architecture = InfTargetOsArch.arm64;
                        break;
                    default:
                        throw new InfParserException(InternalErrorCode.InfParser_TargetOsVersionNotRecognized, $"Failed to match inf architecture. Input was: {sourceString}");
                }
            }

            try
            {
                // An optional group can succeed with an empty capture, as in "ntx86.". The length
                // check keeps such parts null instead of passing empty text to int.Parse.
                if (match.Groups["major"].Success && match.Groups["major"].Value.Trim().Length > 0)
                {
                    MajorVersion = int.Parse(match.Groups["major"].Value.Trim());
                }

                if (match.Groups["minor"].Success && match.Groups["minor"].Value.Trim().Length > 0)
                {
                    MinorVersion = int.Parse(match.Groups["minor"].Value.Trim());
                }

                if (match.Groups["product"].Success && match.Groups["product"].Value.Trim().Length > 0)
                {
                    ProductType = int.Parse(match.Groups["product"].Value.Trim());
                }

                if (match.Groups["suite"].Success && match.Groups["suite"].Value.Trim().Length > 0)
                {
                    SuiteMask = int.Parse(match.Groups["suite"].Value.Trim());
                }

                if (match.Groups["buildnumber"].Success && match.Groups["buildnumber"].Value.Trim().Length > 0)
                {
                    BuildNumber = int.Parse(match.Groups["buildnumber"].Value.Trim());
                }
            }
            catch (FormatException e)
            {
                // The FormatException is kept as the inner exception, so callers get
                // InfParserException for non-numeric parts as they do for a failed match.
                throw new InfParserException(InternalErrorCode.InfParser_TargetOsVersionNotRecognized, $"Failed to parse part of target version string. Input was: {sourceString}", e);
            }
        }

        /// <summary>
        /// A null value in these properties means that part was absent or blank in the source
        /// string.
        /// </summary>
        public InfTargetOsArch Architecture { get; private set; }
        public int? MajorVersion { get; private set; }
        public int? MinorVersion { get; private set; }
        public int? ProductType { get; private set; }
        public int? SuiteMask { get; private set; }
        public int? BuildNumber { get; private set; }
    }
}

/*
 * Turns the text of an INF file into an InfDocument. Parse(filePath) reads the lines through the
 * file-system abstraction and hands them to Parse(text, filePath). That overload splits the text
 * into named sections and follows the first Manufacturer line to its models section, whose entries
 * give the device IDs. It reads driver version, date, class, extension ID and catalog file from
 * the Version section. Driver and catalog file names are joined onto the INF's own directory.
 * Every failure surfaces as InfParserException with a specific code. The async overloads run the
 * same parse on a thread-pool task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.Inf
{
    public class InfParser : IInfParser
    {
        /// <summary>
        /// Month first with two-digit fields, as in "06/21/2021", parsed with the invariant
        /// culture.
        /// </summary>
        private const string DateFormat = "MM/dd/yyyy";
        /// <summary>
        /// Captures the field after the first comma that follows '='. For "%DevDesc% = InstallSec,
        /// PCI\VEN_1&amp;DEV_2" the capture is "PCI\VEN_1&amp;DEV_2". Any further comma-separated
        /// IDs on the line are not captured.
        /// </summary>
        private const string DeviceIdPattern = @"\S*\s*=\s*[^,]*,\s*([^\s,]*)";
        private const string DriverVerRegexPattern = @"\s*DriverVer\s*=\s*(\S+)\s*,\s*(\S+)";
        private const string DriverVersionEntryName = "DriverVer";
        private const string ManufacturerSectionName = "Manufacturer";
        /// <summary>
        /// The greedy ".*=" skips to the last '=', and the group then takes the first token up to
        /// whitespace or a comma. For "%Mfg% = Models, NTamd64" this gives "Models".
        /// </summary>
        private const string ModelsSectionNameRegexPattern = @".*=\s*([^\s,]+)\s*";
        /// <summary>
        /// A header must be the whole line: brackets around a name with no spaces, then only
        /// trailing whitespace. A header followed by a comment does not match and is kept as an
        /// ordinary content line.
        /// </summary>
        private const string SectionRegexPattern = @"^\[(\S*)\]\s*$";
        private const string VersionSectionName = "Version";
        private const string SourceDiskFilesSectionName = "SourceDisksFiles";
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Builds the target OS object from the decoration text on the Manufacturer line, such as
        /// "NTamd64", or from "nt" when the line has none.
        /// </summary>
        private readonly Func<string, IInfTargetOsVersion> _targetOsVersionFactory;

        public InfParser(IFileSystem fileSystem, Func<string, IInfTargetOsVersion> targetOsVersionFactory)
        {
            _fileSystem = fileSystem;
            _targetOsVersionFactory = targetOsVersionFactory;
        }

        public IInfDocument Parse(string filePath)
        {
            var lines = default(string[]);

            // Any read failure, whether the file is missing, access is denied or the path is bad,
            // is rewrapped with the ReadingFileFailed code. The original exception is kept as the
            // inner exception.
            try
            {
                lines = _fileSystem.File.ReadAllLines(filePath);
            }
            catch (Exception ex)
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_ReadingFileFailed,
                    $"Reading the {filePath} file failed.",
                    ex);
            }

            return Parse(lines, filePath);
        }

        public IInfDocument Parse(string[] text, string filePath)
        {
            // Rejects null input, and input whose every line is empty or whitespace, before any
            // section parsing.
            if (text == null || !text.Any(
                l => (string.IsNullOrEmpty(l) == false) && (string.IsNullOrWhiteSpace(l) == false)))
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_TextToParseNullOrEmpty,
                    "Text to parse is null or empty",
                    new ArgumentNullException(nameof(text)));
            }

            if (filePath.IsNull())
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_ArgumentIsNull,
                    "Provided inf file path is null.");
            }

            var sections = ParseInfSections(text);

            // GetSection throws when there is no Manufacturer section. An empty section gives null
            // here, which ParseModelsSectionName then rejects. Only the first manufacturer entry
            // is used.
            var manufacturerSectionLine = GetSection(sections, ManufacturerSectionName)?.FirstOrDefault();

            var modelsSectionName = ParseModelsSectionName(manufacturerSectionLine);

            // This must run after ParseModelsSectionName. That call has already thrown on a null
            // or empty line, so the Split inside ParseTargetVersion always has a string to work
            // on.
            var targetVersion = ParseTargetVersion(manufacturerSectionLine);

            // The lookup also matches decorated names, so a models name of "Models" finds a
            // "[Models.NTamd64]" section. An empty models name, from a Manufacturer line with no
            // '=', makes TryGetSection throw SectionNameNullOrEmpty.
            var modelsSectionLines = GetSection(sections, modelsSectionName);
            var versionSectionLines = GetSection(sections, VersionSectionName);

            var infDirectory = _fileSystem.Path.GetDirectoryName(filePath);

            var driverFilesSectionLines = Enumerable.Empty<string>();
            var driverFiles = Enumerable.Empty<string>();
            // SourceDisksFiles is optional, and without it the document carries an empty driver
            // file list. With several decorated variants, the first one the dictionary enumerates
            // is taken.
            if (TryGetSection(sections, SourceDiskFilesSectionName, out driverFilesSectionLines))
            {
                driverFiles = ParseDriverFiles(driverFilesSectionLines, infDirectory);
            }

            // The first Version line containing "DriverVer" is used, matched case-sensitively
            // anywhere in the line. If there is none the value is null, and ParseDriverVersion
            // throws on it.
            var driverVerLine =
                versionSectionLines.FirstOrDefault(l => l.Contains(DriverVersionEntryName));

            // An empty models section is accepted and yields an empty ID list, which later matches
            // no device.
            var deviceIds = ParseDeviceIdsList(modelsSectionLines);

            var driverVersion = ParseDriverVersion(driverVerLine);
            var driverDate = ParseDriverDate(driverVerLine);
            var className = ParseClassName(versionSectionLines);

            // The extension ID and catalog file are parsed inline. A missing CatalogFile entry
            // therefore throws only after every other field has parsed.
            return new InfDocument(
                deviceIds,
                driverVersion,
                driverDate,
                className,
                ParseExtensionId(versionSectionLines),
                filePath,
                driverFiles,
                ParseCatFile(versionSectionLines, infDirectory),
                targetVersion);
        }

        public async Task<IInfDocument> ParseAsync(string[] text, string filePath)
        {
            // Task.Run moves the synchronous parse off the caller's thread. Exceptions from the
            // parse are rethrown when the task is awaited.
            return await Task.Run(() => Parse(text, filePath));
        }

        public async Task<IInfDocument> ParseAsync(string filePath)
        {
            return await Task.Run(
                () => Parse(filePath));
        }

        private IEnumerable<string> GetSection(
            IDictionary<string, IEnumerable<string>> infSections,
            string sectionName)
        {
            // This is the mandatory form of TryGetSection: a missing section becomes
            // SectionNotFound instead of false.
            if (!TryGetSection(infSections, sectionName, out var sectionLines))
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_SectionNotFound,
                    $@"Section {sectionName} not found");
            }

            return sectionLines;
        }

        private bool TryGetSection(
            IDictionary<string, IEnumerable<string>> infSections,
            string sectionName,
            out IEnumerable<string> sectionLines)
        {
            sectionLines = null;
            // A null or empty name is treated as a caller error and throws, rather than simply
            // reporting that the section was not found.
            if ((string.IsNullOrEmpty(sectionName)))
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_SectionNameNullOrEmpty,
                    "Section name is null or empty",
                    new ArgumentNullException(nameof(sectionName)));
            }

            // A key matches when it equals the name ignoring case, or starts with the name plus
            // '.', as in "Models.NTamd64" for "Models". The first matching key in enumeration
            // order wins.
            var section = infSections.FirstOrDefault(
                p =>
                    p.Key.Equals(sectionName, StringComparison.CurrentCultureIgnoreCase) ||
                    p.Key.StartsWith(sectionName + ".", StringComparison.InvariantCultureIgnoreCase));

            // When nothing matches, FirstOrDefault returns a default pair whose Key is null, and
            // that is how a miss is detected.
            if ((section.Key.IsNull()))
            {
                return false;
            }

            sectionLines = section.Value;
            return true;
        }

        private IEnumerable<string> ParseDeviceIdsList(IEnumerable<string> modelsSectionLines)
        {
            var result = new List<string>();

            // Lines the pattern does not match are skipped. Duplicate IDs are kept, and their
            // order follows the section.
            foreach (var line in modelsSectionLines)
            {
                var match = Regex.Match(line, DeviceIdPattern, RegexOptions.Singleline);
                if (match.Success)
                {
                    result.Add(match.Groups[1].Value);
                }
            }

            return result;
        }

        private DateTime ParseDriverDate(string driverVerLine)
        {
            if (string.IsNullOrEmpty(driverVerLine))
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_DriverVersionLineNullOrEmpty,
                    "Driver version line is null or empty",
                    new ArgumentNullException(nameof(driverVerLine)));
            }

            var match = Regex.Match(driverVerLine, DriverVerRegexPattern);
            if (match.Success)
            {
                try
                {
                    // ParseExact requires the exact month/day/year layout. Any mismatch is
                    // rewrapped with the DriverVersionDateParseFailed code.
                    return DateTime.ParseExact(match.Groups[1].Value, DateFormat, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    throw new InfParserException(
                        InternalErrorCode.InfParser_DriverVersionDateParseFailed,
                        "Driver version date parse failed!",
                        ex);
                }
            }
            else
            {
                // This is reached when the line contains "DriverVer" but has no comma-separated
                // date and version after '='.
                throw new InfParserException(
                    InternalErrorCode.InfParser_DriverVersionDateParseFailed,
                    "Driver version date parse failed!");
            }
        }

        private Version ParseDriverVersion(string driverVerLine)
        {
            if (string.IsNullOrEmpty(driverVerLine))
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_DriverVersionLineNullOrEmpty,
                    "Driver version line is null or empty",
                    new ArgumentNullException(nameof(driverVerLine)));
            }

            var match = Regex.Match(driverVerLine, DriverVerRegexPattern);
            if (match.Success)
            {
                try
                {
                    return Version.Parse(match.Groups[2].Value);
                }
                catch (Exception ex)
                {
                    throw new InfParserException(
                        InternalErrorCode.InfParser_DriverVersionParseFailed,
                        "Driver version parse failed!",
                        ex);
                }
            }
            else
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_DriverVersionParseFailed,
                    "Driver version parse failed!");
            }
        }

        private string ParseClassName(IEnumerable<string> versionLines)
        {
            // Matches lines such as "Class = Display ; note" and gives "Display". "ClassGuid =
            // {...}" does not match, because "class" must be followed directly by optional spaces
            // and '='.
            var regexObj = new Regex(@"^\s*class\s*=\s*(?<ClassGroup>[^; \t\n]+)\s*(;.*)?$",
                RegexOptions.IgnoreCase);

            foreach (var line in versionLines)
            {
                var match = regexObj.Match(line);

                if (match.Success)
                {
                    return match.Groups["ClassGroup"].Value;
                }
            }

            // A Version section without a Class entry is an error, not a null result.
            throw new InfParserException(InternalErrorCode.InfParser_DeviceClassEntryNotFound, "Failed to match device class entry in Version section");
        }

        private Guid? ParseExtensionId(IEnumerable<string> versionLines)
        {
            // This has the same shape as the class pattern, applied to the ExtensionId key.
            var regexObj = new Regex(@"^\s*ExtensionId\s*=\s*(?<ExtIdGroup>[^; \t\n]+)\s*(;.*)?$",
                RegexOptions.IgnoreCase);

            foreach (var line in versionLines)
            {
                var match = regexObj.Match(line);

                if (match.Success)
                {
                    // The first matching line wins. A value that is not a GUID makes the Guid
                    // constructor throw directly, without the InfParserException wrapper.
                    return new Guid(match.Groups["ExtIdGroup"].Value);
                }
            }

            // No ExtensionId line is a valid outcome, and it gives null.
            return null;
        }

        private IDictionary<string, IEnumerable<string>> ParseInfSections(string[] text)
        {
            var result = new Dictionary<string, IEnumerable<string>>();
            var currentSectionName = string.Empty;
            var currentSectionContent = new List<string>();

            foreach (var line in text)
            {
                // Each line is either a section header, which switches the current section, or
                // content for the section being collected.
                var match = Regex.Match(line, SectionRegexPattern, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // Only a named section is stored when a new header starts.
                    if (!string.IsNullOrEmpty(currentSectionName))
                    {
                        // The content list is copied before Clear, so the stored section keeps its
                        // lines while the shared buffer is reused for the next one.
                        result.Add(currentSectionName, new List<string>(currentSectionContent));
                        currentSectionContent.Clear();
                    }
                    currentSectionName = match.Groups[1].Value;
                }
                else
                {
                    // Blank lines and lines whose first character is ';' are dropped. A comment
                    // indented with whitespace is kept as content.
                    if (!string.IsNullOrWhiteSpace(line) && !line.StartsWith(";"))
                        currentSectionContent.Add(line);
                }
            }
            // The last section has no following header to flush it, so it is added after the loop.
            // Text with no header at all ends up under an empty name.
            result.Add(currentSectionName, new List<string>(currentSectionContent));

            return result;
        }

        private string ParseModelsSectionName(string manufaturerSectionLine)
        {
            if (string.IsNullOrEmpty(manufaturerSectionLine))
            {
                throw new InfParserException(
                    InternalErrorCode.InfParser_ManufacturerSectionLineNullOrEmpty,
                    "Manufacturer section line is null or empty",
                    new ArgumentNullException(nameof(manufaturerSectionLine)));
            }

            var match = Regex.Match(
                manufaturerSectionLine,
                ModelsSectionNameRegexPattern,
                RegexOptions.IgnoreCase | RegexOptions.Singleline);

            var result = string.Empty;

            // A line with no '=' fails the match and yields an empty string, not an exception.
            if (match.Success)
            {
                result = $@"{match.Groups[1]}";
            }

            return result;
        }

        private IInfTargetOsVersion ParseTargetVersion(string manufacturerSectionLine)
        {
            // "%Mfg% = Models, NTamd64" splits into "%Mfg% ", " Models" and " NTamd64", so part 2,
            // trimmed, is "NTamd64". With several decorations only the first is used.
            var modelsSectionLineParts = manufacturerSectionLine.Split(
                new[] { ',', '=' }, StringSplitOptions.RemoveEmptyEntries);

            if (modelsSectionLineParts.Length > 2)
            {
                return _targetOsVersionFactory($@"{modelsSectionLineParts[2].Trim()}");
            }

            // A line that names only a models section gets the default target "nt".
            return _targetOsVersionFactory("nt");
        }

        private IEnumerable<string> ParseDriverFiles(IEnumerable<string> sourceDiskFilesLines, string infDir)
        {
            var result = new List<string>();
            if (sourceDiskFilesLines == null)
                return result;

            // Takes the file name before '=' and requires a disk ID after it. "a.sys = 1,," gives
            // "a.sys", and lines without '=' are skipped.
            var diskFileLineRegex = new Regex(@"^\s*(?<fileName>\S+)\s*=\s*(?<diskId>[^\s,]+)");

            foreach (var line in sourceDiskFilesLines)
            {
                var match = diskFileLineRegex.Match(line);

                if (match.Success)
                {
                    // Source file names are resolved relative to the INF's directory, not to the
                    // working directory.
                    result.Add(System.IO.Path.Combine(infDir, match.Groups["fileName"].Value));
                }
            }

            return result;
        }

        private string ParseCatFile(IEnumerable<string> versionLines, string infDir)
        {
            // The pattern is not anchored and is case-sensitive, so "catalogfile" or a decorated
            // "CatalogFile.NT" line does not match.
            var regexObj = new Regex(@"\s*CatalogFile\s*=\s*(?<catFileName>\S+)\s*");

            foreach (var line in versionLines)
            {
                var match = regexObj.Match(line);

                if (match.Success)
                {
                    var catFileName = match.Groups["catFileName"].Value;

                    // For "CatalogFile = x.cat" the result is the INF directory joined with
                    // "x.cat". The first matching line wins.
                    return System.IO.Path.Combine(infDir, catFileName);
                }
            }

            throw new InfParserException(InternalErrorCode.InfParser_CatalogFileEntryNotFound, "Could not parse catalog file entry.");
        }
    }
}

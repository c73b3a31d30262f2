/*
 * Operating system record for telemetry: edition, build, build type, version, language and status
 * as strings, plus an IsMachineDirty flag.
 */
namespace ClientApp.Dto
{
    public class OsInfoDto
    {
        public string Edition { get; set; }

        public string Build { get; set; }

        public string BuildType { get; set; }

        public string Version { get; set; }

        public string OsLanguage { get; set; }

        public string Status { get; set; }

        public bool IsMachineDirty { get; set; }
    }
}

/*
 * Storage controller record for telemetry: name, manufacturer, status, driver name and version,
 * all strings.
 */
namespace ClientApp.Dto
{
    public class StorageControllerDto
    {
        public string ControllerName { get; set; }

        public string Manufacturer { get; set; }

        public string Status { get; set; }

        public string DriverName { get; set; }

        public string Version { get; set; }
    }
}

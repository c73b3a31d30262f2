/*
 * Fills the general fields of the shared telemetry object. It reads the region name from the
 * current user's registry, RAM usage from WMI, and install and last-send times from a scheduled
 * task in the root Task Scheduler folder. It also reads the file version of the configured client
 * executable. Collect calls the private helpers one after another and writes each result straight
 * into the passed-in object.
 */
using ClientApp.Dto;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using Serilog;
using TeltaNia.Config;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Management;
using System.IO;

namespace TeltaNia.Collectors
{
    internal class BaseCollector : ICollector
    {
        private ILogger _logger = Log.ForContext(typeof(BaseCollector));

        public void Collect(TelemetryDto data)
        {
            _logger.Verbose("[Collect] start");
            data.Location = GetLocation();
            data.TotalRamUtilization = GetRamUtilization();
            // Installation time is the task's last registration time and send time is its last run
            // time. Both are converted to Unix seconds.
            data.InstallationTimestamp = GetUnixTimestamp(GetTask("LanberoDataSender").GetLastRegistrationTime());
            data.DataSendTimestamp = GetUnixTimestamp(GetTask("LanberoDataSender").LastRunTime);
            data.ClientVersion = GetFileVersion(Path.Combine(AppConfigProvider.InstallationExePath));
            _logger.Verbose("[Collect] end");
        }

        private string GetFileVersion(string fullPath)
        {
            if (!File.Exists(fullPath)) return "";
            var fvInfo = FileVersionInfo.GetVersionInfo(fullPath);
            return fvInfo.FileVersion;
        }

        private double GetRamUtilization()
        {
            var searcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
            var allSystemMemory = searcher
                .Get()
                .Cast<ManagementObject>()
                .Select(mo => new
                {
                    FreeRAM = double.Parse(mo["FreePhysicalMemory"].ToString()),
                    TotalRAM = double.Parse(mo["TotalVisibleMemorySize"].ToString())
                })
                .FirstOrDefault();

            // Percentage of memory in use. For example, total 16,000,000 and free 4,000,000 give
            // (16,000,000 - 4,000,000) / 16,000,000 * 100 = 75. The result is 0 when the query
            // yields no object.
            return allSystemMemory != null ? (allSystemMemory.TotalRAM - allSystemMemory.FreeRAM) / allSystemMemory.TotalRAM * 100 : 0;
        }

        private string GetLocation()
        {
            using var regionKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\International\Geo");
            // A missing Name value yields "unknown". Otherwise the stored geo name is compared
            // with the Name of a RegionInfo built from every specific culture, and the first
            // match's English name is returned.
            var geoName = (string)regionKey.GetValue("Name");

            if (geoName == null)
                return "unknown";

            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(x => new RegionInfo(x.ToString()))
                .FirstOrDefault(r => r.Name == geoName)
                .EnglishName;
        }

        private Task GetTask(string name)
        {
            using var ts = new TaskService();
            var tf = ts.GetFolder(@"\");
            var tasks = tf.GetTasks();
            // Only the root folder is searched, and the task name is matched case-insensitively.
            // The result is null when no task matches.
            return tasks.FirstOrDefault(t =>
                t.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        private long GetUnixTimestamp(DateTime dateTime)
        {
            // The cast treats a DateTime of Unspecified kind as local time, so the result depends
            // on the machine's time zone offset.
            return ((DateTimeOffset)dateTime).ToUnixTimeSeconds();
        }
    }
}

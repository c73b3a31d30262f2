/*
 * Builds the operating-system section of the telemetry from the Win32_OperatingSystem WMI class
 * plus one registry check, then stores it on the shared object.
 */
using System;
using ClientApp.Dto;
using Microsoft.Win32;
using System.Management;

namespace TeltaNia.Collectors
{
    internal class OsInfoCollector : ICollector
    {
        public void Collect(TelemetryDto data)
        {
            data.OsInfo = GetOsInfo();
        }

        private OsInfoDto GetOsInfo()
        {
            // Every field starts empty, so a query that returns no object still yields a DTO of
            // empty strings.
            var osEdition = string.Empty;
            var osBuild = string.Empty;
            var osBuildType = string.Empty;
            var osVersion = string.Empty;
            var osLanguage = string.Empty;
            var status = string.Empty;
            bool isMachineDirty = false;

            var query = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
            using (var searcher = new ManagementObjectSearcher(query))
            {
                // If several objects come back, each one overwrites the previous values, so the
                // last one wins.
                foreach (var managementObject in searcher.Get())
                {

                    osEdition = managementObject["Caption"].ToString();
                    osVersion = managementObject["Version"].ToString();
                    osBuild = managementObject["BuildNumber"].ToString();
                    osBuildType = managementObject["BuildType"].ToString();
                    osLanguage = managementObject["OSLanguage"].ToString();
                    status = managementObject["Status"].ToString();
                }
            }

            var telemetryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Lanbero\\Telemetry");
            var value = telemetryKey?.GetValue("Dirty");

            // The machine counts as dirty whenever the value exists, whatever its content. A
            // missing key or missing value leaves the flag false.
            if (value != null)
            {
                isMachineDirty = true;
            }

            return new OsInfoDto
            {
                Edition = osEdition,
                Build = osBuild,
                BuildType = osBuildType,
                Version = osVersion,
                OsLanguage = osLanguage,
                Status = status,
                IsMachineDirty = isMachineDirty
            };
        }
    }
}

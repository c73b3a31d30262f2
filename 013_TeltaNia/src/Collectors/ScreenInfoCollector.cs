using ClientApp.Dto;
using TeltaNia.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TeltaNia.Collectors
{
    internal class ScreenInfoCollector : ICollector
    {
        public void Collect(TelemetryDto data)
        {
            data.ScreenSizes = GetScreenSizesInfo().ToList();
        }

        public IEnumerable<ScreenInfoDto> GetScreenSizesInfo()
        {
            var screenList = new ManagementObjectSearcher("Select * From Win32_VideoController")
                .Get()
                .CastToList();

            for (var i = 0; i < screenList.Count; i++)
                yield return new ScreenInfoDto
                {
                    HorizontalResolution = Convert.ToDouble(screenList[i]["CurrentHorizontalResolution"]),
                    VerticalResolution = Convert.ToDouble(screenList[i]["CurrentVerticalResolution"])
                };
        }
    }
}

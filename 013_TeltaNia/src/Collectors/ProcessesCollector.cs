/*
 * Reads the configured process-info file and turns it into averages and a ranking on the telemetry
 * object. Lines are taken in pairs. The first line of a pair holds two numbers separated by a
 * slash, and the second holds space-separated name|value entries. A missing or empty file, or no
 * complete pair, is logged as a warning and leaves the telemetry unchanged. Parse errors in the
 * numbers are logged and swallowed outside development.
 */
using ClientApp.Dto;
using Serilog;
using TeltaNia.Config;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TeltaNia.Collectors
{
    internal class ProcessesCollector : ICollector
    {
        private ILogger _log = Log.ForContext(typeof(ProcessesCollector));

        public void Collect(TelemetryDto data)
        {
            SetProcessesInfo(data);
        }

        private void SetProcessesInfo(TelemetryDto data)
        {
            _log.Verbose("SetProcessesInfo start");

            var processDataPath = AppConfigProvider.ProcessInfoFilePath;
            if (processDataPath is null || !File.Exists(processDataPath))
            {
                _log.Warning("Process info file does not exist");
                return;
            }

            var fileDataLines = File.ReadAllLines(processDataPath);
            if (fileDataLines == null || !fileDataLines.Any())
            {
                _log.Warning("File is empty");
                return;
            }

            // Chunk(2) groups lines in pairs. With an odd line count the last group has one line
            // and is skipped below; for example, five lines give two pairs plus one leftover.
            var groupedSamplesData = fileDataLines.Chunk(2)
                                                  .ToList();

            if(groupedSamplesData == null || !groupedSamplesData.Any())
            {
                _log.Warning("File does not contain valid data");
                return;
            }

            var appsData = new List<string>();
            var processesData = new List<string[]>();

            foreach (var dataSamples in groupedSamplesData)
            {
                if (dataSamples.Length != 2)
                {
                    _log.Warning("Cannot find two records in the group");
                    continue;
                }

                appsData.Add(dataSamples[0]);
                processesData.Add(dataSamples[1].Split(" "));
            }

            if (!appsData.Any() || !processesData.Any())
            {
                _log.Warning("Cannot find valid apps or processses usage");
                return;
            }

            try
            {
                // The two numbers of each first line are averaged separately. For example, "3/40"
                // and "5/60" give 4 applications and 50 in total, so 46 background processes.
                double appsAvg = appsData.Select(x => int.Parse(x.Split("/")[0])).Average();
                double procAvg = appsData.Select(x => int.Parse(x.Split("/")[1])).Average();

                Dictionary<string, double> combinedDict = new();

                // Entries from every sample are flattened and their values summed per name, so a
                // process that appears in several samples accumulates its values.
                foreach (var dataSample in processesData.SelectMany(dataSample => dataSample))
                {
                    var specificData = dataSample.Split("|");

                    _log.Verbose($"Specific data length: {specificData.Length}");
                    foreach(var el in specificData)
                    {
                        _log.Verbose(el);
                    }

                    // An entry without exactly one bar is skipped with a warning. This includes
                    // the empty strings produced by doubled spaces.
                    if (specificData.Length != 2)
                    {
                        _log.Warning("Specific data does not contain valid data");
                        continue;
                    }

                    if (combinedDict.ContainsKey(specificData[0]))
                        combinedDict[specificData[0]] += Convert.ToDouble(specificData[1]);
                    else
                        combinedDict[specificData[0]] = Convert.ToDouble(specificData[1]);
                }

                // Names are ranked by summed value, highest first, and at most 20 are kept.
                List<string> sample = combinedDict.Count > 20 ?
                                        combinedDict.OrderByDescending(x => x.Value)
                                                    .Take(20)
                                                    .Select(x => x.Key).ToList() :
                                        combinedDict.OrderByDescending(x => x.Value)
                                                    .Select(x => x.Key).ToList();

                data.Applications = appsAvg;
                data.BackgroundProcesses = procAvg - appsAvg;
                data.TotalApplications = procAvg;

                for (var index = 0; index < sample.Count; index++)
                {
                    data.ProcessesRanked.Add(sample[index]);
                }                                                                               
            }       
            catch (Exception exception)
            {
                _log.Error(exception, "Exception was thrown in SetProcessesInfo");

                if (new AppConfigProvider().IsDevelopment())
                {
                    throw;
                }             
            }
            
            _log.Verbose("SetProcessesInfo end");
        }
    }
}

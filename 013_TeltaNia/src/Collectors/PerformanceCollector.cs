/*
 * Samples system-wide counters over one second and keeps the readings in private properties. It
 * covers the processor, physical disks, the first network interface and 3D GPU engines. The
 * readings are then copied onto the telemetry object. MeasureMetrics must run before SetMetrics,
 * because SetMetrics only reads what the last measurement stored.
 */
using ClientApp.Dto;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using System.Threading;
using System.Linq;

namespace TeltaNia.Collectors
{
    internal class PerformanceCollector : ICollector
    {
        private double TotalProcessorTime { get; set; }
        private double TotalGpusUtilization { get; set; }

        private double TotalDiskTime { get; set; }

        private double TotalDiskWriteInKB { get; set; }

        private double TotalDiskReadInKB { get; set; }

        private double TotalDataReceivedInKB { get; set; }

        private double TotalDataSentInKB { get; set; }

        private double TotalAvgDiskQueueLength { get; set; }

        public void Collect(TelemetryDto data)
        {
            MeasureMetrics();
            SetMetrics(data);
        }

        private void MeasureMetrics()
        {
            var processorCounter = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            var diskTimeCounter = new PerformanceCounter("PhysicalDisk", "% Disk Time", "_Total");
            var diskReadCounter = new PerformanceCounter("PhysicalDisk", "Disk Read Bytes/sec", "_Total");
            var diskWriteCounter = new PerformanceCounter("PhysicalDisk", "Disk Write Bytes/sec", "_Total");
            var avgQueue = new PerformanceCounter("PhysicalDisk", "Avg. Disk Queue Length", "_Total");

            var networkInterfaceCategory = new PerformanceCounterCategory("Network Interface");
            // Only the first instance name the category reports is used, so on machines with
            // several adapters the others are not measured.
            var instanceNameInterfaceNetworPerf = networkInterfaceCategory.GetInstanceNames()[0];
            var receivedCounter = new PerformanceCounter("Network Interface", "Bytes Received/sec", instanceNameInterfaceNetworPerf);
            var sendCounter = new PerformanceCounter("Network Interface", "Bytes Sent/sec", instanceNameInterfaceNetworPerf);

            var category = new PerformanceCounterCategory("GPU Engine");
            // Only GPU engine instances whose names end in engtype_3D are kept, and their
            // Utilization Percentage counters are summed later. For example, two such engines at
            // 30 and 20 percent give a total of 50.
            var instancesList = category.GetInstanceNames().Where(counterName => counterName.EndsWith("engtype_3D"));
            var countersList = instancesList.SelectMany(counterName => category.GetCounters(counterName))
                                            .Where(counter => counter.CounterName.Equals("Utilization Percentage"))
                                            .ToList();

            // Rate and percentage counters need two samples. This first NextValue call on each
            // counter only sets a baseline, and its result is discarded.
            countersList.ForEach(x => x.NextValue());
            processorCounter.NextValue();
            diskTimeCounter.NextValue();
            diskReadCounter.NextValue();
            diskWriteCounter.NextValue();
            receivedCounter.NextValue();
            sendCounter.NextValue();
            avgQueue.NextValue();

            // The one-second pause is the interval between the baseline and the second sample, so
            // the values read next are averages over that second.
            Thread.Sleep(TimeSpan.FromSeconds(1));

            TotalGpusUtilization = countersList.Sum(x => x.NextValue());
            TotalProcessorTime = processorCounter.NextValue();
            TotalDiskTime = diskTimeCounter.NextValue();
            // Bytes per second are divided by 1024. For example, 2,048,000 bytes/s becomes 2000
            // KB/s.
            TotalDiskReadInKB = diskReadCounter.NextValue() / 1024;
            TotalDiskWriteInKB = diskWriteCounter.NextValue() / 1024;
            TotalDataReceivedInKB = receivedCounter.NextValue() / 1024;
            TotalDataSentInKB = sendCounter.NextValue() / 1024;
            TotalAvgDiskQueueLength = avgQueue.NextValue();
        }

        private void SetMetrics(TelemetryDto data)
        {
            data.TotalGpusUtilization = TotalGpusUtilization;
            data.TotalProcessorTime = TotalProcessorTime;
            // Casting to long truncates toward zero. For example, 0.9 percent disk time or a queue
            // length of 0.7 reports as 0.
            data.TotalDiskTime = (long)TotalDiskTime;
            data.TotalDiskReadInKB = (long)TotalDiskReadInKB;
            data.TotalDiskWriteInKB = (long)TotalDiskWriteInKB;
            data.TotalDataReceivedInKB = (long)TotalDataReceivedInKB;
            data.TotalDataSentInKB = (long)TotalDataSentInKB;
            data.TotalAvgDiskQueueLength = (long)TotalAvgDiskQueueLength;
        }
    }
}

using System.Diagnostics;
using System.Linq;
using Domain.DataInterfaces;

namespace Data.Access
{
    /// <summary>
    /// One "PhysicalDisk" performance counter of one disk, such as "Disk Read Bytes/sec". Windows
    /// names the disk's counter instance after its number and drive letters, e.g. "0 C: D:".
    /// </summary>
    public class DiskPerformanceCounterProvider : IDiskPerformanceCounterProvider
    {
        private const string CategoryName = "PhysicalDisk";
        private readonly string _counterName;
        private PerformanceCounter _counter;

        public DiskPerformanceCounterProvider(string counterName, int diskId)
        {
            _counterName = counterName;
            DiskId = diskId;
        }

        public int DiskId { get; }

        /// <summary>
        /// The counter is opened on the first read. A rate counter gives 0 on its first read.
        /// </summary>
        public float GetValue()
        {
            if (_counter is null)
            {
                var instanceName = new PerformanceCounterCategory(CategoryName).GetInstanceNames()
                    .First(name => name == DiskId.ToString() || name.StartsWith(DiskId + " "));
                _counter = new PerformanceCounter(CategoryName, _counterName, instanceName, true);
            }

            return _counter.NextValue();
        }
    }
}

/*
 * Injects drivers from several paths into recovery partitions and reports integer progress.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.DriverInjection
{
    public interface IDriverInjector
    {
        Task InjectDriverToRecoveryPartitionsAsync(IEnumerable<string> driversPaths, IProgress<int> progress);
    }
}

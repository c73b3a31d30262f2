/*
 * A disposable integer progress reporter with a change event, a count, and Get overloads that
 * return child reporters.
 */
using System;

namespace SetupCore.Interfaces
{
    public interface ICumulatedProgress : IProgress<int>, IDisposable
    {
        event EventHandler<int> ProgressChanged;

        int Count { get; set; }

        ICumulatedProgress Get(int minVal, int maxVal);

        IProgress<int> Get();
    }
}

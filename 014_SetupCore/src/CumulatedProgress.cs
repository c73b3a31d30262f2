/*
 * Splits one progress handler into slices so that several steps, each reporting 0–100, add up to a
 * single 0–100 value. A child made by Get forwards each report, rescaled by Map into its slice, to
 * the parent's ProgressChanged event. The parent's own subscription to that event then calls its
 * handler, and nested children chain the same way. Get() hands out the next equal slice on each
 * call and counts them in _index, so Count must be set before the first call.
 */
using System;
using SetupCore.Interfaces;

namespace SetupCore
{
    public class CumulatedProgress : ICumulatedProgress
    {
        public event EventHandler<int> ProgressChanged;
        private Action<int> _handler;
        private int _index;

        /// <summary>
        /// Uses integer division, so Count 3 gives 33 and the slices are 0–33, 33–66 and 66–99;
        /// Count 0 throws DivideByZeroException.
        /// </summary>
        private int Fraction => 100 / Count;

        public CumulatedProgress(Action<int> handler)
        {
            _handler = handler;
            ProgressChanged += OnProgressChanged;
        }

        public CumulatedProgress(int count, Action<int> handler) : this(handler)
        {
            Count = count;
        }

        public int Count { get; set; }

        public void Report(int value)
        {
            ProgressChanged?.Invoke(this, value);
        }

        public IProgress<int> Get()
        {
            int index = _index;
            ICumulatedProgress result = Get(index * Fraction, (index + 1) * Fraction);
            _index++;
            return result;
        }

        public ICumulatedProgress Get(int minVal, int maxVal)
        {
            return new CumulatedProgress(p => { ProgressChanged.Invoke(this, Map(p, minVal, maxVal)); });
        }

        private int Map(int value, int minVal, int maxVal)
        {
            // For example, value 50 in the slice 33–66 gives 50 × 0.33 + 33 = 49.5, which the cast
            // truncates to 49.
            return (int) (value * ((maxVal - minVal) / 100d) + minVal);
        }

        private void OnProgressChanged(object sender, int value)
        {
            _handler.Invoke(value);
        }

        public void Dispose()
        {
            ProgressChanged -= OnProgressChanged;
        }
    }
}

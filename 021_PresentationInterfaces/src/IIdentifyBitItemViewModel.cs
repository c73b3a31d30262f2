/*
 * Describes one bit-range entry of identify data, bounded by BitLow and BitHigh and shown as
 * read-only text, with a settable visibility flag.
 */
using System;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IIdentifyBitItemViewModel : INotifyPropertyChanged
    {
        uint BitLow { get; }
        uint BitHigh { get; }
        string Bits { get; }
        string Description { get; }
        string Value { get; }
        string Name { get; }
        string Type { get; }
        bool IsVisible { get; set; }
    }
}

/*
 * One Smart entry: its SmartName, raw data text, an optional SmartStatus and settable visibility.
 */
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface ISmartViewModel : INotifyPropertyChanged
    {
        SmartName Name { get; }
        string RawData { get; }
        SmartStatus? Status { get; }
        bool IsVisible { get; set; }
    }
}

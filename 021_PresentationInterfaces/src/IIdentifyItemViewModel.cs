/*
 * Describes one identify item of a given IdentifyType, shown as read-only text, whose bit-range
 * entries sit in Bits; a view can hide or show it through IsVisible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IIdentifyItemViewModel : INotifyPropertyChanged
    {
        IdentifyType IdentifyType { get; }
        string Description { get; }
        string Value { get; }
        string Type { get; }
        string Words { get; }
        bool IsVisible { get; set; }
        List<IIdentifyBitItemViewModel> Bits { get; }
    }
}

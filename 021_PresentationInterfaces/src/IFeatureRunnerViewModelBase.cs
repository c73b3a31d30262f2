/*
 * Common shape of a runnable feature: run and cancel commands, status, completion percent and
 * running flag, plus a FeatureStatusEventHandler event for listeners.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace Presentation.Interfaces
{
    public interface IFeatureRunnerViewModelBase : INotifyPropertyChanged
    {
        uint DeviceNumber { get; }
        ICommand RunCommand { get; }
        ICommand CancelCommand { get; }
        FeatureStatus Status { get; }
        int CompletionPercent { get; }
        bool IsRunning { get; }
        event EventHandler FeatureStatusEventHandler;
    }
}

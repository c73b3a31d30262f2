/*
 * Base for view models that run a feature for one device and report its progress. Derived classes
 * supply RunFeatureAsync and CancelFeatureAsync. The handlers here update CompletionPercent,
 * IsRunning and Status, then raise FeatureStatusEventHandler. Status starts at Ready and goes back
 * there through BackToReadyStateCommand.
 */
namespace Presentation.ViewModels
{
    using Domain.Interfaces;
    using Presentation.Interfaces;
    using System;
    using System.Windows.Input;

    public abstract class FeatureRunnerViewModelBase : NotifyPropertyChanged, IFeatureRunnerViewModelBase
    {
        protected int _completionPercent;
        protected FeatureStatus _status;
        protected int UpdateIntervalInMiliseconds = 100;
        protected bool _isRunning;

        public FeatureRunnerViewModelBase(uint deviceNumber)
        {
            this.DeviceNumber = deviceNumber;
            this.Status = FeatureStatus.Ready;
        }

        public uint DeviceNumber { get; private set;  }

        /// <summary>
        /// RunCommand and CancelCommand dispatch to the abstract methods, so each derived class
        /// defines what running and canceling do. A new command object is built on each read.
        /// </summary>
        public ICommand RunCommand => new RelayCommand(this.RunFeatureAsync);

        public ICommand CancelCommand => new RelayCommand(this.CancelFeatureAsync);
        
        public virtual FeatureStatus Status
        {
            get
            {
                return _status;
            }

            protected set
            {
                if (value != _status)
                {
                    this._status = value;
                    this.OnPropertyChanged(nameof(this.Status));
                }
            }
        }

        public int CompletionPercent
        {
            get
            {
                return _completionPercent;
            }

            protected set
            {
                if (value != this._completionPercent)
                {
                    this._completionPercent = value;
                    this.OnPropertyChanged(nameof(this.CompletionPercent));
                }
            }
        }

        public ICommand BackToReadyStateCommand => new RelayCommand(this.BackToReadyStateView);

        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }

            protected set
            {
                if (value != _isRunning)
                {
                    _isRunning = value;
                    this.OnPropertyChanged(nameof(this.IsRunning));
                }
            }
        }

        public event EventHandler FeatureStatusEventHandler;

        public virtual void BackToReadyStateView()
        {
            this.Status = FeatureStatus.Ready;
        }

        public abstract void CancelFeatureAsync();

        public abstract void RunFeatureAsync();

        protected void RaiseFeatureStatusChangedEvent()
        {
            this.FeatureStatusEventHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the value unchanged, with no check that it stays between 0 and 100. Derived
        /// classes can override it.
        /// </summary>
        protected virtual void UpdatePercent(object sender, int progress)
        {
            this.CompletionPercent = progress;
        }

        /// <summary>
        /// Cancellation is checked first, so a result with both IsCanceled and IsPassed true ends
        /// as Canceled. CompletionPercent is forced to 100 only on success; on cancel or failure it
        /// keeps the last reported progress. The event fires after Status is set, so listeners read
        /// the final state.
        /// </summary>
        protected virtual void OnRunCompleted(object sender, IFeatureResult result)
        {
            IsRunning = false;
            if (result.IsCanceled)
            {
                Status = FeatureStatus.Canceled;
            }
            else if (result.IsPassed)
            {
                CompletionPercent = 100;
                Status = FeatureStatus.Success;
            }
            else
            {
                Status = FeatureStatus.Failed;
            }

            RaiseFeatureStatusChangedEvent();
        }

        /// <summary>
        /// Removes exactly the OnRunCompleted and UpdatePercent handlers, so the matching
        /// subscription must use these same methods for the removal to take effect. A null runner
        /// is ignored.
        /// </summary>
        protected void UnsubscribeEvents(IFeatureRunnerUseCase featureRunner)
        {
            if (featureRunner != null)
            {
                featureRunner.RunCompleted -= this.OnRunCompleted;
                featureRunner.PercentUpdated -= this.UpdatePercent;
            }
        }

    }
}

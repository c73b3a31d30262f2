/*
 * Gives each step its own CloseReason for step constructors to fill in, and an IsCloseEnabled flag
 * that is true unless a subclass clears it.
 */
using ViewModels.Base;
using CloseReason = Interfaces.ViewModels.CloseReason;

namespace ViewModels.SetupSteps
{
    public class StepViewModelBase : NotifyPropertyChanged
    {
        public CloseReason CloseReason { get; } = new CloseReason();

        public bool IsCloseEnabled { get; protected set; } = true;
    }
}

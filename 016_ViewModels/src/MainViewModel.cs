/*
 * Holds the wizard's current step for the view and decides how closing works. CloseCommand and
 * InvokeApplicationClose both ask the current step's CloseReason whether to prompt. If it says to
 * prompt, the confirmation dialog opens; YesCommand then calls the injected close action with the
 * step's return code, and NoCommand just hides the dialog. Otherwise the close action runs at
 * once. SwitchStep must be called before any close path, since those paths read CurrentStep
 * without a null check.
 */
using System;
using System.Resources;
using System.Windows.Input;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;
using Interfaces;
using Interfaces.Config;
using Interfaces.Repositories;
using Interfaces.ViewModels;
using ViewModels.Base;

namespace ViewModels
{
    public class MainViewModel : NotifyPropertyChanged, IMainViewModel
    {
        /// <summary>
        /// Receives the return code chosen by the current step; both the prompt and the no-prompt
        /// paths invoke it.
        /// </summary>
        private readonly Action<WindowsError> _closeAction;
        private ISetupStepViewModel _currentStep;
        private bool _isCloseDialogOpened;
        private bool _isLoadingPanelOpened;

        public MainViewModel(Action<WindowsError> closeAction)
        {
            _closeAction = closeAction;
            YesCommand = new RelayCommand(CloseApp, null);
            NoCommand = new RelayCommand(() => { IsCloseDialogOpened = false; }, null);
            CloseCommand = new RelayCommand(OpenCloseDialog, null);
        }

        public ISetupStepViewModel CurrentStep
        {
            get { return _currentStep; }
            // The setter is private so steps change only through SwitchStep; the equality check
            // skips a change notification when the same instance is set again.
            private set
            {
                if (_currentStep != value)
                {
                    _currentStep = value;
                    OnPropertyChanged(nameof(CurrentStep));
                }
            }
        }

        public bool IsCloseDialogOpened
        {
            get { return _isCloseDialogOpened; }
            set
            {
                if (_isCloseDialogOpened != value)
                {
                    _isCloseDialogOpened = value;
                    OnPropertyChanged(nameof(IsCloseDialogOpened));
                }
            }
        }

        public bool IsLoadingPanelOpened
        {
            get { return _isLoadingPanelOpened; }
            // Nothing in this class sets this flag; it is settable so other code can show or hide
            // a loading panel through the binding.
            set
            {
                if (_isLoadingPanelOpened != value)
                {
                    _isLoadingPanelOpened = value;
                    OnPropertyChanged(nameof(IsLoadingPanelOpened));
                }
            }
        }

        public ICommand CloseCommand { get; }

        public ICommand YesCommand { get; }

        public ICommand NoCommand { get; }

        public void InvokeApplicationClose()
        {
            OpenCloseDialog();
        }

        public void SwitchStep(ISetupStepViewModel nextStepViewModel)
        {
            CurrentStep = nextStepViewModel;
        }

        private void CloseApp()
        {
            // The code is read when Yes is pressed, so a step that changed its CloseReason after
            // the dialog opened closes with the newer code.
            _closeAction(CurrentStep.CloseReason.CloseRetCode);
        }

        private void OpenCloseDialog()
        {
            if (CurrentStep.CloseReason.ShouldPromptOpened)
            {
                IsCloseDialogOpened = true;
            }
            else
            {
                _closeAction(CurrentStep.CloseReason.CloseRetCode);
            }
        }
    }
}

/*
 * Walks the user through warning pages one at a time, then routes to a finish step. The
 * constructor resolves the codes into a filtered list of data-template names, and the head of that
 * list is shown. Next removes the shown name and advances. When the list is empty, the step moves
 * to FinishViewModel if needReboot is set, otherwise to FinishWithoutRestartViewModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Interfaces;
using Interfaces.ViewModels;
using SetupCore.Interfaces;
using Tools;
using ViewModels.Base;

namespace ViewModels.SetupSteps
{
    public class SetupWarningsViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "SetupWarningsDataTemplate";
        private readonly IWizardRouter _router;
        private readonly List<string> _warningDataTemplates;
        private readonly bool _needReboot;
        private string _currentWarningDataTemplate;

        public SetupWarningsViewModel(IWizardRouter router, IErrorCodesHandler errorResourceProvider, bool needReboot, IEnumerable<InternalErrorCode> warningCodes)
        {
            _router = router;
            _warningDataTemplates = errorResourceProvider.GetFilteredWarningsDataTemplates(warningCodes).ToList();
            _needReboot = needReboot;
            NextCommand = new RelayCommand(Next);
            // Runs during construction, so with no warnings the router is told to move to a finish
            // step before the constructor returns.
            MoveToNextWarning();
        }

        public string DataTemplate => _dataTemplate;

        public ICommand NextCommand { get; }

        public string CurrentWarningDataTemplate
        {
            get => _currentWarningDataTemplate;
            private set
            {
                if (_currentWarningDataTemplate != value)
                {
                    _currentWarningDataTemplate = value;
                    OnPropertyChanged();
                }
            }
        }

        private void Next()
        {
            // Remove deletes only the first matching name, so a template listed twice is shown
            // twice.
            _warningDataTemplates.Remove(CurrentWarningDataTemplate);
            MoveToNextWarning();
        }

        private void MoveToNextWarning()
        {
            if (_warningDataTemplates.IsEmpty())
            {
                MoveToFinishStep();
                return;
            }
            // When the list empties, this line is skipped and CurrentWarningDataTemplate keeps the
            // last name it held.
            CurrentWarningDataTemplate = _warningDataTemplates.FirstOrDefault();
        }

        private void MoveToFinishStep()
        {
            if (_needReboot)
            {
                _router.MoveToStep(_router.FinishViewModel);
                return;
            }
            _router.MoveToStep(_router.FinishWithoutRestartViewModel);
        }
    }
}

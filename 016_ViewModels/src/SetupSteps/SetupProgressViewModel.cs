/*
 * Mirrors the setup model's progress into a bindable CurrentProgress while setup runs. The
 * constructor subscribes to ProgressChanged and turns off IsCloseEnabled. The handler unsubscribes
 * once progress reaches 100.
 */
using Interfaces;
using Interfaces.ViewModels;

namespace ViewModels.SetupSteps
{
    public class SetupProgressViewModel : StepViewModelBase, ISetupStepViewModel
    {
        private const string _dataTemplate = "SetupProgressDataTemplate";
        private readonly ISetupModel _model;
        private readonly IWizardRouter _router;
        private int _progress;

        public SetupProgressViewModel(ISetupModel model, IWizardRouter router)
        {
            _router = router;
            _model = model;
            _model.ProgressChanged += OnProgressChanged;
            IsCloseEnabled = false;
        }

        public string DataTemplate => _dataTemplate;

        public int CurrentProgress
        {
            get => _progress;
            private set
            {
                if (_progress != value)
                {
                    _progress = value;
                    OnPropertyChanged();
                }
            }
        }

        private void OnProgressChanged(object sender, int e)
        {
            CurrentProgress = e;
            // This is an exact equality test. A report that jumps past 100, or that stops below
            // it, leaves the subscription in place, so later events still update the value.
            if (CurrentProgress == 100)
            {
                _model.ProgressChanged -= OnProgressChanged;
            }
        }
    }
}

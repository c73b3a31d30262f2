using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using ViewModels;

namespace SetupLanbero
{
    /// <summary>
    /// The wizard's window: the current step through the template it names, the close prompt and
    /// the loading panel.
    /// </summary>
    public sealed partial class MainWindow : Window
    {
        public MainWindow(MainViewModel viewModel)
        {
            ViewModel = viewModel;
            InitializeComponent();
            Title = "Setup";
            AppWindow.Closing += OnClosing;
        }

        public MainViewModel ViewModel { get; }

        /// <summary>
        /// The window's own close goes through the wizard, which prompts or ends the app with the
        /// current step's exit code. A step that disables closing (the progress step) keeps it open.
        /// </summary>
        private void OnClosing(AppWindow sender, AppWindowClosingEventArgs args)
        {
            args.Cancel = true;
            if (ViewModel.CurrentStep.IsCloseEnabled)
            {
                ViewModel.InvokeApplicationClose();
            }
        }
    }
}

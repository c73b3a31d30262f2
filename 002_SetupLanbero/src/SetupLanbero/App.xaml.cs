using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using ViewModels;

namespace SetupLanbero
{
    /// <summary>
    /// The wizard's application: one window that shows the main view model.
    /// </summary>
    public partial class App : Application
    {
        private readonly MainViewModel _mainViewModel;
        private MainWindow _mainWindow;

        public App(MainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the wizard's window and returns when the application exits.
        /// </summary>
        public static void Run(MainViewModel mainViewModel)
        {
            // Checks that the process meets WinUI's requirements before any XAML runs.
            XamlCheckProcessRequirements();

            WinRT.ComWrappersSupport.InitializeComWrappers();
            Start(_ =>
            {
                // Awaits in the steps (the setup run) resume on the UI thread.
                SynchronizationContext.SetSynchronizationContext(new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
                new App(mainViewModel);
            });
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            _mainWindow = new MainWindow(_mainViewModel);
            _mainWindow.Activate();
        }

        [DllImport("Microsoft.ui.xaml.dll")]
        private static extern void XamlCheckProcessRequirements();
    }
}

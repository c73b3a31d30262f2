/*
 * Starts the app as a single instance: a second launch restores the running instance's window and
 * ends itself. On the first launch it shows a splash screen, builds the logger and the exception
 * handler, removes older installs, builds the dependency container on a worker thread, and then
 * shows the main window with its view model. Exceptions during launch, and unhandled XAML
 * exceptions, go to the exception handler. The handler's DisplayMessage event shows a dialog and
 * then exits the app.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using DI;
using Domain.Interfaces;
using Presentation.Views.Utils;
using Presentation.Views.Utils.UserControls;
using Microsoft.Windows.AppLifecycle;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Windows.ApplicationModel;
using Windows.Storage;
using Domain.Utils;
using Presentation.Interfaces;
using Presentation.Views;
using StorageToolbox;

namespace ZenneBex
{
    public partial class App : Microsoft.UI.Xaml.Application
    {
        /// <summary>
        /// Show command passed to ShowWindow so that a minimized window of the running instance is
        /// restored.
        /// </summary>
        private const int SwRestore = 9;
        public MainWindow _mainWindow;

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        public Presentation.Views.SplashScreen _splashScreen;

        private IExceptionHandler _exceptionHandler;
        private ILogger _logger;
        private DependencyInjectionConfig _dependencyInjectionConfig;


        public App()
        {
            InitializeComponent();
        }

        protected override async void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
        {
            try
            {
                // Every launch registers under the same key. The first process to register becomes
                // current, and later launches get that registration along with its process id.
                Microsoft.Windows.AppLifecycle.AppInstance mainInstance = Microsoft.Windows.AppLifecycle.AppInstance.FindOrRegisterForKey("StorgeToolboxSingleInstanceKey");
                if (!mainInstance.IsCurrent)
                {
                    Process currentProcess = Process.GetCurrentProcess();
                    Process process = Process.GetProcessById((int)mainInstance.ProcessId);

                    // Brings the existing instance's window back, then kills this duplicate
                    // process so only one instance keeps running.
                    ShowWindow(process.MainWindowHandle, SwRestore);
                    currentProcess.Kill();

                    return;
                }

                try
                {
                    // A splash screen that fails to open is ignored, and launch continues without
                    // it.
                    _splashScreen = new ();
                    _splashScreen.Activate();
                }
                catch
                {
                }

                // The null-conditionals pass a null path to GetLogger instead of throwing when the
                // current data or its local folder is missing.
                _logger = DependencyInjectionConfig.GetLogger(ApplicationData.Current?.LocalFolder?.Path);


                _exceptionHandler = DependencyInjectionConfig.GetExceptionHandler(_logger);
                // Both subscriptions come before the steps that can fail, so later errors reach
                // the handler and its dialog.
                _exceptionHandler.DisplayMessage += OnShowErrorMessage;
                Current.UnhandledException += OnUnhandledException;

                await DependencyInjectionConfig.GetUninstallUseCase(_logger).UninstallOldAppsIfExists(Package.Current.Id.FamilyName);

                _logger?.InfoWithSeparator("Loading app data");
                // LoadAppDataAsync assigns _dependencyInjectionConfig, which GetMainViewModel
                // below needs, so this await has to come first.
                await LoadAppDataAsync();
                _logger?.Info("App data loaded");

                _logger?.Info("Creating Main Window");
                IMainViewModel mainViewModel = _dependencyInjectionConfig.GetMainViewModel();
                // Views bind to the settings pane's choices (the temperature unit) through this resource.
                Resources["MainViewModel"] = mainViewModel;
                _mainWindow = new (mainViewModel, new BackdropMaterialController());
                
                _mainWindow.Activate();
                _mainWindow.Closed += OnApplicationExit;
                _logger?.Info("Main Window created");

                try
                {
                    PlatformInfoLog platformInfo = new (_logger, _mainWindow);
                    _logger?.Info("Platform log created");

                    platformInfo.Print();
                }
                catch (Exception exception)
                {
                    _logger?.Error(exception, "Platform log thrown exception");
                }
            }
            catch (Exception exception)
            {
                _logger?.Error(exception, "Exception thrown at OnLaunched");

                // Any other exception is wrapped with the Unknown code and an empty message.
                StorageToolboxException storageToolboxException = exception as StorageToolboxException
                    ?? new StorageToolboxException(InternalErrorCode.Unknown, "", exception, true);

                // The error dialog needs the main window's XamlRoot, so without a window a bare
                // one with no view model or backdrop is shown instead of calling the handler.
                if (_mainWindow == null)
                {
                    _logger?.Error(storageToolboxException, "Window is null");
                    _mainWindow = new (null, null);
                    _mainWindow.Activate();
                    return;
                }

                _exceptionHandler?.Handle(storageToolboxException);
            }
            finally
            {
                // Runs on every exit path. On the duplicate-instance path no splash screen was
                // created, so the null-conditional skips the call.
                _splashScreen?.Close();
            }
        }

        /// <summary>
        /// Builds the container on the thread pool so the UI thread stays free while the splash
        /// screen shows. The await then resumes on the UI context.
        /// </summary>
        private async Task LoadAppDataAsync() => await Task.Run(() => _dependencyInjectionConfig = new DependencyInjectionConfig(_logger));

        private void OnUnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
        {
            StorageToolboxException exception = new (InternalErrorCode.Unknown, e.Exception.Message, e.Exception, true);
            // Marking the exception handled keeps the app from terminating here. Shutdown is left
            // to the handler's dialog, which calls Exit.
            e.Handled = true;
            _exceptionHandler.Handle(exception);
        }

        private async void OnShowErrorMessage(object sender, (string title, string message) args)
        {
            // The dialog is hosted in the main window's XamlRoot, and the app exits as soon as the
            // user closes it.
            CustomContentDialog dialog = new (args.message)
            {
                Title = args.title,
                XamlRoot = _mainWindow.Content.XamlRoot
            };

            await dialog.ShowAsync();
            Exit();
        }

        private void OnApplicationExit(object sender, WindowEventArgs e)
        {
            // Only logs. Closing the main window does not call Exit here.
            _logger?.Info("Application closed");
        }
    }
}

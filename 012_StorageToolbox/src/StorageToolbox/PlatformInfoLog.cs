/*
 * Writes a plain-text report of platform and per-drive details through an ILogger, reading every
 * value from view models reachable from MainWindow. Print logs the system lines first, then loops
 * over each drive switch entry. For each drive it logs a title, then calls the drive, firmware,
 * feature-support, Identify and SMART helpers in that order. The helpers only read view model
 * state and keep nothing between calls. The Identify and SMART helpers return early on a null view
 * model, so a drive without that data simply omits those sections.
 */
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Presentation.Interfaces;
using Presentation.Views;
using System;
using System.Globalization;
using System.Security.Principal;

namespace StorageToolbox
{
    /// <summary>
    /// This class is responsible for printing out the platform view in the logging window.
    /// </summary>
    public class PlatformInfoLog
    {
        /// <summary>
        /// All output goes here through Title, Info and InfoWithSeparator.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Supplies the view model tree, screen size, DPI scale, AppWindow size and the root
        /// content used for the theme.
        /// </summary>
        private readonly MainWindow _mainWindow;

        public PlatformInfoLog(ILogger logger, MainWindow mainWindow)
        {
            _logger = logger;
            _mainWindow = mainWindow;
        }

        /// <summary>
        /// Values are read at the moment of the call, so the report shows whatever the view models
        /// hold at that point.
        /// </summary>
        public void Print()
        {
            ISystemInformationViewModel systemInfoVM = _mainWindow.MainViewModel.SystemContainerViewModel.SystemInfoViewModel;

            _logger.Title("Platform Info");

            _logger.Info("Computer Name: " + systemInfoVM.ComputerName);
            _logger.Info("Operating System: " + systemInfoVM.OS + " " + systemInfoVM.OsVersion);
            _logger.Info("Motherboard: " + systemInfoVM.MotherboardManufacturer + " " + systemInfoVM.MotherboardModel);
            _logger.Info("CPU: " + systemInfoVM.CPU);
            _logger.Info($"Screen Resolution: {_mainWindow.ScreenWidth}x{_mainWindow.ScreenHeight} ");
            _logger.Info($"App Size: {_mainWindow.AppWindow.Size.Width}x{_mainWindow.AppWindow.Size.Height} ");
            _logger.Info($"Dpi Scale: {_mainWindow.DpiScale}");
            // Exceptions from the version lookup are not caught here, so a throw ends Print before
            // the remaining lines and all drive sections.
            _logger.Info("App Version: " + GetApplicationVersion());
            _logger.Info($"Administrator Account: {IsAdministrator()}"); 
            _logger.Info("System Language: " + GetSystemLanguage()); 
            _logger.Info("App Theme: " + GetApplicationTheme()); 

            // Pipe out individual attached drive info and features
            foreach (var driveSwitch in _mainWindow.MainViewModel.DiskContainerViewModel.DriveSwitchViewModelList)
            {
                // Feature and device data come from two separate child view models of the same
                // switch entry.
                IDriveFeaturesViewModel driveFeaturesVM = driveSwitch.DriveFeaturesViewModel;
                IDriveViewModel driveVM = driveSwitch.DriveInfoCollapsedViewModel.StorageDeviceViewModel;
                _logger.Title($"[{driveVM.DeviceNumber}] {driveVM.ProductName}");

                // Sections are written in this order under each drive title: device, firmware,
                // feature table, Identify, SMART.
                LogDriveInfo(driveVM);

                LogFirmwareInfo(driveFeaturesVM.FirmwareUpdateViewModel);

                LogFeatureSupportInfo(driveFeaturesVM);

                LogIdentifyInfo(driveFeaturesVM.IdentifyViewModel);

                LogSmartInfo(driveFeaturesVM.SmartInformationViewModel);
            }
        }

        /// <summary>
        /// Logs nothing at all, not even the header, when the view model is null. Each item becomes
        /// a tab-indented line of words, description and the value in brackets.
        /// </summary>
        private void LogIdentifyInfo(IIdentifyViewModel identifyVM)
        {
            if (identifyVM == null)
            {
                return;
            }
            _logger.InfoWithSeparator("Identify Controller:");
            foreach (var item in identifyVM.DiskOrControllerItems)
            {
                _logger.Info($"\t{item.Words} {item.Description} [{item.Value}]");
            }
        }

        /// <summary>
        /// Same null rule as the Identify section: no view model means no header and no rows. Each
        /// row shows the event name and its raw data in brackets.
        /// </summary>
        private void LogSmartInfo(ISmartInformationViewModel smartVM)
        {
            if (smartVM == null)
            {
                return;
            }
            _logger.InfoWithSeparator("Smart Events:");
            foreach (var item in smartVM.SmartViewModelList)
            {
                _logger.Info($"\t{item.Name} [{item.RawData}]");
            }
        }

        /// <summary>
        /// Builds a table with one row per feature. A feature counts as supported when its view
        /// model exists and its status is not NotSupported. Firmware instead compares against
        /// Unknown, and Driver against NotAvailable. The Enabled column is filled only for
        /// Customize Fast Lane.
        /// </summary>
        private void LogFeatureSupportInfo(IDriveFeaturesViewModel featuresVM) 
        {
            bool firmwareSupported = featuresVM.FirmwareUpdateViewModel.FirmwareDiskStatus != FirmwareUpdateStatus.Unknown;
            string firmwareStatus = featuresVM.FirmwareUpdateViewModel?.FirmwareDiskStatus.ToString();

            bool driverSupported = featuresVM.DriverUpdateViewModel.DriverStatus != DriverUpdateStatus.NotAvailable;
            string driverStatus = featuresVM.DriverUpdateViewModel?.DriverStatus.ToString();

            // The && short-circuits, so a null selector yields False, while the ?. chain gives a
            // null status string, which interpolates as an empty cell.
            bool diagnosticScanSupported = featuresVM.DiagnosticScanSelector != null && featuresVM.DiagnosticScanSelector.DiskDiagnosticScanViewModel.Status != FeatureStatus.NotSupported;
            string diagnosticScanStatus = featuresVM.DiagnosticScanSelector?.DiskDiagnosticScanViewModel?.Status.ToString();

            bool diskSecureEraseSupported = featuresVM.DiskSecureEraseViewModel != null && featuresVM.DiskSecureEraseViewModel.Status != FeatureStatus.NotSupported; ;
            string diskSecureEraseStatus = featuresVM.DiskSecureEraseViewModel?.Status.ToString();

            string fastLaneStatus = featuresVM.FastLaneContainerViewModel?.FastLaneViewModel?.FastLaneVisualStatus.ToString();
            // Stays null when either parent view model is missing, which prints as an empty cell.
            bool? fastLaneSupported = featuresVM.FastLaneContainerViewModel?.CustomizeFastLaneViewModel?.IsSupported;
            // A null from the ?. chain compared with Idle evaluates to false, not null. A missing
            // view model therefore prints False, and only an Idle status prints True.
            bool? fastLaneFormEnabled = featuresVM.FastLaneContainerViewModel?.CustomizeFastLaneViewModel?.VisualStatus == CustomizeFastLaneVisualStatus.Idle;
            string fastLaneFormStatus = featuresVM.FastLaneContainerViewModel?.CustomizeFastLaneViewModel?.VisualStatus.ToString();

            bool writeCacheSupported = featuresVM.ClearWriteCacheViewModel != null && featuresVM.ClearWriteCacheViewModel.Status != FeatureStatus.NotSupported;
            string writeCacheStatus = featuresVM.ClearWriteCacheViewModel?.Status.ToString();

            // SMART and Identify have no status, so support means only that their view model
            // exists.
            bool smartSupported = featuresVM.SmartInformationViewModel != null;

            bool trimSupported = featuresVM.TrimViewModel != null && featuresVM.TrimViewModel.Status != FeatureStatus.NotSupported;
            string trimStatus = featuresVM.TrimViewModel?.Status.ToString();

            bool identifySupported = featuresVM.IdentifyViewModel != null;

            // Columns are aligned with tab characters, so the layout depends on the log view's tab
            // stops.
            _logger.InfoWithSeparator("Feature Name           | Supported |  Enabled  |  Status    ");
            _logger.Info("-----------------------------------------------");
            _logger.Info($"Firmware Update        | \t{firmwareSupported}\t|\t - \t|\t{firmwareStatus}\t           ");
            _logger.Info($"Driver Update          | \t{driverSupported}\t|\t - \t|\t{driverStatus}\t           ");
            _logger.Info($"Diagnostic Scan        | \t{diagnosticScanSupported}\t|\t - \t|\t{diagnosticScanStatus}\t           ");
            _logger.Info($"Secure Erase           | \t{diskSecureEraseSupported}\t|\t - \t|\t{diskSecureEraseStatus}\t           ");
            _logger.Info($"Fast Lane              | \t N/A \t|\t N/A \t|\t{fastLaneStatus}\t           ");
            _logger.Info($"Customize Fast Lane    | \t{fastLaneSupported}\t|\t{fastLaneFormEnabled}\t|\t{fastLaneFormStatus}\t           ");
            _logger.Info($"Clear Write Cache      | \t{writeCacheSupported}\t|\t - \t|\t{writeCacheStatus}\t           ");
            _logger.Info($"TRIM                   | \t{trimSupported}\t|\t - \t|\t{trimStatus}\t           ");
            _logger.Info($"SMART                  | \t{smartSupported}\t|\t - \t|\t - \t|           ");
            _logger.Info($"Identify               | \t{identifySupported}\t|\t - \t|\t - \t|           ");
        }

        /// <summary>
        /// No null check here, unlike the Identify and SMART helpers.
        /// </summary>
        private void LogFirmwareInfo(IFirmwareUpdateViewModel fwVM)
        {
            _logger.Info("Firmware version: " + fwVM.FirmwareVersion);
        }

        /// <summary>
        /// Capacities are printed with a GB suffix and rounded to two decimals with Math.Round's
        /// default to-even midpoint rule, for example 476.9349 becomes 476.93.
        /// </summary>
        private void LogDriveInfo(IDriveViewModel drive)
        {
            _logger.Info($"Device Number: {drive.DeviceNumber}");
            _logger.Info("Drive Model: " + drive.ProductName);
            _logger.Info("Serial: " + drive.SerialNumber);
            _logger.Info("Controller Name: " + drive.ControllerName);
            _logger.Info($"Total Size: {Math.Round(drive.TotalCapacity,2)} GB");
            _logger.Info($"Free Size: {Math.Round(drive.UnallocatedCapacity, 2)} GB");
            _logger.Info("Driver: " + drive.DriverProvider + " " + drive.DriverVersion);
            _logger.Info($"IsOS: {drive.IsOsDrive}");
            _logger.Info("Drive Type: " + drive.DriveKind);
            _logger.Info($"PCIe Link Gen: {drive.PCIeLinkGen}");
            _logger.Info($"PCIe Link Width: {drive.PCIeLinkWidth}");
            _logger.Info("HMB: " + drive.HmbDisplayText);
            _logger.Info($"Est. Life Remain.: {drive.DeviceLifeRemaining} %");

            _logger.Info("Partitions:");
            // Each partition prints as letter, label in parentheses, then used and total size,
            // both rounded to two decimals.
            foreach (var item in drive.Partitions)
            {
                _logger.Info($"\t{item.Letter}: ({item.Label}) " + 
                    $"Used Size: {Math.Round(item.UsedSizeGb,2)} GB / {Math.Round(item.TotalSizeGb,2)} GB");
            }
            // Adds a placeholder line so an empty partition list still shows in the log.
            if (drive.Partitions.Count == 0)
            {
                _logger.Info("(No partitions on this drive)");
            }
        }

        #region Windows API

        private string GetApplicationVersion()
        {
            // When running in break mode via F5 in Visual Studio, these API calls will fail and throw an exception
            // But they'll no problem when running from the Microsoft Store package.
            return string.Format("Version: {0}.{1}.{2}.{3}",
                Windows.ApplicationModel.Package.Current.Id.Version.Major,
                Windows.ApplicationModel.Package.Current.Id.Version.Minor,
                Windows.ApplicationModel.Package.Current.Id.Version.Build,
                Windows.ApplicationModel.Package.Current.Id.Version.Revision);
        }

        /// <summary>
        /// Checks whether the current Windows identity is in the built-in Administrators role.
        /// Under UAC, a non-elevated process run by an administrator reports False.
        /// </summary>
        private bool IsAdministrator()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Uses the formatting culture, not the UI culture, returning its English name such as
        /// "English (United States)".
        /// </summary>
        private string GetSystemLanguage()
        {
            return CultureInfo.CurrentCulture.EnglishName;
        }

        /// <summary>
        /// Casts the window content to FrameworkElement, which throws if the content is not one.
        /// ActualTheme reports the resolved Light or Dark theme.
        /// </summary>
        private string GetApplicationTheme() {
            return ((FrameworkElement)((Window)_mainWindow).Content).ActualTheme.ToString();
        }
        #endregion

    }
}

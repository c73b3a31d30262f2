/*
 * Installs, provisions and removes packaged apps through the Windows PackageManager, exposing each
 * action as an awaitable call that runs a blocking worker on the thread pool. Each worker starts a
 * deployment operation, hooks its Completed callback to a ManualResetEvent, and blocks until the
 * event fires before reading the outcome. InstallApp and InstallAppFromWeb keep their operation in
 * a shared field, which ReturnOperationStatus then reads to map the final AsyncStatus to true or
 * false and log the details. GetOldToolkitAppsExcluding returns full package names, and
 * UninstallAppAsync takes a full name and removes that package for all users.
 */
using SetupCore.Interfaces;
using SetupCore.Interfaces.App;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Logging;
using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Management.Deployment;

namespace SetupCore.App;

public class AppInstaller : IAppInstaller
{
    private const string toolkitPartName = "Synergy";

    private readonly ILogger _logger;

    /// <summary>
    /// Single PackageManager reused by the install, removal and lookup paths; provisioning creates
    /// its own local instance instead.
    /// </summary>
    private PackageManager packageManager = new PackageManager();

    /// <summary>
    /// Holds the most recent install operation; ReturnOperationStatus reads it rather than taking
    /// it as a parameter, so it must still hold the operation just waited on when that method runs.
    /// </summary>
    private IAsyncOperationWithProgress<DeploymentResult, DeploymentProgress>? operationWithProgress;
    public AppInstaller(ILogger logger)
    {
        _logger = logger;
        _logger.ThrowOnNull(nameof(_logger));
    }

    public async Task<bool> InstallAppAsync(string msixPath)
    {
        return await Task.Run(() => InstallApp(msixPath));
    }

    public async Task<bool> InstallAppFromWebAsync(string msixPath)
    {
        return await Task.Run(() => InstallAppFromWeb(msixPath));
    }

    public async Task<bool> ProvisionAppAsync(string packageName, Version version)
    {
        return await Task.Run(() => ProvisionPackageForAllUsers(packageName, version));
    }

    /// <summary>
    /// Only this wrapper catches exceptions, logging the message and returning false; the other
    /// async wrappers let a thrown exception fault the returned task.
    /// </summary>
    public async Task<bool> UninstallAppAsync(string packageFullName)
    {
        try
        {
            return await Task.Run(() => UninstallOldApp(packageFullName));
        }
        catch (Exception ex)
        {
            _logger.Error(ex.Message);
            return false;
        }
    }

    public List<string> GetOldToolkitAppsExcluding(string excludedAppPackageFamiliyName)
    {
        _logger.Info("Checking if old UI apps exist on the platform.");
        List<string> oldAppFullNames = new List<string>();
        // Matching is an ordinal, case-sensitive substring test of each family name against
        // toolkitPartName; every match except the exact excluded family adds its full name, and an
        // empty list means none were found.
        foreach (Package package in from x in packageManager.FindPackages()
                                 where x.Id.FamilyName.Contains(toolkitPartName)
                                 select x)
        {
            if (!package.Id.FamilyName.Equals(excludedAppPackageFamiliyName))
            {
                oldAppFullNames.Add(package.Id.FullName);
            }
        }
        return oldAppFullNames;
    }

    private bool ProvisionPackageForAllUsers(string packageName, Version version)
    {
        PackageManager packageManager = new PackageManager();
        PackageVersion packageVersion = default;
        // Each Version component is cast to ushort unchecked; a Version built from only major and
        // minor has Build and Revision of -1, which become 65535 here, so the lookup then needs
        // that exact version.
        packageVersion.Major = (ushort)version.Major;
        packageVersion.Minor = (ushort)version.Minor;
        packageVersion.Build = (ushort)version.Build;
        packageVersion.Revision = (ushort)version.Revision;
        // First throws InvalidOperationException when no installed package has both this name and
        // this version, and that exception faults the task returned by ProvisionAppAsync.
        string familyName = packageManager.FindPackages().Where((x) => x.Id.Name.Equals(packageName) && x.Id.Version.Equals(packageVersion)).First().Id
            .FamilyName;
        IAsyncOperationWithProgress<DeploymentResult, DeploymentProgress> provisionOperation = packageManager.ProvisionPackageForAllUsersAsync(familyName);
        // Completed is attached after the operation has started; a WinRT async operation that has
        // already finished invokes a newly set handler, so the wait does not miss completion.
        using (ManualResetEvent provisionCompletedEvent = new ManualResetEvent(initialState: false))
        {
            provisionOperation.Completed = delegate
            {
                provisionCompletedEvent.Set();
            };
            provisionCompletedEvent.WaitOne();
        }
        DeploymentResult results = provisionOperation.GetResults();
        // Success here is judged by ExtendedErrorCode being null rather than by the operation's
        // Status.
        if (results.ExtendedErrorCode != null)
        {
            _logger.Error("Error --> " + results.ErrorText + " <-- for provisioning " + familyName);
            return false;
        }
        _logger.Info("Provisioning successfully finished.");
        return true;
    }

    private bool InstallApp(string msixPath)
    {
        // The Uri constructor throws for a relative or malformed path, so callers must pass an
        // absolute file path or URI.
        Uri packageUri = new Uri(msixPath);
        List<Uri> dependencyPackageUris = new List<Uri>();
        // ForceApplicationShutdown lets the deployment close running instances of the package; the
        // dependency list is empty, so only the given package URI is added.
        operationWithProgress = packageManager.AddPackageAsync(packageUri, dependencyPackageUris, DeploymentOptions.ForceApplicationShutdown);
        using (ManualResetEvent operationCompletedEvent = new ManualResetEvent(initialState: false))
        {
            operationWithProgress.Completed = delegate
            {
                operationCompletedEvent.Set();
            };
            _logger.Info("Installing package " + msixPath);
            _logger.Info("Waiting for installation to complete...");
            operationCompletedEvent.WaitOne();
        }
        return ReturnOperationStatus(operationWithProgress.Status);
    }

    private bool InstallAppFromWeb(string msixPath)
    {
        Uri packageUri = new Uri(msixPath);
        AddPackageOptions options = new AddPackageOptions();
        // Default AddPackageOptions are used, so nothing beyond the package URI is supplied.
        operationWithProgress = packageManager.AddPackageByUriAsync(packageUri, options);
        using (ManualResetEvent operationCompletedEvent = new ManualResetEvent(initialState: false))
        {
            operationWithProgress.Completed = delegate
            {
                operationCompletedEvent.Set();
            };
            _logger.Info("Installing package from web path --> " + msixPath);
            _logger.Info("Waiting for installation to complete...");
            operationCompletedEvent.WaitOne();
        }
        return ReturnOperationStatus(operationWithProgress!.Status);
    }

    /// <summary>
    /// Maps the awaited operation's status: Error logs ErrorCode and the deployment's ErrorText and
    /// returns false, Canceled or any other status returns false with a warning, and only Completed
    /// returns true.
    /// </summary>
    private bool ReturnOperationStatus(AsyncStatus status)
    {
        if (status == AsyncStatus.Error)
        {
            DeploymentResult results = operationWithProgress!.GetResults();
            _logger.Error($"Installation Error: {operationWithProgress!.ErrorCode}");
            _logger.Error("Detailed Error Text: " + results.ErrorText);
            return false;
        }
        if (status == AsyncStatus.Canceled)
        {
            _logger.Warn("Installation Canceled");
            return false;
        }
        if (status == AsyncStatus.Completed)
        {
            _logger.Info("Installation succeeded!");
            return true;
        }
        _logger.Warn("Installation status unknown");
        return false;
    }

    private bool UninstallOldApp(string packageFullName)
    {
        _logger.Info("Found old UI app: " + packageFullName + ". Removing...");
        return RemovePackage(packageFullName);
    }

    private bool RemovePackage(string packageFullName)
    {
        // RemoveForAllUsers removes the package for every user account, not only the current one.
        IAsyncOperationWithProgress<DeploymentResult, DeploymentProgress> asyncOperationWithProgress = packageManager.RemovePackageAsync(packageFullName, RemovalOptions.RemoveForAllUsers);
        ManualResetEvent manualResetEvent = new ManualResetEvent(initialState: false);
        asyncOperationWithProgress.Completed = delegate
        {
            manualResetEvent.Set();
        };
        manualResetEvent.WaitOne();
        if (asyncOperationWithProgress.Status == AsyncStatus.Error)
        {
            DeploymentResult results = asyncOperationWithProgress.GetResults();
            _logger.Error($"Error code: {asyncOperationWithProgress.ErrorCode}");
            _logger.Error("Error text: " + results.ErrorText);
            return false;
        }
        if (asyncOperationWithProgress.Status == AsyncStatus.Canceled)
        {
            _logger.Warn("Removal canceled");
            return false;
        }
        // Unlike the install path, an unexpected status here is logged as an error; it still
        // returns false.
        if (asyncOperationWithProgress.Status == AsyncStatus.Completed)
        {
            _logger.Info("Removal succeeded");
        }
        else
        {
            _logger.Error("Removal status unknown");
            return false;
        }
        return true;
    }
}

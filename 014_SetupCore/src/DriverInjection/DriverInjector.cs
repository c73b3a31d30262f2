/*
 * Adds driver packages to each recovery image it finds: the one under the system drive root and
 * those on recovery partitions reported through CIM. Partitions are kept only if one of their
 * access paths holds the image file. Each kept partition is wrapped in a Partition object, which
 * may assign a temporary drive letter. After DISM is initialized, images are processed one after
 * another. Each image is mounted read-write in a folder created from one fixed path, drivers are
 * added through a DISM session, then the session is closed and the image unmounted with changes
 * committed. Progress is shared across images and, within each image, between mounting and
 * unmounting.
 */
using SetupCore.Cim;
using SetupCore.Dism;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Cim;
using SetupCore.Interfaces.DriverInjection;
using SetupCore.Interfaces.Dism;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;
using Microsoft.Management.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using DismMountStatus = SetupCore.Dism.DismMountStatus;

namespace SetupCore.DriverInjection;

public class DriverInjector : IDriverInjector
{
    /// <summary>
    /// Relative image location, combined with the system drive root, with a partition access path,
    /// or with a partition drive letter.
    /// </summary>
    private const string WinReFilePath = @"Recovery\Windowsre\winre.wim";
    private const string MountPathFolderName = @"SetupLanbero_RecoveryImage";

    private readonly string _recoveryImageMountPath;
    private readonly ICimHelper _cimHelper;
    private readonly ILogger _logger;
    private readonly Func<string, ISecureDirectory> _secureDirectoryCreator;
    private readonly Func<string, ISecureFile> _secureFileCreator;
    private readonly IFileSystem _fileSystem;
    private readonly IDismApi _dismApi;
    private readonly string _dismLogPath;

    public DriverInjector(ILogger logger,
                          IFileSystem fileSystem,
                          ICimHelper cimHelper,
                          Func<string, ISecureDirectory> secureDirectoryCreator,
                          Func<string, ISecureFile> secureFileCreator,
                          IDismApi dismApi)
    {
        logger.ThrowOnNull(nameof(logger));
        fileSystem.ThrowOnNull(nameof(fileSystem));
        cimHelper.ThrowOnNull(nameof(cimHelper));
        secureDirectoryCreator.ThrowOnNull(nameof(secureDirectoryCreator));
        secureFileCreator.ThrowOnNull(nameof(secureFileCreator));
        dismApi.ThrowOnNull(nameof(dismApi));

        _logger = logger;
        _secureDirectoryCreator = secureDirectoryCreator;
        _secureFileCreator = secureFileCreator;
        _fileSystem = fileSystem;
        _cimHelper = cimHelper;
        // The mount folder sits at the root of the drive holding the Windows folder. For example,
        // Windows at C:\Windows gives C:\ combined with the folder name.
        _recoveryImageMountPath = _fileSystem.Path.Combine(_fileSystem.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Windows)), MountPathFolderName);

        // The DISM log goes into the logger's log directory and is prepared here, before
        // Initialize hands this path to DISM.
        _dismLogPath = _fileSystem.Path.Combine(logger.LogPath, "SetupStorageDism.log");

        _fileSystem.DeleteIfSymlink(_dismLogPath);
        _secureFileCreator.Invoke(_dismLogPath);
        _dismApi = dismApi;
    }

    public async Task InjectDriverToRecoveryPartitionsAsync(IEnumerable<String> driversPaths, IProgress<int> progress)
    {
        progress.ThrowOnNull(nameof(progress));

        // An empty list is rejected before the CIM query or DISM initialization, so nothing is
        // mounted or lettered.
        if (!driversPaths.Any())
        {
            throw new ArgumentException("Drivers paths list is empty");
        }

        var recoveryPartitions = await _cimHelper.EnumerateRecoveryPartitionsAsync();
        _logger.Info($"{recoveryPartitions.Count()} recovery partition found");

        var partitionsWithImage = new List<Partition>();

        foreach (var partitionInstance in recoveryPartitions)
        {
            // A missing or null AccessPaths property yields null here, which
            // CheckIfContainsRecoveryImage treats as no image.
            var accessPaths = partitionInstance.CimInstanceProperties.GetPropertyValueAs<IEnumerable<string>>("AccessPaths");

            if (!CheckIfContainsRecoveryImage(accessPaths))
            {
                _logger.Warn("The partition does not contain recovery image: {value1}", GetPartitionInfoString(partitionInstance));
                continue;
            }

            // Constructing a Partition may assign a drive letter. From here on, the list owns the
            // object, and it is disposed either by the loop's using or by the finally block.
            var partition = new Partition(partitionInstance, _cimHelper, _logger);
            partitionsWithImage.Add(partition);
        }

        // The count starts at the number of partitions with an image. The system-drive image
        // raises it by one below, before any Get call.
        var cumulatedPartitionsCount = partitionsWithImage.Count;

        var cumulatedProgress = new CumulatedProgress(cumulatedPartitionsCount, (p) => progress.Report(p));
        // Counts partitions the loop has taken over. It is incremented before each using, so the
        // finally block disposes only the rest. Example: with three partitions and a failure in
        // the second, the value is 2, the second is disposed by its using, and only the third is
        // disposed in finally.
        var reachedPartitionsCount = 0;

        try
        {
            // Initialization is inside the try, so Unload still runs if it throws; Shutdown
            // tolerates the not-initialized result.
            _dismApi.Initialize(DismLogLevel.LogErrorsWarningsInfo, _dismLogPath);

            var systemPath = GetImageInSystemDirectoryPath();
            if (_fileSystem.File.Exists(systemPath))
            {
                // the recovery image on the system drive counts as one more step
                cumulatedProgress.Count++;

                // A fresh mount folder object is created per image and disposed as soon as that
                // image is done.
                using (var mountPath = _secureDirectoryCreator(_recoveryImageMountPath))
                {
                    await InjectDriverToImageAsync(systemPath, mountPath.SecurePath, driversPaths, cumulatedProgress.Get());
                }
            }
            else
            {
                _logger.Info("Recovery image on the system partition, not found. Path: " + systemPath);
            }

            foreach (var partition in partitionsWithImage)
            {
                reachedPartitionsCount++;
                using (partition)
                {
                    _logger.Info("Injection initiated to partition: " + partition.DiskId);
                    // Builds the image path from the drive letter, e.g. letter R gives
                    // R:\Recovery\Windowsre\winre.wim.
                    var imagePath = _fileSystem.Path.Combine($"{partition.DriveLetter}:\\", WinReFilePath);
                    // The using declaration disposes the mount folder at the end of the enclosing
                    // partition block, after the injection has finished; the braces below form a
                    // plain block.
                    using var mountPath = _secureDirectoryCreator(_recoveryImageMountPath);
                    {
                        await InjectDriverToImageAsync(imagePath, mountPath.SecurePath, driversPaths, cumulatedProgress.Get());
                    }
                }
            }
        }
        finally
        {
            try
            {
                // Releases partitions never reached because an earlier image threw, so their
                // temporary drive letters are still removed.
                foreach (var partition in partitionsWithImage.Skip(reachedPartitionsCount))
                {
                    partition.Dispose();
                }
            }
            finally
            {
                // Nested in its own finally so DISM is unloaded even if a partition's Dispose
                // throws.
                _dismApi.Unload();
            }
        }
    }

    private string GetImageInSystemDirectoryPath()
    {
        var driveRootDirectory = _fileSystem.Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Windows));

        return _fileSystem.Path.Combine(driveRootDirectory, WinReFilePath);
    }

    /// <summary>
    /// Processes one image in two progress steps, mounting then unmounting. Any image already in
    /// the mount folder is unmounted before and after. The image is mounted with a session opened,
    /// the drivers are added, then the session is closed and the image unmounted with commit.
    /// </summary>
    private async Task InjectDriverToImageAsync(string imagePath, string mountPath, IEnumerable<String> driversPaths, IProgress<int> progress)
    {
        progress.ThrowOnNull(nameof(progress));
        mountPath.ThrowOnNullOrEmpty(nameof(mountPath));
        driversPaths.ThrowOnNull(nameof(driversPaths));

        //number of steps
        var cumulatedProgress = new CumulatedProgress(2, (p) => progress.Report(p));

        try
        {
            // An image left mounted in this folder, for example by an earlier failed run, is
            // unmounted first.
            await UnmountIfMountedImageInMountPath(mountPath);

            var session = await CreateDismSessionAsync(imagePath, mountPath, cumulatedProgress.Get());

            // The session is disposed after the finally block below has closed it and unmounted
            // the image.
            using (session)
            {
                _logger.Info($"Session for {imagePath} opened in {mountPath}");

                try
                {
                    // DISM calls block, so they run on the thread pool. Drivers are added in
                    // order, and the first failure stops the remaining ones.
                    await Task.Run(() =>
                    {
                        foreach (var driverPath in driversPaths)
                        {
                            _logger.Info($"Adding driver {driverPath} to recovery image");
                            // false keeps forceUnsigned off for every driver.
                            _dismApi.AddDriver(session, driverPath, false);
                            _logger.Info($"Driver successfully added");
                        }
                    });
                }
                finally
                {
                    // prepare session to be unmounted
                    await Task.Run(() =>
                    {
                        _dismApi.CloseSession(session);
                    });

                    // Taken after the mount step's reporter, so it becomes the second of the two
                    // steps.
                    var unmountProgress = cumulatedProgress.Get();
                    // Converts DISM counts to a percentage, e.g. current 30 of total 120 gives 25.
                    DismProgressCallback unmountImageCallback = (current, total, userData) => unmountProgress.Report((int)((double)current / total * 100));

                    _logger.Info("Unmounting image");

                    //unmount image
                    await Task.Run(() =>
                    {
                        // Commits even when adding a later driver failed, so drivers added before
                        // the failure stay in the image.
                        _dismApi.UnmountImage(mountPath, true, unmountImageCallback);
                    });
                }
            }
        }
        catch (DriverInjectorException e)
        {
            // Errors that are already DriverInjectorException, such as a failed session creation,
            // are rethrown with their original stack instead of being wrapped again.
            ExceptionDispatchInfo.Capture(e).Throw();
        }
        catch (Exception e)
        {
            throw new DriverInjectorException(InternalErrorCode.DriverInjector_DriverInjectionFailed, "Driver injection failed", e);
        }
        finally
        {
            // Covers the case where the unmount above failed or was never reached. An exception
            // thrown here replaces the one from the try.
            await UnmountIfMountedImageInMountPath(mountPath);
        }

        // Reached only when no exception escaped, so 100 is reported only for a completed image.
        progress.Report(100);
    }

    private bool CheckIfContainsRecoveryImage(IEnumerable<string> accessPaths)
    {
        if (accessPaths.IsNull())
        {
            return false;
        }

        foreach (var accessPath in accessPaths)
        {
            // Every "?" becomes "."; e.g. \\?\Volume{x}\ becomes \\.\Volume{x}\ before the image
            // file name is appended.
            var fixedAccessPath = accessPath.Replace("?", ".");
            var imageFilePath = _fileSystem.Path.Combine(fixedAccessPath, WinReFilePath);

            // The first access path that contains the image file is enough.
            if (_fileSystem.File.Exists(imageFilePath))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Mounts image index 1 and opens a session on it in one background task. Any failure,
    /// including a failed mount, is wrapped with the session-creation error code. If the mount
    /// succeeded but OpenSession failed, the image stays mounted until the caller's final unmount
    /// check.
    /// </summary>
    private async Task<IDismSession> CreateDismSessionAsync(string imagePath, string mountPath, IProgress<int> progress)
    {
        IDismSession session = null;
        try
        {
            DismProgressCallback callback = (current, total, userData) =>
            {
                // Reports to the mount step of the per-image progress.
                progress.Report((int)(((double)current / total) * 100));
            };

            await Task.Run(() =>
            {
                _dismApi.MountImage(imagePath, mountPath, 1, callback);
                session = _dismApi.OpenSession(mountPath);
            });
            _logger.Info($"Image {imagePath} mounted in: {mountPath}");
            _logger.Info("DISM session opened");
        }
        catch (Exception e)
        {
            throw new DriverInjectorException(InternalErrorCode.DriverInjector_CreatingDismSessionFailed, "Creating DISM session failed", e);
        }

        return session;
    }

    /// <summary>
    /// Produces "DiskId|path1,path2". A missing DiskId gives an empty string before the bar.
    /// Missing access paths leave nothing after it.
    /// </summary>
    private string GetPartitionInfoString(CimInstance partition)
    {
        var sb = new StringBuilder();
        sb.Append(partition.CimInstanceProperties.GetPropertyValueAs<string>("DiskId"));
        sb.Append("|");
        var accessPaths = partition.CimInstanceProperties.GetPropertyValueAs<string[]>("AccessPaths");
        if (accessPaths.IsNotNull())
        {
            sb.Append(String.Join(",", accessPaths));
        }

        return sb.ToString();
    }

    /// <summary>
    /// Lists every image DISM reports as mounted and keeps those whose mount path equals mountPath
    /// as exact, case-sensitive strings.
    /// </summary>
    private async Task UnmountIfMountedImageInMountPath(string mountPath)
    {
        var mountedImages = DismApi.GetMountedImages();

        var mountedInMountPath = mountedImages.Where(i => i.MountPath == mountPath).ToList();

        if (mountedInMountPath.Any())
        {
            _logger.Info($"{mountedInMountPath.Count} mounted image(s) were found in {mountPath} folder.");

            await Task.Run(() =>
            {
                foreach (var image in mountedInMountPath)
                {
                    _logger.Info($"Unmounting image: {image.ImageFilePath}");

                    // Changes are committed only when the mount status is Ok; otherwise they are
                    // discarded.
                    _dismApi.UnmountImage(image.MountPath, image.MountStatus == DismMountStatus.Ok);
                }
            });
        }
    }
}

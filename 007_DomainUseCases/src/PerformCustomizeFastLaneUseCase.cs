/*
 * Wraps a customize-fast-lane data provider in async methods that add or remove path hints, list
 * file and folder hints as hint entities, and enable or disable the feature. Each provider call
 * runs inside Task.Run. Exceptions are logged together with whatever operation status had been
 * captured and are not rethrown, so callers get false, Unknown or a possibly partial list. Enable
 * and Disable go through the base class's RunBlockingOperationAsync, while the hint methods call
 * the provider directly. File hints get size, name and extension through the wrapper factory;
 * folder hints get only a name.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

public class PerformCustomizeFastLaneUseCase : BlockingOperationUseCase, IPerformCustomizeFastLaneUseCase
{
    private Func<string, IFileSystemInfoWrapper> _fileSystemInfoWrapperFactory;
    private ICustomizeFastLaneDataProvider _customizedFastLaneProvider;
    /// <summary>
    /// The bool argument is false for file hints and true for folder hints; the remaining arguments
    /// are size, name and extension, in the order used below.
    /// </summary>
    private Func<string, bool, long, string, string, IHintEntity> _hintFactory;

    /// <summary>
    /// The single device number reaches the base as a one-element list.
    /// </summary>
    public PerformCustomizeFastLaneUseCase(
        ICustomizeFastLaneDataProvider customizeFastLaneDataProvider,
        ILogger logger,
        Func<string, IFileSystemInfoWrapper> fileSystemInfoWrapperFactory,
        Func<string, bool, long, string, string, IHintEntity> hintFactory,
        IEventNotifier eventNotifier,
        uint deviceNumber) : base(eventNotifier, new List<uint> { deviceNumber }, logger, FeatureName.CustomizeFastLane)
    {
        ArgumentNullException.ThrowIfNull(customizeFastLaneDataProvider);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(fileSystemInfoWrapperFactory);
        ArgumentNullException.ThrowIfNull(hintFactory);

        _customizedFastLaneProvider = customizeFastLaneDataProvider;
        _logger = logger;
        _fileSystemInfoWrapperFactory = fileSystemInfoWrapperFactory;
        _hintFactory = hintFactory;
    }

    /// <summary>
    /// hints.Count() walks the sequence for the log line and the provider walks it again, so a
    /// lazily produced sequence is enumerated twice. A provider exception surfaces at the await and
    /// is caught below. The flag is false whenever no status was returned, and the list is whatever
    /// the provider assigned through its out parameter, or the empty list created here.
    /// </summary>
    public async Task<(bool, List<(string Hint, CustomizeFastLaneHintResult Result)>)> AddHints(
        IEnumerable<string> hints)
    {
        IOperationStatus? operationStatus = null;
        List<(string Hint, CustomizeFastLaneHintResult Result)> result = new();
        try
        {
            _logger.InfoWithSeparator($"Attempting to Add {hints.Count()} hints");
            await Task.Run(() =>
            {
                // result is captured by the lambda, so the out assignment replaces the list
                // returned after the await.
                operationStatus = _customizedFastLaneProvider.AddHints(hints, out result);
            });

            _logger.Info($"Adding completed with outcome: {operationStatus?.IsSuccess} result count: {result.Count}");
        }
        catch (Exception e)
        {
            // If the provider itself threw, operationStatus is still null and every field prints
            // empty.
            var operationResult =
                $"operation code: {operationStatus?.Code} message: {operationStatus?.Message} category: {operationStatus?.Category} is success:{operationStatus?.IsSuccess}";
            _logger.Error(e, "Exception thrown while adding hints to customize fast lane, operation result: " + operationResult);
        }

        return new(operationStatus?.IsSuccess ?? false, result);
    }

    /// <summary>
    /// Same flow as AddHints but against the provider's RemoveHints, with the same (false, empty
    /// list) outcome when the provider throws before assigning.
    /// </summary>
    public async Task<(bool, List<(string Hint, CustomizeFastLaneHintResult Result)>)> RemoveHints(
        IEnumerable<string> hints)
    {
        IOperationStatus? operationStatus = null;
        List<(string Hint, CustomizeFastLaneHintResult Result)> result = new();
        try
        {
            _logger.InfoWithSeparator($"Attempting to Remove {hints.Count()} hints");
            await Task.Run(() => { operationStatus = _customizedFastLaneProvider.RemoveHints(hints, out result); });
            _logger.Info($"Remove completed with outcome: {operationStatus?.IsSuccess} result count: {result.Count}");
        }
        catch (Exception e)
        {
            var operationResult =
                $"operation code: {operationStatus?.Code} message: {operationStatus?.Message} category: {operationStatus?.Category} is success: {operationStatus?.IsSuccess}";
            _logger.Error(e, "Exception thrown while removing hints from customize fast lane, operation result: " + operationResult);
        }

        return new(operationStatus?.IsSuccess ?? false, result);
    }

    public async Task<(bool, CustomizeFastLaneStatus)> Disable()
    {
        return await RunBlockingOperationAsync(BlockingDisableOperation);
    }

    public async Task<(bool, CustomizeFastLaneStatus)> Enable()
    {
        return await RunBlockingOperationAsync(BlockingEnableOperation);
    }

    /// <summary>
    /// Here the try sits inside the Task.Run lambda, so exceptions are caught on the worker. A
    /// throw from the provider or from any hint's lookup ends the loop, and the entities built so
    /// far are still returned.
    /// </summary>
    public async Task<List<IHintEntity>> GetFileHints()
    {
        List<IHintEntity> fileHintEntities = new();
        IOperationStatus? operationStatus = null;
        await Task.Run(() =>
        {
            try
            {
                _logger.InfoWithSeparator("Retrieving file hints:");
                List<string> fileHints;

                operationStatus = _customizedFastLaneProvider.GetFileHints(out fileHints);
                foreach (var fileHint in fileHints)
                {
                    var (fileSize, name, extension) = GetFileInfoData(fileHint);
                    var hintEntity = _hintFactory.Invoke(fileHint, false, fileSize, name, extension);
                    fileHintEntities.Add(hintEntity);
                }

                _logger.Info($"Retrieved {fileHintEntities.Count} files hints");
            }
            catch (Exception e)
            {
                var operationResult =
                    $"operation code: {operationStatus?.Code} message: {operationStatus?.Message} category: {operationStatus?.Category} is success: {operationStatus?.IsSuccess}";
                _logger.Error(e, "Exception thrown while getting File hints, operation result: " + operationResult);
            }
        });

        return fileHintEntities;
    }

    public async Task<List<IHintEntity>> GetFolderHints()
    {
        List<IHintEntity> folderHintEntities = new();
        IOperationStatus? operationStatus = null;
        await Task.Run(() =>
        {
            try
            {
                _logger.InfoWithSeparator("Retrieving folder hints:");
                List<string> folderHints;

                operationStatus = _customizedFastLaneProvider.GetFolderHints(out folderHints);
                foreach (var folderHint in folderHints)
                {
                    // Folder hints skip the size and extension lookup: size 0, an empty extension,
                    // and the wrapper's file name, or an empty string when that name is null.
                    var name = _fileSystemInfoWrapperFactory.Invoke(folderHint).FileInfoWrapper.FileName ?? string.Empty;
                    var hintEntity = _hintFactory.Invoke(folderHint, true, 0, name, string.Empty);
                    folderHintEntities.Add(hintEntity);
                }

                _logger.Info($"Retrieved {folderHintEntities.Count} folder hints");
            }
            catch (Exception e)
            {
                var operationResult =
                    $"operation code: {operationStatus?.Code} message: {operationStatus?.Message} category: {operationStatus?.Category} is success: {operationStatus?.IsSuccess}";
                _logger.Error(e, "Exception thrown while getting Folder hints, operation result: " + operationResult);
            }
        });

        return folderHintEntities;
    }

    /// <summary>
    /// Starts from (-1, empty, empty) and reads size, name, then extension in one try, so a failure
    /// keeps the earlier reads. If FileName throws after FileSize returned 4096, the result is
    /// (4096, empty, empty). The factory call is outside the try, so its exceptions reach
    /// GetFileHints.
    /// </summary>
    private (long fileSize, string? name, string extension) GetFileInfoData(string fileHint)
    {
        IFileSystemInfoWrapper entity = _fileSystemInfoWrapperFactory.Invoke(fileHint);
        var fileSize = -1L;
        var name = string.Empty;
        var extension = string.Empty;
        try
        {
            fileSize = entity.FileInfoWrapper.FileSize;
            name = entity.FileInfoWrapper.FileName;
            extension = entity.Extenstion;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Exception thrown while getting file info for hint " + fileHint);
        }

        return new(fileSize, name, extension);
    }

    /// <summary>
    /// The status is queried only when Disable reports success, so it stays Unknown otherwise. The
    /// bool is false both on a failed status and when Disable threw.
    /// </summary>
    private async Task<(bool, CustomizeFastLaneStatus)> BlockingDisableOperation()
    {
        IOperationStatus? operationStatus = null;
        CustomizeFastLaneStatus status = CustomizeFastLaneStatus.Unknown;
        await Task.Run(() =>
        {
            try
            {
                _logger.InfoWithSeparator("Disabling Customize Fast Lane:");
                operationStatus = _customizedFastLaneProvider.Disable();
                _logger.Info($"Disabling outcome: {operationStatus?.IsSuccess}");
                if (operationStatus?.IsSuccess ?? false)
                {
                    // Only the out status is used; this call's return value is ignored.
                    _customizedFastLaneProvider.GetCustomizeFastLaneStatus(out status);
                }
            }
            catch (Exception e)
            {
                var operationResult =
                    $"operation code: {operationStatus?.Code} message: {operationStatus?.Message} category: {operationStatus?.Category} is success: {operationStatus?.IsSuccess}";
                _logger.Error(e,
                    "Exception thrown while disabling customize fast lane, operation result: " + operationResult);
            }
        });
        return new(operationStatus?.IsSuccess ?? false, status);
    }

    /// <summary>
    /// Mirrors BlockingDisableOperation with the provider's Enable.
    /// </summary>
    private async Task<(bool, CustomizeFastLaneStatus)> BlockingEnableOperation()
    {
        IOperationStatus? operationStatus = null;
        CustomizeFastLaneStatus status = CustomizeFastLaneStatus.Unknown;
        await Task.Run(() =>
        {
            try
            {
                _logger.InfoWithSeparator("Enabling Customize Fast Lane:");
                operationStatus = _customizedFastLaneProvider.Enable();
                _logger.Info($"Enabling outcome: {operationStatus?.IsSuccess}");
                if (operationStatus?.IsSuccess ?? false)
                {
                    _customizedFastLaneProvider.GetCustomizeFastLaneStatus(out status);
                }
            }
            catch (Exception e)
            {
                var operationResult =
                    $"operation code: {operationStatus?.Code} message: {operationStatus?.Message} category: {operationStatus?.Category} is success: {operationStatus?.IsSuccess}";
                _logger.Error(e,
                    "Exception thrown while enabling customize fast lane, operation result: " + operationResult);
            }
        });
        return new(operationStatus?.IsSuccess ?? false, status);
    }
}

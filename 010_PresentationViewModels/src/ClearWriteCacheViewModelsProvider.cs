/*
 * Builds one clear-write-cache view model for each device that the show use case returns a
 * runnable use case for. Each model comes from the injected factory, called with the device number
 * and that use case. Each device is looked up through the device mapper before its model is
 * created. Any exception during population or lookup is logged, and the result is then null rather
 * than a partial dictionary.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class ClearWriteCacheViewModelsProvider : IClearWriteCacheViewModelsProvider
    {
        private ILogger _logger;
        private IShowClearWriteCacheUseCase _showClearWriteCacheUseCase;
        private Func<uint, IExclusiveRunnableUseCase, IClearWriteCacheViewModel> _clearWriteCacheViewModelCreator;
        private IDeviceMapper _deviceMapper;

        public ClearWriteCacheViewModelsProvider(
            ILogger logger,
            IShowClearWriteCacheUseCase showClearWriteCacheUseCase,
            Func<uint, IExclusiveRunnableUseCase, IClearWriteCacheViewModel> clearWriteCacheViewModelCreator,
            IDeviceMapper driveDataProvider)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(showClearWriteCacheUseCase);
            ArgumentNullException.ThrowIfNull(clearWriteCacheViewModelCreator);
            ArgumentNullException.ThrowIfNull(driveDataProvider);

            _logger = logger;
            _showClearWriteCacheUseCase = showClearWriteCacheUseCase;
            _clearWriteCacheViewModelCreator = clearWriteCacheViewModelCreator;
            _deviceMapper = driveDataProvider;
        }

        public IDictionary<uint, IClearWriteCacheViewModel>? GetClearWriteCacheViewModels()
        {
            Dictionary<uint, IClearWriteCacheViewModel> allModels = new();
            try
            {
                _showClearWriteCacheUseCase.PopulateClearWriteCacheUseCases(
                    out Dictionary<uint, IExclusiveRunnableUseCase> clearWriteCacheUseCases);

                foreach (var useCaseKvp in clearWriteCacheUseCases)
                {
                    // Verify Drive still exists
                    var driveData = _deviceMapper.GetStorageDeviceDto(useCaseKvp.Key);

                    // The keys come from a dictionary, so Add cannot meet a duplicate key here.
                    allModels.Add(useCaseKvp.Key, _clearWriteCacheViewModelCreator(useCaseKvp.Key, useCaseKvp.Value));
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Exception occurred during populating clear write cache view models {e.Message}");
                // Null, not an empty dictionary, signals failure; an empty dictionary means the
                // use case returned no devices.
                return null;
            }

            return allModels;
        }
    }
}

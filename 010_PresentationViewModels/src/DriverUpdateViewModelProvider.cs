/*
 * Builds driver update view models keyed like the use case's driver entities, creating one per key
 * from its installed and optional new driver through the injected factory. Failures never reach
 * the caller: a dictionary is always returned, possibly empty or partial.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DriverUpdateViewModelProvider : IDriverUpdateViewModelProvider
    {
        private Func<IDriverEntity,
                     IDriverEntity?,
                     IDriverUpdateViewModel> _driveUpdateViewModelCreator;

        private IShowDriverInfoUseCase _showDriverInfoUseCase;
        private ILogger _logger;

        public DriverUpdateViewModelProvider(Func<IDriverEntity,
                                             IDriverEntity?,
                                             IDriverUpdateViewModel> driveUpdateViewModelCreator,
                                             IShowDriverInfoUseCase showDriverInfoUseCase,
                                             ILogger logger)
        {
            ArgumentNullException.ThrowIfNull(driveUpdateViewModelCreator);
            ArgumentNullException.ThrowIfNull(showDriverInfoUseCase);
            ArgumentNullException.ThrowIfNull(logger);

            _driveUpdateViewModelCreator = driveUpdateViewModelCreator;
            _logger = logger;
            _showDriverInfoUseCase = showDriverInfoUseCase;
        }

        public IDictionary<uint, IDriverUpdateViewModel> GetDriverUpdateViewModels()
        {
            Dictionary<uint, IDriverUpdateViewModel> driverUpdateViewModels = new();

            try
            {
                // Any exception from populating, from the factory or from Add on a repeated key is
                // caught below; entries added before the failure stay in the returned dictionary.
                _showDriverInfoUseCase.PopulateDriverEntities(out var driverEntities);
                foreach (var driverEntityPair in driverEntities)
                {
                    driverUpdateViewModels.Add(driverEntityPair.Key,
                                               _driveUpdateViewModelCreator.Invoke(driverEntityPair.Value.Installed,
                                                                                   driverEntityPair.Value.New));
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the exception object.
                _logger.Error("Exception occurred during populating driver update view models " + e.Message);
            }
            return driverUpdateViewModels;
        }
    }
}

/*
 * Builds a pair of a fast lane view model and a customize view model for every fast lane device
 * key. Device data and customize data come from two use cases, and each key from the first selects
 * the entity and use case in the second. The customize view model receives the logger, the hint
 * factory and the key, so this class never creates hint view models itself. Any failure is logged
 * and the dictionary built so far is returned.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class FastLaneContainerViewModelsProvider : IFastLaneContainerViewModelProvider
    {
        private ILogger _logger;
        private IShowFastLaneContainerUseCase _showFastLaneContainerUseCase;
        private IShowCustomizeFastLaneUseCase _showCustomizeFastLaneUseCase;

        /// <summary>
        /// Receives the device key and that device's fast lane use case.
        /// </summary>
        private Func<uint, IPerformFastLaneUseCase,
                     IFastLaneViewModel> _fastLaneViewModelCreator;

        private Func<IHintEntity,
                     IHintViewModel> _hintViewModelCreator;

        /// <summary>
        /// Arguments in order: logger, customize entity, customize use case, hint factory, device
        /// key.
        /// </summary>
        private Func<ILogger,
                     ICustomizeFastLaneEntity,
                     IPerformCustomizeFastLaneUseCase,
                     Func<IHintEntity,
                     IHintViewModel>,
                     uint,
                     ICustomizeFastLaneViewModel> _cflVmCreator;

        public FastLaneContainerViewModelsProvider(ILogger logger,
                                                   IShowFastLaneContainerUseCase showFastLaneContainerUseCase,
                                                   IShowCustomizeFastLaneUseCase showCustomizeFastLaneUseCase,
                                                   Func<uint, IPerformFastLaneUseCase,
                                                        IFastLaneViewModel> fastLaneViewModelCreator,
                                                   Func<IHintEntity,
                                                        IHintViewModel> hintViewModelCreator,
                                                   Func<ILogger,
                                                        ICustomizeFastLaneEntity,
                                                        IPerformCustomizeFastLaneUseCase,
                                                        Func<IHintEntity,
                                                        IHintViewModel>,
                                                        uint, ICustomizeFastLaneViewModel> cflVmCreator)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(showFastLaneContainerUseCase);
            ArgumentNullException.ThrowIfNull(showCustomizeFastLaneUseCase);
            ArgumentNullException.ThrowIfNull(fastLaneViewModelCreator);
            ArgumentNullException.ThrowIfNull(hintViewModelCreator);
            ArgumentNullException.ThrowIfNull(cflVmCreator);

            _logger = logger;
            _showFastLaneContainerUseCase = showFastLaneContainerUseCase;
            _showCustomizeFastLaneUseCase = showCustomizeFastLaneUseCase;
            _fastLaneViewModelCreator = fastLaneViewModelCreator;
            _hintViewModelCreator = hintViewModelCreator;
            _cflVmCreator = cflVmCreator;
        }

        public IDictionary<uint, (IFastLaneViewModel, ICustomizeFastLaneViewModel)> GetFastLaneViewModels()
        {
            Dictionary<uint,
                      (IFastLaneViewModel,
                       ICustomizeFastLaneViewModel)> fastLaneViewModels = new();

            try
            {
                // Both collections are filled before the loop; keys present only in the customize
                // data are never visited because iteration runs over the devices.
                _showFastLaneContainerUseCase.PopulateFastLaneDevices(out var fastLaneDevices);
                _showCustomizeFastLaneUseCase.PopulateCustomizeFastLaneData(out var customizeFastLaneData);

                foreach (var deviceHandleFastLanePair in fastLaneDevices)
                {
                    IFastLaneViewModel fastLaneViewModel = _fastLaneViewModelCreator
                        .Invoke(deviceHandleFastLanePair.Key,deviceHandleFastLanePair.Value);

                    // Each device key must also be a key of customizeFastLaneData; if the lookup
                    // throws, the catch below ends the loop and earlier pairs are kept. Item1 is
                    // the entity and Item2 the use case.
                    ICustomizeFastLaneEntity customizeFastLaneEntity = customizeFastLaneData[deviceHandleFastLanePair.Key].Item1;
                    IPerformCustomizeFastLaneUseCase performCustomizeFastLaneUseCase = customizeFastLaneData[deviceHandleFastLanePair.Key].Item2;
                    ICustomizeFastLaneViewModel customizeFastLanesViewModel = _cflVmCreator
                        .Invoke(_logger,
                                customizeFastLaneEntity,
                                performCustomizeFastLaneUseCase,
                                _hintViewModelCreator,
                                deviceHandleFastLanePair.Key);

                    // Add throws on a repeated key, which the same catch handles.
                    fastLaneViewModels
                        .Add(deviceHandleFastLanePair.Key,
                             (fastLaneViewModel, customizeFastLanesViewModel));
                }
            }
            catch (Exception e)
            {
                // The exception object is passed to the logger along with the message.
                _logger.Error(e,"Exception occurred during populating fast lane view model");
            }
            return fastLaneViewModels;
        }
    }
}

/*
 * Builds one TRIM view model for each entry the show-TRIM use case returns, keyed by device
 * number. Each entry supplies its own exclusive runner and TRIM entity. The scheduler use case and
 * event notifier are the single instances injected here and are shared by every view model
 * created.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class TrimViewModelsProvider : ITrimViewModelsProvider
{
    private IShowTrimUseCase _showTrimUseCase;
    private Func<uint, IExclusiveRunnableUseCase, ITrimSchedulerUseCase, IEventNotifier, ITrimEntity, ITrimViewModel> _trimViewModelCreator;
    private ITrimSchedulerUseCase _trimSchedulerUseCase;
    private IEventNotifier _eventNotifier;

    public TrimViewModelsProvider(
        IShowTrimUseCase showTrimUseCase,
        Func<uint, IExclusiveRunnableUseCase, ITrimSchedulerUseCase, IEventNotifier, ITrimEntity, ITrimViewModel> trimViewModelCreator,
        ITrimSchedulerUseCase trimSchedulerUseCase,
        IEventNotifier eventNotifier)
    {
        ArgumentNullException.ThrowIfNull(showTrimUseCase);
        ArgumentNullException.ThrowIfNull(trimViewModelCreator);
        ArgumentNullException.ThrowIfNull(trimSchedulerUseCase);
        ArgumentNullException.ThrowIfNull(eventNotifier);

        _showTrimUseCase = showTrimUseCase;
        _trimViewModelCreator = trimViewModelCreator;
        _trimSchedulerUseCase = trimSchedulerUseCase;
        _eventNotifier = eventNotifier;
    }

    public IDictionary<uint, ITrimViewModel> GetTrimViewModels()
    {
        Dictionary<uint, ITrimViewModel> trimViewModels = new();
        // The use case is queried on every call; if it returns no entries, the result is an empty
        // dictionary.
        _showTrimUseCase.PopulateTrimUseCases(out var trimCases);

        foreach(var trimCase in trimCases)
        {
            // Add throws if the use case returns the same device number twice.
            trimViewModels.Add(trimCase.deviceNumber, _trimViewModelCreator.Invoke(trimCase.deviceNumber, trimCase.trimUseCase, _trimSchedulerUseCase, _eventNotifier, trimCase.trimEntity));
        }

        return trimViewModels;
    }
}

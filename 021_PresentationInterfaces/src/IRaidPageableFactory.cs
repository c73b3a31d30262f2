/*
 * Creates a RAID page of type T from a use case, creation data and a context switcher.
 */
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidPageableFactory
    {
        T Create<T>(IRaidOperationUseCase createRaidUseCase, IRaidCreationData creationData, IContextSwitcher contextSwitcher) where T : IPageable;
    }
}

/*
 * Supplies, per uint key, a drive's standard and customized FastLane view model pair.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IFastLaneContainerViewModelProvider
    {
        IDictionary<uint, (IFastLaneViewModel StandardFastLaneVM, ICustomizeFastLaneViewModel CustomFastLaneVM)> GetFastLaneViewModels();
    }
}

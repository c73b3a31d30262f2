/*
 * Supplies firmware update view models in a dictionary keyed by uint.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IFirmwareUpdateViewModelProvider
    {
        IDictionary<uint, IFirmwareUpdateViewModel> GetFirmwareUpdateViewModels();
    }
}

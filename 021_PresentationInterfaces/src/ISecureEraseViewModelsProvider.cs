/*
 * Supplies secure erase view models keyed by uint and saves the statuses of a list of them.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface ISecureEraseViewModelsProvider
    {
        IDictionary<uint, ISecureEraseViewModel> GetDriveSecureEraseViewModels();
        void SaveSecureEraseStatusesList(IEnumerable<ISecureEraseViewModel> seVms);
    }
}

/*
 * Manages customize hints for a drive: adds or removes batches of paths, returning an overall flag
 * plus each hint's result, lists file and folder hints, and enables or disables the feature,
 * returning a flag and a status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IPerformCustomizeFastLaneUseCase : IExclusiveFeatureUseCase
    {
        Task<(bool, List<(string Hint, CustomizeFastLaneHintResult Result)>)> AddHints(IEnumerable<string> hints);
        Task<(bool, CustomizeFastLaneStatus)> Disable();
        Task<(bool, CustomizeFastLaneStatus)> Enable();
        Task<List<IHintEntity>> GetFileHints();
        Task<List<IHintEntity>> GetFolderHints();
        Task<(bool, List<(string Hint, CustomizeFastLaneHintResult Result)>)> RemoveHints(IEnumerable<string> hints);
    }
}

/*
 * Fills application info for display, returning success and the entity through out.
 */
namespace Domain.Interfaces
{
    public interface IShowAboutInfoUseCase
    {
        bool PopulateAboutInformation(out IApplicationInfoEntity aboutEntity);
    }
}

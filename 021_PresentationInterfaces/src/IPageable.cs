/*
 * Empty marker interface; IRaidPageableFactory.Create accepts only types implementing it.
 */
namespace Presentation.Interfaces
{
    public interface IPageable
    {
    }
}

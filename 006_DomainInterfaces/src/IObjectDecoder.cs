/*
 * Turns an arbitrary object into a decoded string representation.
 */
namespace Domain.Interfaces
{
    public interface IObjectDecoder
    {
        string DecodeObjData(object obj);
    }
}

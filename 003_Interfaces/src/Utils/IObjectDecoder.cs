/*
 * Turns an arbitrary object into a string through DecodeObjData.
 */
namespace Interfaces.Utils
{
   public interface IObjectDecoder
    {
        string DecodeObjData(object obj);
    }
}

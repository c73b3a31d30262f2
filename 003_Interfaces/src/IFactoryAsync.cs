/*
 * Asynchronous factories: one builds a Tobj from a Yargs argument, one takes no argument.
 */
using System.Threading.Tasks;

namespace Interfaces
{
    public interface IFactoryAsync<Tobj, Yargs>
    {
        Task<Tobj> CreateAsync(Yargs args);
    }

    public interface IFactoryAsync<Tobj>
    {
        Task<Tobj> CreateAsync();
    }
}

/*
 * Builds a Tobj from a Yargs; out and in permit variant conversions.
 */
namespace Interfaces
{
    public interface IFactory<out Tobj, in Yargs>
    {
        Tobj Create(Yargs args);
    }
}

/*
 * A rule that checks a given IConfig through Validate.
 */
namespace Interfaces.Config
{
    public interface IConfigValidationRule
    {
        void Validate(IConfig config);
    }
}

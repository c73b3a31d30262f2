/*
 * One SMART attribute: its name and raw data as text.
 */
namespace Domain.Interfaces
{
    public interface ISmartEntity
    {
        SmartName Name { get; }
        string RawData { get; }
    }
}

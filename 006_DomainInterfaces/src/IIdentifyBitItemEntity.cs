/*
 * One bit field within an identify word, spanning BitLow to BitHigh, with its bits text, name,
 * type, value and description.
 */
namespace Domain.Interfaces
{
    public interface IIdentifyBitItemEntity
    {
        uint BitLow { get; }
        uint BitHigh { get; }
        string Bits { get; }
        string Description { get; }
        string Value { get; }
        string Name { get; }
        string Type { get; }
    }
}

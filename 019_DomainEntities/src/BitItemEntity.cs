/*
 * Describes one named bit field inside an identify data item: its bit bounds, a description, a
 * value, a name and a type, all kept as given.
 */
using Domain.Interfaces;

namespace Domain.Entities
{
    public class BitItemEntity : IIdentifyBitItemEntity
    {
        public BitItemEntity(uint bitLow, uint bitHigh, string description, string value, string name, string type)
        {
            BitLow = bitLow;
            BitHigh = bitHigh;
            Description = description;
            Value = value;
            Name = name;
            Type = type;
        }

        /// <summary>
        /// Nothing orders the two bounds; Bits prints them as stored, so BitLow 5 and BitHigh 3
        /// give "5-3".
        /// </summary>
        public uint BitLow { get; }
        public uint BitHigh { get; }
        /// <summary>
        /// The bit range, low first: "3-5", or "4" for a single bit.
        /// </summary>
        public string Bits => BitLow != BitHigh ? $"{BitLow}-{BitHigh}" : $"{BitLow}";
        public string Description { get; }
        public string Value { get; }
        public string Name { get; }
        public string Type { get; }
    }
}

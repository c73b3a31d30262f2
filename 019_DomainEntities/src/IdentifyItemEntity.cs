/*
 * Describes one field of a drive's identify data, spanning words WordLow to WordHigh, with its
 * description, value and type as text and the bit fields inside it.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.Entities
{
    public class IdentifyItemEntity : IIdentifyItemEntity
    {
        /// <summary>
        /// Bits is stored as the caller's list, so items added to it later appear here too; WordLow
        /// and WordHigh are stored as given, without ordering them.
        /// </summary>
        public IdentifyItemEntity(IdentifyType identifyType, uint wordLow, uint wordHigh, string description, string value, string type, List<IIdentifyBitItemEntity> bits)
        {
            IdentifyType = identifyType;
            WordLow = wordLow;
            WordHigh = wordHigh;
            Description = description;
            Value = value;
            Type = type;
            Bits = bits;
        }

        public IdentifyType IdentifyType { get; }
        public string Description { get; }
        public string Type { get; }
        public string Value { get; }
        public uint WordHigh { get; }
        public uint WordLow { get; }
        public List<IIdentifyBitItemEntity> Bits { get; }
    }
}

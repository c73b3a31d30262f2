/*
 * One identify field spanning WordLow to WordHigh, from either disk or controller data or a
 * namespace, with its bit-level breakdown in Bits.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IIdentifyItemEntity
    {
        IdentifyType IdentifyType { get; }
        string Description { get; }
        string Type { get; }
        string Value { get; }
        uint WordHigh { get; }
        uint WordLow { get; }
        List<IIdentifyBitItemEntity> Bits { get; }
    }
}

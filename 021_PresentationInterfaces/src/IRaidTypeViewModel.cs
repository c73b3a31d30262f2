/*
 * One RAID type option: its type, text descriptions and whether it is supported.
 */
using System;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidTypeViewModel
    {
        RaidType Type { get; }
        string Description { get; }
        string AdditionalInfo { get; }
        bool IsSupported { get; }
    }
}

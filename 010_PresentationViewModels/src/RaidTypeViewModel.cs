/*
 * Holds one RAID type choice for the type selection page: the type, its description and extra
 * text, and whether it can be picked. The type is fixed; the other values may be reset only by
 * subclasses.
 */
namespace Presentation.ViewModels;

using Domain.Interfaces;
using Presentation.Interfaces;

public class RaidTypeViewModel : IRaidTypeViewModel
{
    public RaidTypeViewModel(
        RaidType type,
        string description,
        string info,
        bool isSupported)
    {
        this.Type = type;
        this.Description = description;
        this.AdditionalInfo = info;
        this.IsSupported = isSupported;
    }

    public RaidType Type { get; }

    public string Description { get; protected set; }

    public string AdditionalInfo { get; protected set; }

    public bool IsSupported { get; protected set; }
}

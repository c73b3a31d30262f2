/*
 * Holds one SMART attribute's name, raw data and optional status, which are fixed at construction,
 * plus a visibility flag that raises PropertyChanged when a filter changes it.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class SmartViewModel : NotifyPropertyChanged, ISmartViewModel
{
    private bool _isVisible;

    public SmartViewModel(ISmartEntity smartEntity, SmartStatus? status)
    {
        ArgumentNullException.ThrowIfNull(smartEntity);
        Name = smartEntity.Name;
        RawData = smartEntity.RawData;
        Status = status;
        // The field starts false, so this call changes it and raises PropertyChanged; every
        // attribute begins visible.
        IsVisible = true;
    }

    public SmartName Name { get; }
    public string RawData { get; }
    public SmartStatus? Status { get; }
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if(_isVisible != value)
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }
    }
}

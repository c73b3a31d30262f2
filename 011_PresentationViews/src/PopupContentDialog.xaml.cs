/*
 * Exposes a bindable IsOpen flag: turning it true shows the dialog, and it resets to false once
 * the dialog closes.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

using Windows.Foundation.Metadata;

namespace Presentation.Views;

public sealed partial class PopupContentDialog : ContentDialog
{
    public PopupContentDialog()
    {
        this.InitializeComponent();

    }

    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(PopupContentDialog), new PropertyMetadata(default(bool), IsOpenCallBack))!;

    public bool IsOpen
    {
        get => (bool)this.GetValue(IsOpenProperty);
        set
        {
            // _isOpen mirrors the property so an unchanged value skips SetValue.
            if (_isOpen != value)
            {
                _isOpen = value;
                this.SetValue(IsOpenProperty, value);
            }
        }
    }

    private bool _isOpen;

    private async static void IsOpenCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var isOpen = (bool)e.NewValue;

        var dialog = (PopupContentDialog)d;

        // Bindings set the property directly, bypassing the setter, so this syncs _isOpen; the
        // repeated SetValue changes nothing and raises no second callback.
        dialog.IsOpen = isOpen;

        if(isOpen)
        {
            await dialog.ShowAsync();
            // ShowAsync finishes when the dialog closes; resetting lets a later true show it
            // again.
            dialog.IsOpen = false;
        }
    }
}

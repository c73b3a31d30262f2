/*
 * Wraps a teaching tip defined in the control's XAML and exposes its text, More info button and
 * command, placement, automation id and icon as dependency properties for a parent to set or bind.
 * Callers open the tip through OpenTeachingTipCommand, and the icon's default path data and color
 * come from the application resources.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Presentation.Localization.Languages;
using Presentation.ViewModels;
using System.Windows.Input;

namespace Presentation.Views;

public sealed partial class TeachingTipControl : UserControl
{
    public TeachingTipControl()
    {
        // Loads the XAML, which creates the named TeachingTip element that OpenTeachingTipCommand
        // opens.
        this.InitializeComponent();
    }
    #region Members

    /// <summary>
    /// Each read of this property builds a new RelayCommand. Running it only opens the tip, and
    /// nothing here sets IsOpen back to false.
    /// </summary>
    public ICommand OpenTeachingTipCommand =>
       new RelayCommand(
           execute: () =>
             {
                 TeachingTip.IsOpen = true;
             });

    #endregion


    #region Properties

    /// <summary>
    /// TipText, IsButtonAvailable, MoreInfoCommand, PlacementMode and AutomationId are bound one-time
    /// in the XAML, so changes after load are not shown; only the icon updates live.
    /// </summary>
    public string TipText
    {
        get => (string)GetValue(TipTextProperty);
        set => SetValue(TipTextProperty, value);
    }
    public bool IsButtonAvailable
    {
        get => (bool)GetValue(IsButtonAvailableProperty);
        set => SetValue(IsButtonAvailableProperty, value);
    }
    /// <summary>
    /// What the tip's More info button runs; the button shows when IsButtonAvailable is set.
    /// </summary>
    public ICommand MoreInfoCommand
    {
        get => (ICommand)GetValue(MoreInfoCommandProperty);
        set => SetValue(MoreInfoCommandProperty, value);
    }
    public TeachingTipPlacementMode PlacementMode
    {
        get => (TeachingTipPlacementMode)GetValue(PlacementModeProperty);
        set => SetValue(PlacementModeProperty, value);
    }
    public string AutomationId
    {
        get => (string)GetValue(AutomationIdProperty);
        set => SetValue(AutomationIdProperty, value);
    }
    public string IconData
    {
        get => (string)GetValue(IconDataProperty);
        set => SetValue(IconDataProperty, value);
    }
    public SolidColorBrush IconColor
    {
        get => (SolidColorBrush)GetValue(IconColorProperty);
        set => SetValue(IconColorProperty, value);
    }

    #endregion

    #region Dependency Property

    /// <summary>
    /// With these defaults a bare instance shows empty text, with no More info button or command,
    /// and automatic placement.
    /// </summary>
    public static readonly DependencyProperty TipTextProperty =
        DependencyProperty.Register(nameof(TipText), typeof(string), typeof(TeachingTipControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty IsButtonAvailableProperty =
        DependencyProperty.Register(nameof(IsButtonAvailable), typeof(bool), typeof(TeachingTipControl), new PropertyMetadata(false));

    public static readonly DependencyProperty MoreInfoCommandProperty =
        DependencyProperty.Register(nameof(MoreInfoCommand), typeof(ICommand), typeof(TeachingTipControl), new PropertyMetadata(null));

    public static readonly DependencyProperty PlacementModeProperty =
        DependencyProperty.Register(nameof(PlacementMode), typeof(TeachingTipPlacementMode), typeof(TeachingTipControl), new PropertyMetadata(TeachingTipPlacementMode.Auto));

    public static readonly DependencyProperty AutomationIdProperty =
        DependencyProperty.Register(nameof(AutomationId), typeof(string), typeof(TeachingTipControl), new PropertyMetadata(string.Empty));

    /// <summary>
    /// The default is read from Application.Current.Resources once, when the static fields
    /// initialize. The application and this resource key must therefore be available before the
    /// first control is created, and every instance shares that single default.
    /// </summary>
    public static readonly DependencyProperty IconDataProperty =
    DependencyProperty.Register(nameof(IconData), typeof(string), typeof(TeachingTipControl), new PropertyMetadata(Application.Current.Resources["Icon_Badge_Info"]));

    /// <summary>
    /// As with IconData, one brush object is looked up once and serves as the default for all
    /// instances.
    /// </summary>
    public static readonly DependencyProperty IconColorProperty =
        DependencyProperty.Register(nameof(IconColor), typeof(SolidColorBrush), typeof(TeachingTipControl),
            new PropertyMetadata((SolidColorBrush)Application.Current.Resources["InfoBadgeColor"]));
    #endregion
}

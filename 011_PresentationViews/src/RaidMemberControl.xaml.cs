/*
 * A WinUI user control that holds the display state for one drive in a RAID member list: its
 * identifier, flags for system, NVMe, selected, checkbox-available and available, its model name,
 * and its used space and total capacity. Each value lives in a registered dependency property, so
 * markup bindings and styles can set and observe it. The public CLR properties only wrap GetValue
 * and SetValue, and the class adds no logic of its own.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Text;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Presentation.Localization.Languages;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Presentation.Views;

public partial class RaidMemberControl : UserControl
{
    #region Dependency properties
    /// <summary>
    /// Each registration names the property, its value type, the owning control and a default. The
    /// 0u literal keeps the default a uint, which matches the registered type and the cast in the
    /// getter.
    /// </summary>
    public static readonly DependencyProperty DriveIdProperty =
        DependencyProperty.Register(nameof(DriveId), typeof(uint), typeof(RaidMemberControl), new PropertyMetadata(0u));
    public static readonly DependencyProperty IsSystemProperty =
        DependencyProperty.Register(nameof(IsSystem), typeof(bool), typeof(RaidMemberControl), new PropertyMetadata(false));
    public static readonly DependencyProperty IsNvmeProperty =
        DependencyProperty.Register(nameof(IsNvme), typeof(bool), typeof(RaidMemberControl), new PropertyMetadata(false));
    public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(RaidMemberControl), new PropertyMetadata(false));
    /// <summary>
    /// This is the only flag that defaults to true, so a checkbox counts as available until a
    /// binding or caller turns it off.
    /// </summary>
    public static readonly DependencyProperty IsCheckboxAvailableProperty =
        DependencyProperty.Register(nameof(IsCheckboxAvailable), typeof(bool), typeof(RaidMemberControl), new PropertyMetadata(true));
    public static readonly DependencyProperty IsAvailableProperty =
        DependencyProperty.Register(nameof(IsAvailable), typeof(bool), typeof(RaidMemberControl), new PropertyMetadata(false));
    /// <summary>
    /// The empty-string default means the getter returns a non-null string unless null is set
    /// explicitly.
    /// </summary>
    public static readonly DependencyProperty DriveModelNameProperty =
        DependencyProperty.Register(nameof(DriveModelName), typeof(string), typeof(RaidMemberControl), new PropertyMetadata(string.Empty));
    /// <summary>
    /// The 0d literal keeps the boxed default a double, which matches the registered type.
    /// </summary>
    public static readonly DependencyProperty UsedSpaceProperty =
        DependencyProperty.Register(nameof(UsedSpace), typeof(double), typeof(RaidMemberControl), new PropertyMetadata(0d));
    public static readonly DependencyProperty TotalCapacityProperty =
        DependencyProperty.Register(nameof(TotalCapacity), typeof(double), typeof(RaidMemberControl), new PropertyMetadata(0d));
    #endregion

    #region Constructor
    public RaidMemberControl()
    {
        // This loads the control's markup from the generated partial class, so named elements
        // exist only after this call returns.
        this.InitializeComponent();
    }
    #endregion
    
    #region Properties
    public uint DriveId
    {
        // The unboxing cast succeeds because the registration fixes the stored type to uint.
        get => (uint)GetValue(DriveIdProperty);
        set => SetValue(DriveIdProperty, value);
    }
    
    public bool IsSystem
    {
        get => (bool)GetValue(IsSystemProperty);
        set => SetValue(IsSystemProperty, value);
    }
    
    public bool IsNvme
    {
        get => (bool)GetValue(IsNvmeProperty);
        set => SetValue(IsNvmeProperty, value);
    }
    
    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public bool IsCheckboxAvailable
    {
        get => (bool) GetValue(IsCheckboxAvailableProperty);
        set => SetValue(IsCheckboxAvailableProperty, value);
    }

    public bool IsAvailable
    {
        get => (bool)GetValue(IsAvailableProperty);
        set => SetValue(IsAvailableProperty, value);
    }
    public string DriveModelName
    {
        get => (string)this.GetValue(DriveModelNameProperty);
        set => SetValue(DriveModelNameProperty, value);
    }
    /// <summary>
    /// UsedSpace is not checked against TotalCapacity, and both accept any double value, including
    /// negatives.
    /// </summary>
    public double UsedSpace
    {
        get => (double)this.GetValue(UsedSpaceProperty);
        set => SetValue(UsedSpaceProperty, value);
    }
    public double TotalCapacity
    {
        get => (double)this.GetValue(TotalCapacityProperty);
        set => SetValue(TotalCapacityProperty, value);
    }
    #endregion
}

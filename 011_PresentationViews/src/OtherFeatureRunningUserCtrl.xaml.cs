/*
 * Holds the name of another running feature as a nullable dependency property, defaulting to null,
 * that the control's markup can bind to.
 */
using System.CodeDom.Compiler;
using Domain.Interfaces;
using Microsoft.UI.Xaml;

namespace Presentation.Views;

public sealed partial class OtherFeatureRunningUserCtrl
{
    public OtherFeatureRunningUserCtrl()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty OtherRunningFeatureNameProperty =
        DependencyProperty.Register("OtherRunningFeatureName", typeof(FeatureName?), typeof(OtherFeatureRunningUserCtrl),
            new PropertyMetadata(default(FeatureName?)));

    public FeatureName? OtherRunningFeatureName
    {
        get => (FeatureName?)GetValue(OtherRunningFeatureNameProperty);
        set
        {
            // Skips SetValue when the name is unchanged. Bindings that write the dependency
            // property directly bypass this check.
            if(OtherRunningFeatureName != value)
                SetValue(OtherRunningFeatureNameProperty, value);
        }
    }
}

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using Presentation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Presentation.Localization.Languages;
using Presentation.Views.ViewUtils;
using Microsoft.UI.Xaml.Controls.Primitives;
using Domain.Utils;

namespace Presentation.Views;

public sealed partial class Capacity : UserControl
{
    public static readonly DependencyProperty PartitionsDataProperty = DependencyProperty.Register("PartitionsData", typeof(List<IPartitionViewModel>), typeof(Capacity), new PropertyMetadata(null));
    public static readonly DependencyProperty MinPartitionWidthProperty = DependencyProperty.Register("MinPartitionWidth", typeof(int), typeof(Capacity), new PropertyMetadata(0));
    public static readonly DependencyProperty SpaceBetweenPartitionsProperty = DependencyProperty.Register("SpaceBetweenPartitions", typeof(int), typeof(Capacity), new PropertyMetadata(0));

    private int _selectedItemIndex = 0;

    public Capacity() => InitializeComponent();

    /// <summary>
    /// The partitions data that will be viewed in the control
    /// </summary>
    public List<IPartitionViewModel> PartitionsData
    {
        get => (List<IPartitionViewModel>)GetValue(PartitionsDataProperty);
        set => SetValue(PartitionsDataProperty, value);
    }

    /// <summary>
    /// Min Width of the partition
    /// </summary>
    public int MinPartitionWidth
    {
        get => (int)GetValue(MinPartitionWidthProperty);
        set => SetValue(MinPartitionWidthProperty, value);
    }
    /// <summary>
    /// Padding between the partitions
    /// </summary>
    public int SpaceBetweenPartitions
    {
        get => (int)GetValue(SpaceBetweenPartitionsProperty);
        set => SetValue(SpaceBetweenPartitionsProperty, value);
    }
    /// <summary>
    /// Width of the partitions
    /// </summary>
    public double PartitionWidth { get; private set; }
    /// <summary>
    /// Left and right padding for the list items panel
    /// </summary>
    public Thickness ItemsPanelPadding { get; private set; }

    public Thickness ItemsContainerPadding { get; private set; }

    /// <summary>
    /// Handle left arrow click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LeftArrowClick(object sender, RoutedEventArgs e)
    {
        LockButtons();
        //decrease by one to move to the left
        this._selectedItemIndex--;
        // Decrement before computing the shift, while the right arrow computes it before
        // incrementing. Both directions therefore use the index-0 formula for the step between the
        // first and second positions, so going back undoes the first move exactly.
        double shiftDistance = CalculateShift();

        //set x start and end distances
        PartitionModuleAnimation.Children[0].SetValue(DoubleAnimation.FromProperty, PartitionTranslation.X);
        // From is set to the current X, so each step starts where the last one ended and the
        // offsets add up.
        PartitionModuleAnimation.Children[0].SetValue(DoubleAnimation.ToProperty, PartitionTranslation.X + shiftDistance);

        //start animation
        PartitionModuleAnimation.Begin();

        //hide left arrow
        if (_selectedItemIndex == 0)
        {
            // At index 0 the row is back at its starting offset, so there is nothing left to the
            // left.
            LeftArrowBtn.Visibility = Visibility.Collapsed;
        }

        RightArrowBtn.Visibility = Visibility.Visible;
    }
    /// <summary>
    /// Handle right arrow click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RightArrowClick(object sender, RoutedEventArgs e)
    {
        LockButtons();
        double shiftDistance = CalculateShift();
        //increase by one to move to the right
        this._selectedItemIndex++;

        //set x start and end distances
        PartitionModuleAnimation.Children[0].SetValue(DoubleAnimation.FromProperty, PartitionTranslation.X);
        PartitionModuleAnimation.Children[0].SetValue(DoubleAnimation.ToProperty, PartitionTranslation.X - shiftDistance);

        //start animation
        PartitionModuleAnimation.Begin();

        //hide right arrow
        if (_selectedItemIndex == PartitionsList.Items.Count - 2)
        {
            RightArrowBtn.Visibility = Visibility.Collapsed;
        }

        LeftArrowBtn.Visibility = Visibility.Visible;
    }
    /// <summary>
    /// Calculate the distance to shift the items
    /// </summary>
    /// <returns></returns>
    private double CalculateShift()
    {
        // The first step differs from the others. For example, with Width 600, PartitionWidth 200
        // and spacing 10, it is 600 - 380 = 220; each later step is 210. Width must be set
        // explicitly because ActualWidth is not used.
        if (_selectedItemIndex == 0)
        {
            return this.Width - ((PartitionWidth - SpaceBetweenPartitions) * 2);
        }
        else
        {
            return PartitionWidth + SpaceBetweenPartitions;
        }
    }

    //lock both buttons during an animation
    private void LockButtons()
    {
        // The buttons are enabled again only in the animation's Completed handler, so clicks
        // cannot stack while the row moves.
        LeftArrowBtn.IsEnabled = false;
        RightArrowBtn.IsEnabled = false;
    }
    //unlocked both buttons
    private void UnlockButtons()
    {
        LeftArrowBtn.IsEnabled = true;
        RightArrowBtn.IsEnabled = true;
    }

    //calculate and set the partition width
    private void SetPartitionWidth()
    {
        //space on the sides
        double panelPadding = SpaceBetweenPartitions;

        //space between partitions
        double partitionPadding = SpaceBetweenPartitions;

        if (PartitionsData == null)
        {
            // With no data, the arrows keep their current visibility.
            PartitionWidth = MinPartitionWidth;
            return;
        }
        switch (PartitionsData.Count)
        {
            case 1:
                //1 item takes the full control width
                RightArrowBtn.Visibility = Visibility.Collapsed;
                LeftArrowBtn.Visibility = Visibility.Collapsed;
                // For example, Width 600 and spacing 10 give 580.
                PartitionWidth = this.Width - panelPadding - partitionPadding;
                break;
            case 2:
                //2 items share the control width
                RightArrowBtn.Visibility = Visibility.Collapsed;
                LeftArrowBtn.Visibility = Visibility.Collapsed;
                // For example, Width 600 and spacing 10 give (590 / 2) - 10 = 285.
                PartitionWidth = (this.Width - panelPadding) / 2 - partitionPadding;
                break;
            default:
                //3+ items use the min width and can be scrolled
                RightArrowBtn.Visibility = Visibility.Visible;
                LeftArrowBtn.Visibility = Visibility.Collapsed;
                PartitionWidth = MinPartitionWidth;
                break;
        }
    }
    /// <summary>
    /// The width is computed only here, so later changes to PartitionsData, Width or the spacing do
    /// not resize the sections.
    /// </summary>
    private void CapacityCtrl_Loading(FrameworkElement sender, object args)
    {
        //set partition width
        SetPartitionWidth();
        //set items list padding
        this.ItemsPanelPadding = new Thickness(0, 0, SpaceBetweenPartitions, 0);
        //set items item container padding
        this.ItemsContainerPadding = new Thickness(10, 0, 0, 0);
        //subscribe to the animation completed event
        PartitionModuleAnimation.Completed += PartitionModuleAnimation_Completed;
    }

    private void PartitionModuleAnimation_Completed(object sender, object e)
    {
        UnlockButtons();
    }
}

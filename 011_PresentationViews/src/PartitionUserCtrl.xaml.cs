/*
 * Shows a partition's capacity as a row of dash controls whose count follows the control's width
 * and whose filled share follows the used-to-total size ratio. Setting the view model copies its
 * values into plain properties and rebuilds the dashes. A width change or a theme change rebuilds
 * the dashes from the values already copied. Each rebuild empties DashList and refills it with
 * used dashes first, then free ones.
 */
using CommunityToolkit.WinUI.UI.Controls;
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.ViewModels;
using System.Collections.ObjectModel;

namespace Presentation.Views;

#pragma warning disable CA1812
public sealed partial class PartitionUserCtrl : UserControl
{
    /// <summary>
    /// Width reserved per dash, so the number of dashes is the usable width divided by this.
    /// </summary>
    private const int _dashWidth = 28;

    public PartitionUserCtrl()
    {
        InitializeComponent();
        // Created here so the callbacks can clear and fill the list as soon as a property is set.
        DashList = new ();
    }

    #region DependencyProperties

    public static readonly DependencyProperty PartitionVmProperty =
     DependencyProperty.Register(
           nameof(PartitionVm),
           typeof(IPartitionViewModel),
           typeof(PartitionUserCtrl),
           new PropertyMetadata(
               null,
               new PropertyChangedCallback(ParitionVmCallBack))
           );

    public IPartitionViewModel PartitionVm
    {
        get { return (IPartitionViewModel)GetValue(PartitionVmProperty); }
        set { SetValue(PartitionVmProperty, value); }
    }


    public static readonly DependencyProperty PartitionWidthProperty =
       DependencyProperty.Register(
             nameof(PartitionWidth),
             typeof(int),
             typeof(PartitionUserCtrl),
             new PropertyMetadata(
                 0,
                 new PropertyChangedCallback(PartitionWidthCallBack)
                 ));

    public int PartitionWidth
    {
        get { return (int)GetValue(PartitionWidthProperty); }
        set { SetValue(PartitionWidthProperty, value); }
    }

    /// <summary>
    /// Has no change callback, so a new value takes effect only at the next rebuild from a view
    /// model, width or theme change.
    /// </summary>
    public static readonly DependencyProperty SpaceBetweenPartitionsProperty =
       DependencyProperty.Register(
             nameof(SpaceBetweenPartitions),
             typeof(int),
             typeof(PartitionUserCtrl),
             new PropertyMetadata(0)
             );

    public int SpaceBetweenPartitions
    {
        get { return (int)GetValue(SpaceBetweenPartitionsProperty); }
        set { SetValue(SpaceBetweenPartitionsProperty, value); }
    }
    #endregion

    #region callbacks

    /// <summary>
    /// A new view model updates the copied values and rebuilds the dashes, as width and theme
    /// changes do.
    /// </summary>
    private static void ParitionVmCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var ctrl = (PartitionUserCtrl)d;
        ctrl.SetProperties();
        ctrl.CreateCapacityDashes();
    }
    /// <summary>
    /// Rebuilds with the sizes copied from the last view model.
    /// </summary>
    private static void PartitionWidthCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((PartitionUserCtrl)d).CreateCapacityDashes();

    #endregion

    #region properties

    public string Letter { get; private set; }

    public double TotalSizeGb { get; private set; }

    public double UsedSizeGb { get; private set; }

    public double FreeSizeGb { get; private set; }

    public string Label { get; private set; }

    public PartitionType? PartitionType { get; private set; }

    public ObservableCollection<CapacityDashUserCtrl> DashList
    {
        get; private set;
    }
    #endregion

    /// <summary>
    /// Snapshot of the view model; later changes inside the same view model are not picked up until
    /// a view model is set again.
    /// </summary>
    private void SetProperties()
    {
        Letter = PartitionVm.Letter;
        TotalSizeGb = PartitionVm.TotalSizeGb;
        UsedSizeGb = PartitionVm.UsedSizeGb;
        FreeSizeGb = PartitionVm.FreeSizeGb;
        Label = PartitionVm.Label;
        PartitionType = PartitionVm.PartitionType;
    }

    private void UserControl_ActualThemeChanged(FrameworkElement sender, object args) => CreateCapacityDashes();

    private void CreateCapacityDashes()
    {
        PartitionContainer.Width = PartitionWidth;

        // Integer division drops any remainder, e.g. width 300 and spacing 20 give 280 / 28 = 10
        // dashes.
        int totalDashInPartition = (PartitionWidth - SpaceBetweenPartitions) / _dashWidth;

        double usedPercentage = UsedSizeGb / TotalSizeGb;
        // The cast truncates, e.g. 60 of 100 GB used gives 10 * 0.6 = 6 used dashes and 4 free
        // ones; a partly used dash counts as free.
        int dashesToRender = (int)(totalDashInPartition * usedPercentage);

        //Free space
        int dashesNotToRender = totalDashInPartition - dashesToRender;

        #pragma warning disable CA1309
        // Clearing first keeps a rebuild from appending to the previous dashes.
        DashList.Clear();

        // Used dashes are added before free ones, so they come first in the list.
        for (var i = 0; i < dashesToRender; i++)
        {
            DashList.Add(new CapacityDashUserCtrl(true));
        }

        for (var i = 0; i < dashesNotToRender; i++)
        {
            DashList.Add(new CapacityDashUserCtrl(false));
        }
        #pragma warning restore CA1309
    }
}

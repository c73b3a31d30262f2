#define DISABLE_XAML_GENERATED_BINDING_DEBUG_OUTPUT
namespace Presentation.Views.Presentation_Views_XamlTypeInfo
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using Microsoft.UI.Xaml.Data;
    using Microsoft.UI.Xaml.Input;
    using Microsoft.UI.Xaml.Interop;
    using Microsoft.UI.Xaml.Media;
    using Microsoft.UI.Xaml.Media.Animation;
    
    internal partial class XamlTypeInfoProvider
    {
        private List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders is null)
                {
                    List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> xamlMetadataProviders = new List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
                    Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmlp;
                    xmlp = new global::CommunityToolkit.WinUI.UI.Controls.CommunityToolkit_WinUI_UI_Controls_DataGrid_XamlTypeInfo.XamlMetaDataProvider();
                    xamlMetadataProviders.Add(xmlp);
                    xmlp = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
                    xamlMetadataProviders.Add(xmlp);
                    _otherProviders = xamlMetadataProviders;
                }
                return _otherProviders;
            }
        }

        private Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            Microsoft.UI.Xaml.Markup.IXamlType xamlType = default;
            Microsoft.UI.Xaml.Markup.IXamlType foundXamlType = default;
            foreach (Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(typeName);
                if(xamlType is not null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        foundXamlType = xamlType;
                    }
                }
            }
            return foundXamlType;
        }

        private Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(Type type)
        {
            Microsoft.UI.Xaml.Markup.IXamlType xamlType = default;
            Microsoft.UI.Xaml.Markup.IXamlType foundXamlType = default;
            foreach (Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                xamlType = xmp.GetXamlType(type);
                if(xamlType is not null)
                {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        foundXamlType = xamlType;
                    }
                }
            }
            return foundXamlType;
        }

        private object get_0_ProgressBarControl_BarWidth(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).BarWidth;
        }
        private void set_0_ProgressBarControl_BarWidth(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).BarWidth = (global::System.Int32)Value;
        }
        private object get_1_ProgressBarControl_BarHeight(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).BarHeight;
        }
        private void set_1_ProgressBarControl_BarHeight(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).BarHeight = (global::System.Int32)Value;
        }
        private object get_2_ProgressBarControl_BarIndentation(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).BarIndentation;
        }
        private void set_2_ProgressBarControl_BarIndentation(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).BarIndentation = (global::System.Int32)Value;
        }
        private object get_3_ProgressBarControl_LabelMargin(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).LabelMargin;
        }
        private void set_3_ProgressBarControl_LabelMargin(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).LabelMargin = (global::System.String)Value;
        }
        private object get_4_ProgressBarControl_Progress(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).Progress;
        }
        private void set_4_ProgressBarControl_Progress(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).Progress = (global::System.Int32)Value;
        }
        private object get_5_ProgressBarControl_StatusLabel(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).StatusLabel;
        }
        private void set_5_ProgressBarControl_StatusLabel(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).StatusLabel = (global::System.String)Value;
        }
        private object get_6_ProgressBarControl_FillColor(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).FillColor;
        }
        private void set_6_ProgressBarControl_FillColor(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).FillColor = (global::Microsoft.UI.Xaml.Media.SolidColorBrush)Value;
        }
        private object get_7_ProgressBarControl_UseStaticPercentageLabel(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).UseStaticPercentageLabel;
        }
        private void set_7_ProgressBarControl_UseStaticPercentageLabel(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).UseStaticPercentageLabel = (global::System.Boolean)Value;
        }
        private object get_8_ProgressBarControl_EmptyColor(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).EmptyColor;
        }
        private void set_8_ProgressBarControl_EmptyColor(object instance, object Value)
        {
            ((global::Presentation.Views.ProgressBarControl)instance).EmptyColor = (global::Microsoft.UI.Xaml.Media.SolidColorBrush)Value;
        }
        private object get_9_ProgressBarControl_EmptyBarPoints(object instance)
        {
            return ((global::Presentation.Views.ProgressBarControl)instance).EmptyBarPoints;
        }
        private object get_10_InfoBar_Content(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Content;
        }
        private void set_10_InfoBar_Content(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Content = (global::System.Object)Value;
        }
        private object get_11_InfoBar_CloseButtonCommand(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommand;
        }
        private void set_11_InfoBar_CloseButtonCommand(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_12_InfoBar_ActionButton(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ActionButton;
        }
        private void set_12_InfoBar_ActionButton(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ActionButton = (global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)Value;
        }
        private object get_13_InfoBar_CloseButtonCommandParameter(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommandParameter;
        }
        private void set_13_InfoBar_CloseButtonCommandParameter(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommandParameter = (global::System.Object)Value;
        }
        private object get_14_InfoBar_CloseButtonStyle(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonStyle;
        }
        private void set_14_InfoBar_CloseButtonStyle(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_15_InfoBar_ContentTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ContentTemplate;
        }
        private void set_15_InfoBar_ContentTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_16_InfoBar_IconSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IconSource;
        }
        private void set_16_InfoBar_IconSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IconSource = (global::Microsoft.UI.Xaml.Controls.IconSource)Value;
        }
        private object get_17_InfoBar_IsClosable(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsClosable;
        }
        private void set_17_InfoBar_IsClosable(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsClosable = (global::System.Boolean)Value;
        }
        private object get_18_InfoBar_IsIconVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsIconVisible;
        }
        private void set_18_InfoBar_IsIconVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsIconVisible = (global::System.Boolean)Value;
        }
        private object get_19_InfoBar_IsOpen(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsOpen;
        }
        private void set_19_InfoBar_IsOpen(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsOpen = (global::System.Boolean)Value;
        }
        private object get_20_InfoBar_Message(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Message;
        }
        private void set_20_InfoBar_Message(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Message = (global::System.String)Value;
        }
        private object get_21_InfoBar_Severity(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Severity;
        }
        private void set_21_InfoBar_Severity(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Severity = (global::Microsoft.UI.Xaml.Controls.InfoBarSeverity)Value;
        }
        private object get_22_InfoBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).TemplateSettings;
        }
        private object get_23_InfoBar_Title(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Title;
        }
        private void set_23_InfoBar_Title(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Title = (global::System.String)Value;
        }
        private object get_24_OtherFeatureRunningUserCtrl_OtherRunningFeatureName(object instance)
        {
            return ((global::Presentation.Views.OtherFeatureRunningUserCtrl)instance).OtherRunningFeatureName;
        }
        private void set_24_OtherFeatureRunningUserCtrl_OtherRunningFeatureName(object instance, object Value)
        {
            ((global::Presentation.Views.OtherFeatureRunningUserCtrl)instance).OtherRunningFeatureName = (global::System.Nullable<global::Domain.Interfaces.FeatureName>)Value;
        }
        private object get_25_DataGrid_GridLinesVisibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).GridLinesVisibility;
        }
        private void set_25_DataGrid_GridLinesVisibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).GridLinesVisibility = (global::CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility)Value;
        }
        private object get_26_DataGrid_IsReadOnly(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IsReadOnly;
        }
        private void set_26_DataGrid_IsReadOnly(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IsReadOnly = (global::System.Boolean)Value;
        }
        private object get_27_DataGrid_HorizontalGridLinesBrush(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HorizontalGridLinesBrush;
        }
        private void set_27_DataGrid_HorizontalGridLinesBrush(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HorizontalGridLinesBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_28_DataGrid_VerticalGridLinesBrush(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).VerticalGridLinesBrush;
        }
        private void set_28_DataGrid_VerticalGridLinesBrush(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).VerticalGridLinesBrush = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_29_DataGrid_CanUserResizeColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserResizeColumns;
        }
        private void set_29_DataGrid_CanUserResizeColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserResizeColumns = (global::System.Boolean)Value;
        }
        private object get_30_DataGrid_CanUserReorderColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserReorderColumns;
        }
        private void set_30_DataGrid_CanUserReorderColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserReorderColumns = (global::System.Boolean)Value;
        }
        private object get_31_DataGrid_CanUserSortColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserSortColumns;
        }
        private void set_31_DataGrid_CanUserSortColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CanUserSortColumns = (global::System.Boolean)Value;
        }
        private object get_32_DataGrid_ItemsSource(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ItemsSource;
        }
        private void set_32_DataGrid_ItemsSource(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ItemsSource = (global::System.Collections.IEnumerable)Value;
        }
        private object get_33_DataGrid_AutoGenerateColumns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AutoGenerateColumns;
        }
        private void set_33_DataGrid_AutoGenerateColumns(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AutoGenerateColumns = (global::System.Boolean)Value;
        }
        private object get_34_DataGrid_ColumnHeaderStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ColumnHeaderStyle;
        }
        private void set_34_DataGrid_ColumnHeaderStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ColumnHeaderStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_35_DataGrid_Columns(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).Columns;
        }
        private object get_36_DataGridColumn_ActualWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).ActualWidth;
        }
        private object get_37_DataGridColumn_CanUserReorder(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserReorder;
        }
        private void set_37_DataGridColumn_CanUserReorder(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserReorder = (global::System.Boolean)Value;
        }
        private object get_38_DataGridColumn_CanUserResize(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserResize;
        }
        private void set_38_DataGridColumn_CanUserResize(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserResize = (global::System.Boolean)Value;
        }
        private object get_39_DataGridColumn_CanUserSort(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserSort;
        }
        private void set_39_DataGridColumn_CanUserSort(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CanUserSort = (global::System.Boolean)Value;
        }
        private object get_40_DataGridColumn_CellStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CellStyle;
        }
        private void set_40_DataGridColumn_CellStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).CellStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_41_DataGridColumn_ClipboardContentBinding(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).ClipboardContentBinding;
        }
        private void set_41_DataGridColumn_ClipboardContentBinding(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).ClipboardContentBinding = (global::Microsoft.UI.Xaml.Data.Binding)Value;
        }
        private object get_42_DataGridColumn_DisplayIndex(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DisplayIndex;
        }
        private void set_42_DataGridColumn_DisplayIndex(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DisplayIndex = (global::System.Int32)Value;
        }
        private object get_43_DataGridColumn_DragIndicatorStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DragIndicatorStyle;
        }
        private void set_43_DataGridColumn_DragIndicatorStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).DragIndicatorStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_44_DataGridColumn_HeaderStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).HeaderStyle;
        }
        private void set_44_DataGridColumn_HeaderStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).HeaderStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_45_DataGridColumn_Header(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Header;
        }
        private void set_45_DataGridColumn_Header(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Header = (global::System.Object)Value;
        }
        private object get_46_DataGridColumn_IsAutoGenerated(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsAutoGenerated;
        }
        private object get_47_DataGridColumn_IsFrozen(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsFrozen;
        }
        private object get_48_DataGridColumn_IsReadOnly(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsReadOnly;
        }
        private void set_48_DataGridColumn_IsReadOnly(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).IsReadOnly = (global::System.Boolean)Value;
        }
        private object get_49_DataGridColumn_MaxWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MaxWidth;
        }
        private void set_49_DataGridColumn_MaxWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MaxWidth = (global::System.Double)Value;
        }
        private object get_50_DataGridColumn_MinWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MinWidth;
        }
        private void set_50_DataGridColumn_MinWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).MinWidth = (global::System.Double)Value;
        }
        private object get_51_DataGridColumn_SortDirection(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).SortDirection;
        }
        private void set_51_DataGridColumn_SortDirection(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).SortDirection = (global::System.Nullable<global::CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection>)Value;
        }
        private object get_52_DataGridColumn_Tag(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Tag;
        }
        private void set_52_DataGridColumn_Tag(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Tag = (global::System.Object)Value;
        }
        private object get_53_DataGridColumn_Visibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Visibility;
        }
        private void set_53_DataGridColumn_Visibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Visibility = (global::Microsoft.UI.Xaml.Visibility)Value;
        }
        private object get_54_DataGridColumn_Width(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Width;
        }
        private void set_54_DataGridColumn_Width(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGridColumn)instance).Width = (global::CommunityToolkit.WinUI.UI.Controls.DataGridLength)Value;
        }
        private object get_55_DataGrid_AlternatingRowBackground(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AlternatingRowBackground;
        }
        private void set_55_DataGrid_AlternatingRowBackground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AlternatingRowBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_56_DataGrid_AlternatingRowForeground(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AlternatingRowForeground;
        }
        private void set_56_DataGrid_AlternatingRowForeground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AlternatingRowForeground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_57_DataGrid_AreRowDetailsFrozen(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AreRowDetailsFrozen;
        }
        private void set_57_DataGrid_AreRowDetailsFrozen(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AreRowDetailsFrozen = (global::System.Boolean)Value;
        }
        private object get_58_DataGrid_AreRowGroupHeadersFrozen(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AreRowGroupHeadersFrozen;
        }
        private void set_58_DataGrid_AreRowGroupHeadersFrozen(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).AreRowGroupHeadersFrozen = (global::System.Boolean)Value;
        }
        private object get_59_DataGrid_CellStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CellStyle;
        }
        private void set_59_DataGrid_CellStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).CellStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_60_DataGrid_ClipboardCopyMode(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ClipboardCopyMode;
        }
        private void set_60_DataGrid_ClipboardCopyMode(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ClipboardCopyMode = (global::CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode)Value;
        }
        private object get_61_DataGrid_ColumnHeaderHeight(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ColumnHeaderHeight;
        }
        private void set_61_DataGrid_ColumnHeaderHeight(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ColumnHeaderHeight = (global::System.Double)Value;
        }
        private object get_62_DataGrid_ColumnWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ColumnWidth;
        }
        private void set_62_DataGrid_ColumnWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).ColumnWidth = (global::CommunityToolkit.WinUI.UI.Controls.DataGridLength)Value;
        }
        private object get_63_DataGrid_DataFetchSize(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).DataFetchSize;
        }
        private void set_63_DataGrid_DataFetchSize(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).DataFetchSize = (global::System.Double)Value;
        }
        private object get_64_DataGrid_DragIndicatorStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).DragIndicatorStyle;
        }
        private void set_64_DataGrid_DragIndicatorStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).DragIndicatorStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_65_DataGrid_DropLocationIndicatorStyle(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).DropLocationIndicatorStyle;
        }
        private void set_65_DataGrid_DropLocationIndicatorStyle(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).DropLocationIndicatorStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }
        private object get_66_DataGrid_FrozenColumnCount(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).FrozenColumnCount;
        }
        private void set_66_DataGrid_FrozenColumnCount(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).FrozenColumnCount = (global::System.Int32)Value;
        }
        private object get_67_DataGrid_HeadersVisibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HeadersVisibility;
        }
        private void set_67_DataGrid_HeadersVisibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HeadersVisibility = (global::CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility)Value;
        }
        private object get_68_DataGrid_HorizontalScrollBarVisibility(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HorizontalScrollBarVisibility;
        }
        private void set_68_DataGrid_HorizontalScrollBarVisibility(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).HorizontalScrollBarVisibility = (global::Microsoft.UI.Xaml.Controls.ScrollBarVisibility)Value;
        }
        private object get_69_DataGrid_IsValid(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IsValid;
        }
        private object get_70_DataGrid_IncrementalLoadingThreshold(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IncrementalLoadingThreshold;
        }
        private void set_70_DataGrid_IncrementalLoadingThreshold(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IncrementalLoadingThreshold = (global::System.Double)Value;
        }
        private object get_71_DataGrid_IncrementalLoadingTrigger(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IncrementalLoadingTrigger;
        }
        private void set_71_DataGrid_IncrementalLoadingTrigger(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).IncrementalLoadingTrigger = (global::Microsoft.UI.Xaml.Controls.IncrementalLoadingTrigger)Value;
        }
        private object get_72_DataGrid_MaxColumnWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).MaxColumnWidth;
        }
        private void set_72_DataGrid_MaxColumnWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).MaxColumnWidth = (global::System.Double)Value;
        }
        private object get_73_DataGrid_MinColumnWidth(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).MinColumnWidth;
        }
        private void set_73_DataGrid_MinColumnWidth(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).MinColumnWidth = (global::System.Double)Value;
        }
        private object get_74_DataGrid_RowBackground(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowBackground;
        }
        private void set_74_DataGrid_RowBackground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowBackground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_75_DataGrid_RowDetailsTemplate(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowDetailsTemplate;
        }
        private void set_75_DataGrid_RowDetailsTemplate(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowDetailsTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        private object get_76_DataGrid_RowDetailsVisibilityMode(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowDetailsVisibilityMode;
        }
        private void set_76_DataGrid_RowDetailsVisibilityMode(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowDetailsVisibilityMode = (global::CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode)Value;
        }
        private object get_77_DataGrid_RowForeground(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowForeground;
        }
        private void set_77_DataGrid_RowForeground(object instance, object Value)
        {
            ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowForeground = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }
        private object get_78_DataGrid_RowHeight(object instance)
        {
            return ((global::CommunityToolkit.WinUI.UI.Controls.DataGrid)instance).RowHeight;
        }
    }
}

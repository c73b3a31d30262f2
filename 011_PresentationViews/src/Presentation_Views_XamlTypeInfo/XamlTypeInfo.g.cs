using System;

namespace Presentation.Views.Presentation_Views_XamlTypeInfo
{
    partial class XamlTypeInfoProvider
    {
        private int LookupTypeIndexByName(string typeName)
        {
            if ( _typeNameTable == null)
            {
                InitTypeTables();
            }

            for (int i=0; i < _typeNameTable.Length; i++)
            {
                if( string.CompareOrdinal(_typeNameTable[i],typeName) ==0 )
                {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(System.Type type)
        {
            if ( _typeTable == null)
            {
                InitTypeTables();
            }

            for (int i=0; i < _typeTable.Length; i++)
            {
                if(type == _typeTable[i]) 
                {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_0_AboutInformationView() { return new  AboutInformationView(); }
        private object Activate_3_ProgressBarControl() { return new  ProgressBarControl(); }
        private object Activate_9_InfoBar() { return new  Microsoft.UI.Xaml.Controls.InfoBar(); }
        private object Activate_20_InfoBarTemplateSettings() { return new  Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings(); }
        private object Activate_22_OtherFeatureRunningUserCtrl() { return new  OtherFeatureRunningUserCtrl(); }
        private object Activate_25_ClearWriteCacheView() { return new  ClearWriteCacheView(); }
        private object Activate_26_DataGrid() { return new  CommunityToolkit.WinUI.UI.Controls.DataGrid(); }
        private object Activate_30_ObservableCollection() { return new  System.Collections.ObjectModel.ObservableCollection<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>(); }
        private object Activate_31_Collection() { return new  System.Collections.ObjectModel.Collection<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>(); }
        private object Activate_45_ObservableCollection() { return new  System.Collections.ObjectModel.ObservableCollection<Microsoft.UI.Xaml.Style>(); }
        private object Activate_46_Collection() { return new  System.Collections.ObjectModel.Collection<Microsoft.UI.Xaml.Style>(); }
        private object Activate_48_ProgressRing() { return new  Microsoft.UI.Xaml.Controls.ProgressRing(); }
        private object Activate_50_DataGridColumnHeader() { return new  CommunityToolkit.WinUI.UI.Controls.Primitives.DataGridColumnHeader(); }
        private object Activate_52_DataGridTemplateColumn() { return new  CommunityToolkit.WinUI.UI.Controls.DataGridTemplateColumn(); }
        private object Activate_53_CustomizeFastLaneTableView() { return new  CustomizeFastLaneTableView(); }
        private object Activate_55_DataContextType() { return new  Presentation.Views.Utils.AttachedProperties.DataContextType(); }
        private object Activate_56_Highlighter() { return new  Presentation.Views.Utils.AttachedProperties.Highlighter(); }
        private object Activate_58_StringCompareTrigger() { return new  global::Views.Utils.Triggers.StringCompareTrigger(); }
        private object Activate_60_TeachingTipControl() { return new  TeachingTipControl(); }
        private object Activate_62_RaidMigrationView() { return new  RaidMigrationView(); }
        private object Activate_64_RaidConfigurationView() { return new  RaidConfigurationView(); }
        private object Activate_65_RaidMemberSelectionView() { return new  RaidMemberSelectionView(); }
        private object Activate_66_RaidTypeSelectionView() { return new  RaidTypeSelectionView(); }
        private object Activate_68_ViewsDataTemplates() { return new  Presentation.Views.DataTemplates.ViewsDataTemplates(); }
        private object Activate_70_RadioButtons() { return new  Microsoft.UI.Xaml.Controls.RadioButtons(); }
        private object Activate_72_DiagnosticScanView() { return new  DiagnosticScanView(); }
        private object Activate_73_DriveCollapsedView() { return new  DriveCollapsedView(); }
        private object Activate_74_DriveSwitchView() { return new  DriveSwitchView(); }
        private object Activate_75_DriveContainerView() { return new  DriveContainerView(); }
        private object Activate_76_NavigationView() { return new  Microsoft.UI.Xaml.Controls.NavigationView(); }
        private object Activate_87_NavigationViewTemplateSettings() { return new  Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings(); }
        private object Activate_88_NavigationViewItem() { return new  Microsoft.UI.Xaml.Controls.NavigationViewItem(); }
        private object Activate_91_InfoBadge() { return new  Microsoft.UI.Xaml.Controls.InfoBadge(); }
        private object Activate_92_BoolProperty() { return new  Presentation.Views.Utils.AttachedProperties.BoolProperty(); }
        private object Activate_93_DriveFeaturesView() { return new  DriveFeaturesView(); }
        private object Activate_94_Capacity() { return new  Capacity(); }
        private object Activate_95_List() { return new  System.Collections.Generic.List<Presentation.Interfaces.IPartitionViewModel>(); }
        private object Activate_100_TransferSpeedChart() { return new  TransferSpeedChart(); }
        private object Activate_103_Series() { return new  Series(); }
        private object Activate_105_TemperatureControl() { return new  TemperatureControl(); }
        private object Activate_110_AncestorLookup() { return new  Presentation.Views.Utils.AttachedProperties.AncestorLookup(); }
        private object Activate_113_HealthControl() { return new  HealthControl(); }
        private object Activate_114_LifeRemainingControl() { return new  LifeRemainingControl(); }
        private object Activate_115_DriveInfoView() { return new  DriveInfoView(); }
        private object Activate_116_Expander() { return new  Microsoft.UI.Xaml.Controls.Expander(); }
        private object Activate_119_ProgressBar() { return new  Microsoft.UI.Xaml.Controls.ProgressBar(); }
        private object Activate_122_DriverUpdateView() { return new  DriverUpdateView(); }
        private object Activate_123_FastLaneContainerView() { return new  FastLaneContainerView(); }
        private object Activate_124_FirmwareView() { return new  FirmwareView(); }
        private object Activate_125_IdentifyView() { return new  IdentifyView(); }
        private object Activate_126_NavigationViewItemSeparator() { return new  Microsoft.UI.Xaml.Controls.NavigationViewItemSeparator(); }
        private object Activate_127_IconButtonControl() { return new  IconButtonControl(); }
        private object Activate_128_TeachingTip() { return new  Microsoft.UI.Xaml.Controls.TeachingTip(); }
        private object Activate_131_TeachingTipTemplateSettings() { return new  Microsoft.UI.Xaml.Controls.TeachingTipTemplateSettings(); }
        private object Activate_140_RaidMemberControl() { return new  RaidMemberControl(); }
        private object Activate_141_ContextDataTemplateSelector() { return new  Presentation.Views.Utils.Selectors.ContextDataTemplateSelector(); }
        private object Activate_142_StepIcon() { return new  StepIcon(); }
        private object Activate_143_RaidWizardContainerView() { return new  RaidWizardContainerView(); }
        private object Activate_144_RaidCollapsedView() { return new  RaidCollapsedView(); }
        private object Activate_145_RaidSwitchView() { return new  RaidSwitchView(); }
        private object Activate_146_RaidDashboardView() { return new  RaidDashboardView(); }
        private object Activate_147_RaidDeleteView() { return new  RaidDeleteView(); }
        private object Activate_148_RaidFeaturesView() { return new  RaidFeaturesView(); }
        private object Activate_149_RaidInfoView() { return new  RaidInfoView(); }
        private object Activate_150_RaidRenameView() { return new  RaidRenameView(); }
        private object Activate_151_RaidBootView() { return new  RaidBootView(); }
        private object Activate_152_RaidContainerView() { return new  RaidContainerView(); }
        private object Activate_153_RaidUnsupportedView() { return new  RaidUnsupportedView(); }
        private object Activate_154_SecureEraseView() { return new  SecureEraseView(); }
        private object Activate_155_SmartInformationView() { return new  SmartInformationView(); }
        private object Activate_156_SplashScreen() { return new  SplashScreen(); }
        private object Activate_157_RadialGradientBrush() { return new  Microsoft.UI.Xaml.Media.RadialGradientBrush(); }
        private object Activate_167_BrushesThemeDark() { return new  Presentation.Views.Styles.BrushesThemeDark(); }
        private object Activate_168_BrushesThemeHighContrast() { return new  Presentation.Views.Styles.BrushesThemeHighContrast(); }
        private object Activate_169_BrushesThemeLight() { return new  Presentation.Views.Styles.BrushesThemeLight(); }
        private object Activate_170_BrushesThemes() { return new  Presentation.Views.Styles.BrushesThemes(); }
        private object Activate_171_Icons() { return new  Presentation.Views.Styles.Icons(); }
        private object Activate_172_SubstringConverter() { return new  Presentation.Views.Utils.Converters.SubstringConverter(); }
        private object Activate_173_InvertBoolConverter() { return new  Presentation.Views.Utils.Converters.InvertBoolConverter(); }
        private object Activate_174_GetStringFromResourceDictionaryConverter() { return new  Presentation.Views.Utils.Converters.GetStringFromResourceDictionaryConverter(); }
        private object Activate_175_InfoBadgeTemplateSettings() { return new  Microsoft.UI.Xaml.Controls.InfoBadgeTemplateSettings(); }
        private object Activate_184_Styles() { return new  Presentation.Views.Styles.Styles(); }
        private object Activate_185_SystemInformationView() { return new  SystemInformationView(); }
        private object Activate_186_SystemContainerView() { return new  SystemContainerView(); }
        private object Activate_187_TrimView() { return new  TrimView(); }
        private object Activate_188_PieChartUserControl() { return new  PieChartUserControl(); }
        private object Activate_190_PieSegment() { return new  PieSegment(); }
        private object Activate_192_PieChartLegendItemUsrCtrl() { return new  PieChartLegendItemUsrCtrl(); }
        private object Activate_193_SliderControl() { return new  SliderControl(); }
        private object Activate_194_UserOverProvisioningView() { return new  UserOverProvisioningView(); }
        private object Activate_196_ArrayContainsElementConverter() { return new  Presentation.Views.Utils.Converters.ArrayContainsElementConverter(); }
        private object Activate_197_BoolToYesNoConverter() { return new  Presentation.Views.Utils.Converters.BoolToYesNoConverter(); }
        private object Activate_198_EnumToResourceConverter() { return new  Presentation.Views.Utils.Converters.EnumToResourceConverter(); }
        private object Activate_199_IsEqualConverter() { return new  Presentation.Views.Utils.Converters.IsEqualConverter(); }
        private object Activate_200_IsListEmptyConverter() { return new  Presentation.Views.Utils.Converters.IsListEmptyConverter(); }
        private object Activate_201_IsObjectNullConverter() { return new  Presentation.Views.Utils.Converters.IsObjectNullConverter(); }
        private object Activate_202_StringFormatConverter() { return new  Presentation.Views.Utils.Converters.StringFormatConverter(); }
        private object Activate_203_RegexConverter() { return new  Presentation.Views.Utils.Converters.RegexConverter(); }
        private object Activate_204_ConvertersResource() { return new  Presentation.Views.Utils.Converters.ConvertersResource(); }
        private object Activate_205_PartitionUserCtrl() { return new  PartitionUserCtrl(); }
        private object Activate_206_ObservableCollection() { return new  System.Collections.ObjectModel.ObservableCollection<CapacityDashUserCtrl>(); }
        private object Activate_207_Collection() { return new  System.Collections.ObjectModel.Collection<CapacityDashUserCtrl>(); }
        private object Activate_209_ItemsRepeater() { return new  Microsoft.UI.Xaml.Controls.ItemsRepeater(); }
        private object Activate_211_ItemCollectionTransitionProvider() { return new  Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider(); }
        private object Activate_213_StackLayout() { return new  Microsoft.UI.Xaml.Controls.StackLayout(); }
        private object Activate_214_VirtualizingLayout() { return new  Microsoft.UI.Xaml.Controls.VirtualizingLayout(); }
        private object Activate_218_PopupContentDialog() { return new  PopupContentDialog(); }
        private object Activate_219_ShadowContentDialog() { return new  ShadowContentDialog(); }
        private object Activate_220_SpinningRingContentDialog() { return new  SpinningRingContentDialog(); }
        private object Activate_221_Scale() { return new  Scale(); }
        private object Activate_222_TreeViewNode() { return new  Microsoft.UI.Xaml.Controls.TreeViewNode(); }
        private void VectorAdd_30_ObservableCollection(object instance, object item) { ((global::System.Collections.Generic.ICollection<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>)instance).Add((CommunityToolkit.WinUI.UI.Controls.DataGridColumn)item); }
        private void VectorAdd_31_Collection(object instance, object item) { ((global::System.Collections.Generic.ICollection<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>)instance).Add((CommunityToolkit.WinUI.UI.Controls.DataGridColumn)item); }
        private void VectorAdd_45_ObservableCollection(object instance, object item) { ((global::System.Collections.Generic.ICollection<Microsoft.UI.Xaml.Style>)instance).Add((Microsoft.UI.Xaml.Style)item); }
        private void VectorAdd_46_Collection(object instance, object item) { ((global::System.Collections.Generic.ICollection<Microsoft.UI.Xaml.Style>)instance).Add((Microsoft.UI.Xaml.Style)item); }
        private void MapAdd_68_ViewsDataTemplates(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void VectorAdd_71_IList(object instance, object item) { ((global::System.Collections.Generic.ICollection<object>)instance).Add(item); }
        private void VectorAdd_95_List(object instance, object item) { ((global::System.Collections.Generic.ICollection<Presentation.Interfaces.IPartitionViewModel>)instance).Add((Presentation.Interfaces.IPartitionViewModel)item); }
        private void VectorAdd_102_IList(object instance, object item) { ((global::System.Collections.Generic.ICollection<Series>)instance).Add((Series)item); }
        private void VectorAdd_159_IObservableVector(object instance, object item) { ((global::System.Collections.Generic.ICollection<Microsoft.UI.Xaml.Media.GradientStop>)instance).Add((Microsoft.UI.Xaml.Media.GradientStop)item); }
        private void MapAdd_167_BrushesThemeDark(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void MapAdd_168_BrushesThemeHighContrast(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void MapAdd_169_BrushesThemeLight(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void MapAdd_170_BrushesThemes(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void MapAdd_171_Icons(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void MapAdd_184_Styles(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void VectorAdd_189_IList(object instance, object item) { ((global::System.Collections.Generic.ICollection<PieSegment>)instance).Add((PieSegment)item); }
        private void MapAdd_204_ConvertersResource(object instance, object key, object item) { ((global::System.Collections.Generic.IDictionary<object, object>)instance).Add( key, item); }
        private void VectorAdd_206_ObservableCollection(object instance, object item) { ((global::System.Collections.Generic.ICollection<CapacityDashUserCtrl>)instance).Add((CapacityDashUserCtrl)item); }
        private void VectorAdd_207_Collection(object instance, object item) { ((global::System.Collections.Generic.ICollection<CapacityDashUserCtrl>)instance).Add((CapacityDashUserCtrl)item); }
        private void VectorAdd_223_IList(object instance, object item) { ((global::System.Collections.Generic.ICollection<Microsoft.UI.Xaml.Controls.TreeViewNode>)instance).Add((Microsoft.UI.Xaml.Controls.TreeViewNode)item); }
    }
}

/*
 * Builds the XAML type-system description of one type, picked by its index into two parallel
 * tables that hold the type's name and its runtime Type. A single switch over that index decides
 * how the entry is built. Some entries are plain system-base wrappers. The rest are user types
 * configured with a base type looked up by name, and, case by case, a factory delegate, member
 * names, enum values, a content property, collection or dictionary adders, boxing, string
 * conversion or marker flags. The finished entry is returned, and an index with no case returns
 * null.
 */
namespace Presentation.Views.Presentation_Views_XamlTypeInfo
{
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.Diagnostics;
    using global::Microsoft.UI.Xaml.Data;
    using global::Microsoft.UI.Xaml.Controls;
    using global::Microsoft.UI.Xaml.Controls.Primitives;
    using global::Microsoft.UI.Xaml.Input;
    using global::Microsoft.UI.Xaml.Interop;
    using global::Microsoft.UI.Xaml.Documents;
    using global::Microsoft.UI.Xaml.Media;
    using global::Microsoft.UI.Xaml;
    using global::Microsoft.UI.Xaml.Markup;
    using global::Microsoft.UI.Xaml.Navigation;
    using global::Presentation.Views;
    using global::CommunityToolkit.WinUI.UI.Controls;
    using global::CommunityToolkit.WinUI.UI.Controls.Primitives;
    using global::Domain.Interfaces;
    using global::Microsoft.UI.Xaml.Media.Animation;
    using global::System.Reflection;

    internal partial class XamlTypeInfoProvider
    {
        /// <summary>
        /// The typeIndex must be a valid position in both _typeNameTable and _typeTable. Both are
        /// read before the switch, so an out-of-range index fails at those reads and never reaches
        /// a case. An index that is in range but has no case falls through the switch and returns
        /// null. Each call builds a new entry object, because nothing in this method checks for an
        /// entry made on an earlier call.
        /// </summary>
        private Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            // The variable starts as null so that it is definitely assigned on every path. An
            // index that matches no case then reaches the return with null instead of failing to
            // compile.
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            // The name and the Type are read at the same index. Entry i of the name table must
            // therefore describe entry i of the type table. If one table is reordered without the
            // other, every case below pairs a name with the wrong Type.
            string typeName = _typeNameTable[typeIndex];
            global::System.Type userType = _typeTable[typeIndex];

            // Each case number is a table index, and many helper delegates carry that same number
            // in their names, for example Activate_25_ClearWriteCacheView at case 25 or
            // VectorAdd_30_ObservableCollection at case 30. Inserting a row in the middle of the
            // tables shifts every later index, so the later cases and their helper names must move
            // with it.
            switch (typeIndex)
            {

				// Index 0 follows the common page pattern: a Page base, a factory delegate and the
				// local flag, with no members listed. The same shape repeats for most Page-derived
				// entries in this switch.
				case 0:
					// The base type is passed as a XAML type fetched by its full name string, and
					// that lookup runs before this constructor. The compiler does not check the
					// string, so a misspelled base name is only caught at run time.
					XamlUserType userType0 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// Assigning the method group stores a delegate and does not call it. No
					// instance of the view is created while this metadata is built; the activator
					// runs only when something later invokes it.
					userType0.Activator = Activate_0_AboutInformationView;
					// SetIsLocalType is called on the app's own views, controls, converters and
					// dictionaries. It is not called on library types built in this switch, such
					// as InfoBar at case 9, DataGrid at case 26 or NavigationView at case 76.
					userType0.SetIsLocalType();
					xamlType = userType0;
				break;

				case 1:
					// A system-base entry gets only the name and the Type: no provider reference,
					// no base type, no activator and no members. Every index that maps to a
					// platform primitive or framework type with nothing extra to configure uses
					// this one-line form.
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 2:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 3:
					// This UserControl-based entry lists ten member names. Each string must match
					// a property name on the control's CLR type. The compiler does not connect the
					// string to the property, so a renamed property needs its string renamed here
					// as well.
					XamlUserType userType3 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					userType3.Activator = Activate_3_ProgressBarControl;
					userType3.AddMemberName("BarWidth");
					userType3.AddMemberName("BarHeight");
					userType3.AddMemberName("BarIndentation");
					userType3.AddMemberName("LabelMargin");
					userType3.AddMemberName("Progress");
					userType3.AddMemberName("StatusLabel");
					userType3.AddMemberName("FillColor");
					userType3.AddMemberName("UseStaticPercentageLabel");
					userType3.AddMemberName("EmptyColor");
					// EmptyBarPoints is the last of the ten member names added for case 3. The
					// member strings are added in the order shown.
					userType3.AddMemberName("EmptyBarPoints");
					userType3.SetIsLocalType();
					xamlType = userType3;
				break;

				case 4:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 5:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 6:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 7:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 8:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 9: //  Microsoft.UI.Xaml.Controls.InfoBar
					// This is a library control with Control as its base. It gets an activator and
					// member names but no local flag, unlike the app's own controls.
					XamlUserType userType9 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					userType9.Activator = Activate_9_InfoBar;
					// The content property is given in full as type name plus member, while
					// AddMemberName takes bare names. Content therefore appears twice: once fully
					// qualified as the content property, and once short in the member list on the
					// next line.
					userType9.SetContentPropertyName("Microsoft.UI.Xaml.Controls.InfoBar.Content");
					userType9.AddMemberName("Content");
					userType9.AddMemberName("CloseButtonCommand");
					userType9.AddMemberName("ActionButton");
					userType9.AddMemberName("CloseButtonCommandParameter");
					userType9.AddMemberName("CloseButtonStyle");
					userType9.AddMemberName("ContentTemplate");
					userType9.AddMemberName("IconSource");
					userType9.AddMemberName("IsClosable");
					userType9.AddMemberName("IsIconVisible");
					userType9.AddMemberName("IsOpen");
					userType9.AddMemberName("Message");
					userType9.AddMemberName("Severity");
					userType9.AddMemberName("TemplateSettings");
					userType9.AddMemberName("Title");
					xamlType = userType9;
				break;

				case 10:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 11:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 12:
					// With a null base and SetIsReturnTypeStub, this entry has no activator and no
					// members. It carries only its name, its Type and the stub flag. The same
					// minimal shape recurs at indexes 29, 47, 54, 63, 67, 104, 107, 133, 134 and
					// 195.
					XamlUserType userType12 = new XamlUserType(this, typeName, userType, null);
					userType12.SetIsReturnTypeStub();
					xamlType = userType12;
				break;

				case 13:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 14:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 15:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 16:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 17: //  Microsoft.UI.Xaml.Controls.InfoBarSeverity
					// Enum entries use System.Enum as their base and register each value with
					// AddEnumValue. The string on the left is a separate copy of the member name.
					// The compiler checks the enum member on the right but not the string, so
					// renaming an enum member means updating both.
					XamlUserType userType17 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					userType17.AddEnumValue("Informational", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Informational);
					userType17.AddEnumValue("Success", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
					userType17.AddEnumValue("Warning", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Warning);
					userType17.AddEnumValue("Error", Microsoft.UI.Xaml.Controls.InfoBarSeverity.Error);
					xamlType = userType17;
				break;

				case 18:
					// Index 18 is a bare user type with ValueType as its base and nothing else
					// configured. Index 19 is the same with Object as its base. Neither gets an
					// activator, members or flags.
					xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
				break;

				case 19:
					xamlType = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
				break;

				case 20:
					// Unlike the null-base stubs, this stub keeps DependencyObject as its base.
					// The same DependencyObject-plus-stub form appears again at 49, 87, 118, 121,
					// 131 and 175.
					XamlUserType userType20 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType20.SetIsReturnTypeStub();
					xamlType = userType20;
				break;

				case 21:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 22:
					// This control exposes a single member, OtherRunningFeatureName, on a
					// UserControl base.
					XamlUserType userType22 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					userType22.Activator = Activate_22_OtherFeatureRunningUserCtrl;
					userType22.AddMemberName("OtherRunningFeatureName");
					userType22.SetIsLocalType();
					xamlType = userType22;
				break;

				case 23:
					// Index 23 wraps a value type around the FeatureName enum. SetBoxedType points
					// it at the XAML type named "Domain.Interfaces.FeatureName", and case 24
					// registers those FeatureName values. The same boxing trio appears for
					// DataGridSortDirection at 35/36 and PartitionType at 97/98.
					XamlUserType userType23 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					userType23.SetBoxedType(GetXamlTypeByName("Domain.Interfaces.FeatureName"));
					// BoxType<Domain.Interfaces.FeatureName> is a method group with an explicit
					// type argument. It becomes a delegate to the closed generic method and is not
					// invoked here. The type argument must match the enum named in SetBoxedType on
					// the line above, or boxing and the boxed type description disagree.
					userType23.BoxInstance = userType23.BoxType<Domain.Interfaces.FeatureName>;
					userType23.SetIsReturnTypeStub();
					xamlType = userType23;
				break;

				case 24: //  Domain.Interfaces.FeatureName
					XamlUserType userType24 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// Eleven FeatureName values are listed. A value later added to the enum is not
					// known to this description until a matching AddEnumValue line is added.
					userType24.AddEnumValue("DiagnosticScan", Domain.Interfaces.FeatureName.DiagnosticScan);
					userType24.AddEnumValue("FirmwareUpdate", Domain.Interfaces.FeatureName.FirmwareUpdate);
					userType24.AddEnumValue("FastLane", Domain.Interfaces.FeatureName.FastLane);
					userType24.AddEnumValue("CustomizeFastLane", Domain.Interfaces.FeatureName.CustomizeFastLane);
					userType24.AddEnumValue("ClearWriteCache", Domain.Interfaces.FeatureName.ClearWriteCache);
					userType24.AddEnumValue("Trim", Domain.Interfaces.FeatureName.Trim);
					userType24.AddEnumValue("SecureErase", Domain.Interfaces.FeatureName.SecureErase);
					userType24.AddEnumValue("SMART", Domain.Interfaces.FeatureName.SMART);
					userType24.AddEnumValue("DriverUpdate", Domain.Interfaces.FeatureName.DriverUpdate);
					userType24.AddEnumValue("UserOverProvisioning", Domain.Interfaces.FeatureName.UserOverProvisioning);
					userType24.AddEnumValue("RAID", Domain.Interfaces.FeatureName.RAID);
					xamlType = userType24;
				break;

				case 25:
					// ClearWriteCacheView follows the plain page pattern, with no member names.
					XamlUserType userType25 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType25.Activator = Activate_25_ClearWriteCacheView;
					userType25.SetIsLocalType();
					xamlType = userType25;
				break;

				case 26: //  CommunityToolkit.WinUI.UI.Controls.DataGrid
					// DataGrid is a library control on a Control base. It lists 46 member names
					// covering grid lines, sizing, styles, selection, scrolling and incremental
					// loading. None of them is marked as a content property.
					XamlUserType userType26 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					userType26.Activator = Activate_26_DataGrid;
					userType26.AddMemberName("GridLinesVisibility");
					userType26.AddMemberName("IsReadOnly");
					userType26.AddMemberName("HorizontalGridLinesBrush");
					userType26.AddMemberName("VerticalGridLinesBrush");
					userType26.AddMemberName("CanUserResizeColumns");
					userType26.AddMemberName("CanUserReorderColumns");
					userType26.AddMemberName("CanUserSortColumns");
					userType26.AddMemberName("ItemsSource");
					userType26.AddMemberName("AutoGenerateColumns");
					userType26.AddMemberName("ColumnHeaderStyle");
					// Columns is among the registered members. The collection type behind it is
					// described by the collection entries at 30 and 31.
					userType26.AddMemberName("Columns");
					userType26.AddMemberName("AlternatingRowBackground");
					userType26.AddMemberName("AlternatingRowForeground");
					userType26.AddMemberName("AreRowDetailsFrozen");
					userType26.AddMemberName("AreRowGroupHeadersFrozen");
					userType26.AddMemberName("CellStyle");
					userType26.AddMemberName("ClipboardCopyMode");
					userType26.AddMemberName("ColumnHeaderHeight");
					userType26.AddMemberName("ColumnWidth");
					userType26.AddMemberName("DataFetchSize");
					userType26.AddMemberName("DragIndicatorStyle");
					userType26.AddMemberName("DropLocationIndicatorStyle");
					userType26.AddMemberName("FrozenColumnCount");
					userType26.AddMemberName("HeadersVisibility");
					userType26.AddMemberName("HorizontalScrollBarVisibility");
					userType26.AddMemberName("IsValid");
					userType26.AddMemberName("IncrementalLoadingThreshold");
					userType26.AddMemberName("IncrementalLoadingTrigger");
					userType26.AddMemberName("MaxColumnWidth");
					userType26.AddMemberName("MinColumnWidth");
					userType26.AddMemberName("RowBackground");
					userType26.AddMemberName("RowDetailsTemplate");
					userType26.AddMemberName("RowDetailsVisibilityMode");
					userType26.AddMemberName("RowForeground");
					userType26.AddMemberName("RowHeight");
					userType26.AddMemberName("RowHeaderWidth");
					userType26.AddMemberName("RowHeaderStyle");
					userType26.AddMemberName("RowStyle");
					userType26.AddMemberName("SelectionMode");
					userType26.AddMemberName("SelectedIndex");
					userType26.AddMemberName("SelectedItem");
					userType26.AddMemberName("VerticalScrollBarVisibility");
					userType26.AddMemberName("CurrentColumn");
					userType26.AddMemberName("RowGroupHeaderPropertyNameAlternative");
					userType26.AddMemberName("RowGroupHeaderStyles");
					// SelectedItems closes the DataGrid member list.
					userType26.AddMemberName("SelectedItems");
					xamlType = userType26;
				break;

				case 27: //  CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility
					XamlUserType userType27 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The four grid-line values are None, Horizontal, Vertical and All.
					userType27.AddEnumValue("None", CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.None);
					userType27.AddEnumValue("Horizontal", CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.Horizontal);
					userType27.AddEnumValue("Vertical", CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.Vertical);
					userType27.AddEnumValue("All", CommunityToolkit.WinUI.UI.Controls.DataGridGridLinesVisibility.All);
					xamlType = userType27;
				break;

				case 28:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 29:
					// Index 29 is another null-base stub with no other configuration.
					XamlUserType userType29 = new XamlUserType(this, typeName, userType, null);
					userType29.SetIsReturnTypeStub();
					xamlType = userType29;
				break;

				case 30:
					// The base name uses the backtick arity form Collection`1 followed by the type
					// argument in angle brackets. It is spelled differently from the
					// human-readable form in the comment on case 31, and the lookup is by this
					// exact string. This entry gets a collection adder and the stub flag but no
					// activator.
					XamlUserType userType30 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>"));
					// CollectionAdd stores a delegate for appending items. The helper's name
					// carries index 30, matching this case, and the same pairing of derived and
					// base collection appears for Style at 45/46 and CapacityDashUserCtrl at
					// 206/207.
					userType30.CollectionAdd = VectorAdd_30_ObservableCollection;
					userType30.SetIsReturnTypeStub();
					xamlType = userType30;
				break;

				case 31: //  System.Collections.ObjectModel.Collection<CommunityToolkit.WinUI.UI.Controls.DataGridColumn>
					XamlUserType userType31 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					// The base collection at 31 has an activator, unlike the derived collection at
					// 30. Of this pair, only the base can be created from this metadata. Both
					// entries register their own adder.
					userType31.Activator = Activate_31_Collection;
					userType31.CollectionAdd = VectorAdd_31_Collection;
					xamlType = userType31;
				break;

				case 32: //  CommunityToolkit.WinUI.UI.Controls.DataGridColumn
					// DataGridColumn has DependencyObject as its base and 19 member names but no
					// activator. Case 52 uses it as a base by name, so template columns inherit
					// this description while supplying their own activator.
					XamlUserType userType32 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType32.AddMemberName("ActualWidth");
					userType32.AddMemberName("CanUserReorder");
					userType32.AddMemberName("CanUserResize");
					userType32.AddMemberName("CanUserSort");
					userType32.AddMemberName("CellStyle");
					userType32.AddMemberName("ClipboardContentBinding");
					userType32.AddMemberName("DisplayIndex");
					userType32.AddMemberName("DragIndicatorStyle");
					userType32.AddMemberName("HeaderStyle");
					userType32.AddMemberName("Header");
					userType32.AddMemberName("IsAutoGenerated");
					userType32.AddMemberName("IsFrozen");
					userType32.AddMemberName("IsReadOnly");
					userType32.AddMemberName("MaxWidth");
					userType32.AddMemberName("MinWidth");
					userType32.AddMemberName("SortDirection");
					userType32.AddMemberName("Tag");
					userType32.AddMemberName("Visibility");
					userType32.AddMemberName("Width");
					xamlType = userType32;
				break;

				case 33:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 34:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 35:
					XamlUserType userType35 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					// As at case 23, SetBoxedType and BoxType must name the same enum, here
					// DataGridSortDirection. Case 36 holds its values.
					userType35.SetBoxedType(GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection"));
					userType35.BoxInstance = userType35.BoxType<CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection>;
					userType35.SetIsReturnTypeStub();
					xamlType = userType35;
				break;

				case 36: //  CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection
					XamlUserType userType36 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The sort direction has only two registered values, Ascending and Descending.
					userType36.AddEnumValue("Ascending", CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection.Ascending);
					userType36.AddEnumValue("Descending", CommunityToolkit.WinUI.UI.Controls.DataGridSortDirection.Descending);
					xamlType = userType36;
				break;

				case 37:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 38:
					XamlUserType userType38 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					// For this value type, string values go through the library's
					// DataGridLength.ConvertFromString. The lambda captures nothing; it only
					// forwards its argument, so parsing rules and failures on bad input come from
					// that library method. This is the only entry in this switch that sets
					// CreateFromStringMethod.
					userType38.CreateFromStringMethod = (x)=>CommunityToolkit.WinUI.UI.Controls.DataGridLength.ConvertFromString(x);
					userType38.SetIsReturnTypeStub();
					xamlType = userType38;
				break;

				case 39: //  CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode
					XamlUserType userType39 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The clipboard copy modes are None, ExcludeHeader and IncludeHeader.
					userType39.AddEnumValue("None", CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode.None);
					userType39.AddEnumValue("ExcludeHeader", CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode.ExcludeHeader);
					userType39.AddEnumValue("IncludeHeader", CommunityToolkit.WinUI.UI.Controls.DataGridClipboardCopyMode.IncludeHeader);
					xamlType = userType39;
				break;

				case 40: //  CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility
					XamlUserType userType40 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The header visibility values are None, Column, Row and All.
					userType40.AddEnumValue("None", CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.None);
					userType40.AddEnumValue("Column", CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.Column);
					userType40.AddEnumValue("Row", CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.Row);
					userType40.AddEnumValue("All", CommunityToolkit.WinUI.UI.Controls.DataGridHeadersVisibility.All);
					xamlType = userType40;
				break;

				case 41:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 42:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 43: //  CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode
					XamlUserType userType43 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The row-details visibility values are VisibleWhenSelected, Visible and
					// Collapsed.
					userType43.AddEnumValue("VisibleWhenSelected", CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode.VisibleWhenSelected);
					userType43.AddEnumValue("Visible", CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode.Visible);
					userType43.AddEnumValue("Collapsed", CommunityToolkit.WinUI.UI.Controls.DataGridRowDetailsVisibilityMode.Collapsed);
					xamlType = userType43;
				break;

				case 44: //  CommunityToolkit.WinUI.UI.Controls.DataGridSelectionMode
					XamlUserType userType44 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// Selection mode registers two values, Extended and Single.
					userType44.AddEnumValue("Extended", CommunityToolkit.WinUI.UI.Controls.DataGridSelectionMode.Extended);
					userType44.AddEnumValue("Single", CommunityToolkit.WinUI.UI.Controls.DataGridSelectionMode.Single);
					xamlType = userType44;
				break;

				case 45:
					// This entry has the same shape as case 30, with Style as the element type.
					// Its base, Collection`1<Microsoft.UI.Xaml.Style>, is built at 46 with an
					// activator and adder of its own.
					XamlUserType userType45 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Microsoft.UI.Xaml.Style>"));
					userType45.CollectionAdd = VectorAdd_45_ObservableCollection;
					userType45.SetIsReturnTypeStub();
					xamlType = userType45;
				break;

				case 46: //  System.Collections.ObjectModel.Collection<Microsoft.UI.Xaml.Style>
					XamlUserType userType46 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType46.Activator = Activate_46_Collection;
					userType46.CollectionAdd = VectorAdd_46_Collection;
					xamlType = userType46;
				break;

				case 47:
					XamlUserType userType47 = new XamlUserType(this, typeName, userType, null);
					userType47.SetIsReturnTypeStub();
					xamlType = userType47;
				break;

				case 48:
					// ProgressRing is a library control with six member names, including IsActive,
					// IsIndeterminate and the Minimum, Maximum and Value range.
					XamlUserType userType48 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					userType48.Activator = Activate_48_ProgressRing;
					userType48.AddMemberName("IsActive");
					userType48.AddMemberName("IsIndeterminate");
					userType48.AddMemberName("Maximum");
					userType48.AddMemberName("Minimum");
					userType48.AddMemberName("TemplateSettings");
					userType48.AddMemberName("Value");
					xamlType = userType48;
				break;

				case 49:
					XamlUserType userType49 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType49.SetIsReturnTypeStub();
					xamlType = userType49;
				break;

				case 50:
					XamlUserType userType50 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
					// The column header has ContentControl as its base and adds only two separator
					// members on top of that base.
					userType50.Activator = Activate_50_DataGridColumnHeader;
					userType50.AddMemberName("SeparatorBrush");
					userType50.AddMemberName("SeparatorVisibility");
					xamlType = userType50;
				break;

				case 51:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 52:
					// The base is resolved through the DataGridColumn entry built at case 32, so
					// this template column's base description comes from that case. CellTemplate
					// and CellEditingTemplate are the only members it adds.
					XamlUserType userType52 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("CommunityToolkit.WinUI.UI.Controls.DataGridColumn"));
					userType52.Activator = Activate_52_DataGridTemplateColumn;
					userType52.AddMemberName("CellTemplate");
					userType52.AddMemberName("CellEditingTemplate");
					xamlType = userType52;
				break;

				case 53:
					XamlUserType userType53 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// This page, unlike most pages here, lists a member, CustomizeFastLaneVm,
					// besides its activator and local flag.
					userType53.Activator = Activate_53_CustomizeFastLaneTableView;
					userType53.AddMemberName("CustomizeFastLaneVm");
					userType53.SetIsLocalType();
					xamlType = userType53;
				break;

				case 54:
					XamlUserType userType54 = new XamlUserType(this, typeName, userType, null);
					userType54.SetIsReturnTypeStub();
					xamlType = userType54;
				break;

				case 55:
					XamlUserType userType55 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					// DataContextType has DependencyObject as its base and registers a single
					// member whose name is "Is", used as it stands.
					userType55.Activator = Activate_55_DataContextType;
					userType55.AddMemberName("Is");
					userType55.SetIsLocalType();
					xamlType = userType55;
				break;

				case 56:
					XamlUserType userType56 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					// Highlighter has Object as its base, not a UI element, yet it gets an
					// activator and the HighlightText member.
					userType56.Activator = Activate_56_Highlighter;
					userType56.AddMemberName("HighlightText");
					userType56.SetIsLocalType();
					xamlType = userType56;
				break;

				case 57:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 58:
					XamlUserType userType58 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.StateTriggerBase"));
					// StringCompareTrigger has StateTriggerBase as its base. Its two members,
					// Target and Value, are the only configuration besides the activator and local
					// flag.
					userType58.Activator = Activate_58_StringCompareTrigger;
					userType58.AddMemberName("Target");
					userType58.AddMemberName("Value");
					userType58.SetIsLocalType();
					xamlType = userType58;
				break;

				case 59:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 60:
					XamlUserType userType60 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// TeachingTipControl lists seven members. PlacementMode among them takes
					// values from the enum described at case 61.
					userType60.Activator = Activate_60_TeachingTipControl;
					userType60.AddMemberName("TipText");
					userType60.AddMemberName("OpenTeachingTipCommand");
					userType60.AddMemberName("IsButtonAvailable");
					userType60.AddMemberName("PlacementMode");
					userType60.AddMemberName("AutomationId");
					userType60.AddMemberName("IconData");
					userType60.AddMemberName("IconColor");
					userType60.SetIsLocalType();
					xamlType = userType60;
				break;

				case 61: //  Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode
					XamlUserType userType61 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// TeachingTipPlacementMode registers 14 values, from Auto through the side and
					// corner combinations to Center.
					userType61.AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.Auto);
					userType61.AddEnumValue("Top", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.Top);
					userType61.AddEnumValue("Bottom", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.Bottom);
					userType61.AddEnumValue("Left", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.Left);
					userType61.AddEnumValue("Right", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.Right);
					userType61.AddEnumValue("TopRight", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.TopRight);
					userType61.AddEnumValue("TopLeft", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.TopLeft);
					userType61.AddEnumValue("BottomRight", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.BottomRight);
					userType61.AddEnumValue("BottomLeft", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.BottomLeft);
					userType61.AddEnumValue("LeftTop", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.LeftTop);
					userType61.AddEnumValue("LeftBottom", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.LeftBottom);
					userType61.AddEnumValue("RightTop", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.RightTop);
					userType61.AddEnumValue("RightBottom", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.RightBottom);
					userType61.AddEnumValue("Center", Microsoft.UI.Xaml.Controls.TeachingTipPlacementMode.Center);
					xamlType = userType61;
				break;

				case 62:
					XamlUserType userType62 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// Like case 53, this page registers a view-model member,
					// RaidMigrationViewModel.
					userType62.Activator = Activate_62_RaidMigrationView;
					userType62.AddMemberName("RaidMigrationViewModel");
					userType62.SetIsLocalType();
					xamlType = userType62;
				break;

				case 63:
					XamlUserType userType63 = new XamlUserType(this, typeName, userType, null);
					userType63.SetIsReturnTypeStub();
					xamlType = userType63;
				break;

				case 64:
					XamlUserType userType64 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// RaidConfigurationView and RaidMemberSelectionView at 65 are plain pages with
					// no members.
					userType64.Activator = Activate_64_RaidConfigurationView;
					userType64.SetIsLocalType();
					xamlType = userType64;
				break;

				case 65:
					XamlUserType userType65 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType65.Activator = Activate_65_RaidMemberSelectionView;
					userType65.SetIsLocalType();
					xamlType = userType65;
				break;

				case 66:
					XamlUserType userType66 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// RaidTypeSelectionView registers its view model as a member; index 67 after
					// it is a null-base stub.
					userType66.Activator = Activate_66_RaidTypeSelectionView;
					userType66.AddMemberName("RaidTypeSelectionViewModel");
					userType66.SetIsLocalType();
					xamlType = userType66;
				break;

				case 67:
					XamlUserType userType67 = new XamlUserType(this, typeName, userType, null);
					userType67.SetIsReturnTypeStub();
					xamlType = userType67;
				break;

				case 68:
					XamlUserType userType68 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					// Resource dictionaries use DictionaryAdd instead of CollectionAdd, because
					// they take keyed entries and not a list of items. The same
					// activator-plus-MapAdd form is used at 167 to 171, 184 and 204.
					userType68.Activator = Activate_68_ViewsDataTemplates;
					userType68.DictionaryAdd = MapAdd_68_ViewsDataTemplates;
					userType68.SetIsLocalType();
					xamlType = userType68;
				break;

				case 69:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 70: //  Microsoft.UI.Xaml.Controls.RadioButtons
					XamlUserType userType70 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					// RadioButtons names Items as its content property. Case 71 right after it is
					// a null-base stub whose only configuration is an IList adder.
					userType70.Activator = Activate_70_RadioButtons;
					userType70.SetContentPropertyName("Microsoft.UI.Xaml.Controls.RadioButtons.Items");
					userType70.AddMemberName("Items");
					userType70.AddMemberName("SelectedItem");
					userType70.AddMemberName("ItemsSource");
					userType70.AddMemberName("MaxColumns");
					userType70.AddMemberName("ItemTemplate");
					userType70.AddMemberName("Header");
					userType70.AddMemberName("HeaderTemplate");
					userType70.AddMemberName("SelectedIndex");
					xamlType = userType70;
				break;

				case 71:
					XamlUserType userType71 = new XamlUserType(this, typeName, userType, null);
					// The adder delegate is the only thing set on this stub besides the flag;
					// there is no activator and no base type.
					userType71.CollectionAdd = VectorAdd_71_IList;
					userType71.SetIsReturnTypeStub();
					xamlType = userType71;
				break;

				case 72:
					XamlUserType userType72 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// Indexes 72 to 75 are four consecutive plain pages with activator and local
					// flag only.
					userType72.Activator = Activate_72_DiagnosticScanView;
					userType72.SetIsLocalType();
					xamlType = userType72;
				break;

				case 73:
					XamlUserType userType73 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType73.Activator = Activate_73_DriveCollapsedView;
					userType73.SetIsLocalType();
					xamlType = userType73;
				break;

				case 74:
					XamlUserType userType74 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType74.Activator = Activate_74_DriveSwitchView;
					userType74.SetIsLocalType();
					xamlType = userType74;
				break;

				case 75:
					XamlUserType userType75 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType75.Activator = Activate_75_DriveContainerView;
					userType75.SetIsLocalType();
					xamlType = userType75;
				break;

				case 76:
					XamlUserType userType76 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
					// NavigationView has ContentControl as its base and lists 37 member names.
					// Several of their value types are the enums registered just below at 77, 78,
					// 81, 84, 85 and 86.
					userType76.Activator = Activate_76_NavigationView;
					userType76.AddMemberName("IsBackButtonVisible");
					userType76.AddMemberName("IsSettingsVisible");
					userType76.AddMemberName("PaneDisplayMode");
					userType76.AddMemberName("SelectedItem");
					userType76.AddMemberName("MenuItems");
					userType76.AddMemberName("AlwaysShowHeader");
					userType76.AddMemberName("AutoSuggestBox");
					userType76.AddMemberName("CompactModeThresholdWidth");
					userType76.AddMemberName("CompactPaneLength");
					userType76.AddMemberName("ContentOverlay");
					userType76.AddMemberName("DisplayMode");
					userType76.AddMemberName("ExpandedModeThresholdWidth");
					userType76.AddMemberName("FooterMenuItems");
					userType76.AddMemberName("FooterMenuItemsSource");
					userType76.AddMemberName("Header");
					userType76.AddMemberName("HeaderTemplate");
					userType76.AddMemberName("IsBackEnabled");
					userType76.AddMemberName("IsPaneOpen");
					userType76.AddMemberName("IsPaneToggleButtonVisible");
					userType76.AddMemberName("IsPaneVisible");
					userType76.AddMemberName("IsTitleBarAutoPaddingEnabled");
					userType76.AddMemberName("MenuItemContainerStyle");
					userType76.AddMemberName("MenuItemContainerStyleSelector");
					userType76.AddMemberName("MenuItemTemplate");
					userType76.AddMemberName("MenuItemTemplateSelector");
					userType76.AddMemberName("MenuItemsSource");
					userType76.AddMemberName("OpenPaneLength");
					userType76.AddMemberName("OverflowLabelMode");
					userType76.AddMemberName("PaneCustomContent");
					userType76.AddMemberName("PaneFooter");
					userType76.AddMemberName("PaneHeader");
					userType76.AddMemberName("PaneTitle");
					userType76.AddMemberName("PaneToggleButtonStyle");
					userType76.AddMemberName("SelectionFollowsFocus");
					userType76.AddMemberName("SettingsItem");
					userType76.AddMemberName("ShoulderNavigationEnabled");
					userType76.AddMemberName("TemplateSettings");
					xamlType = userType76;
				break;

				case 77: //  Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible
					XamlUserType userType77 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The back-button visibility values are Collapsed, Visible and Auto.
					userType77.AddEnumValue("Collapsed", Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Collapsed);
					userType77.AddEnumValue("Visible", Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Visible);
					userType77.AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Auto);
					xamlType = userType77;
				break;

				case 78: //  Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode
					XamlUserType userType78 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// There are five pane display modes, from Auto through LeftMinimal.
					userType78.AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Auto);
					userType78.AddEnumValue("Left", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Left);
					userType78.AddEnumValue("Top", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Top);
					userType78.AddEnumValue("LeftCompact", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftCompact);
					userType78.AddEnumValue("LeftMinimal", Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftMinimal);
					xamlType = userType78;
				break;

				case 79:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 80:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 81: //  Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode
					XamlUserType userType81 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The display modes are Minimal, Compact and Expanded.
					userType81.AddEnumValue("Minimal", Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Minimal);
					userType81.AddEnumValue("Compact", Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Compact);
					userType81.AddEnumValue("Expanded", Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Expanded);
					xamlType = userType81;
				break;

				case 82:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 83:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 84: //  Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode
					XamlUserType userType84 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The overflow label modes are MoreLabel and NoLabel.
					userType84.AddEnumValue("MoreLabel", Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.MoreLabel);
					userType84.AddEnumValue("NoLabel", Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.NoLabel);
					xamlType = userType84;
				break;

				case 85: //  Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus
					XamlUserType userType85 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// Selection-follows-focus has two values, Disabled and Enabled.
					userType85.AddEnumValue("Disabled", Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Disabled);
					userType85.AddEnumValue("Enabled", Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Enabled);
					xamlType = userType85;
				break;

				case 86: //  Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled
					XamlUserType userType86 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// Shoulder navigation has three values: WhenSelectionFollowsFocus, Always and
					// Never.
					userType86.AddEnumValue("WhenSelectionFollowsFocus", Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.WhenSelectionFollowsFocus);
					userType86.AddEnumValue("Always", Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Always);
					userType86.AddEnumValue("Never", Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Never);
					xamlType = userType86;
				break;

				case 87:
					XamlUserType userType87 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType87.SetIsReturnTypeStub();
					xamlType = userType87;
				break;

				case 88:
					// NavigationViewItem finds its base through the name of the entry built at 89,
					// which registers only IsSelected. The separator at 126 uses that same base
					// with no members of its own.
					XamlUserType userType88 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase"));
					userType88.Activator = Activate_88_NavigationViewItem;
					userType88.AddMemberName("Icon");
					userType88.AddMemberName("SelectsOnInvoked");
					userType88.AddMemberName("MenuItems");
					userType88.AddMemberName("CompactPaneLength");
					userType88.AddMemberName("HasUnrealizedChildren");
					userType88.AddMemberName("InfoBadge");
					userType88.AddMemberName("IsChildSelected");
					userType88.AddMemberName("IsExpanded");
					userType88.AddMemberName("MenuItemsSource");
					xamlType = userType88;
				break;

				case 89: //  Microsoft.UI.Xaml.Controls.NavigationViewItemBase
					// NavigationViewItemBase has no activator. Its only configuration is the base
					// type and one member.
					XamlUserType userType89 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
					userType89.AddMemberName("IsSelected");
					xamlType = userType89;
				break;

				case 90:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 91:
					XamlUserType userType91 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					// InfoBadge registers three members: IconSource, TemplateSettings and Value.
					userType91.Activator = Activate_91_InfoBadge;
					userType91.AddMemberName("IconSource");
					userType91.AddMemberName("TemplateSettings");
					userType91.AddMemberName("Value");
					xamlType = userType91;
				break;

				case 92:
					XamlUserType userType92 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					// BoolProperty is a local DependencyObject with a single IsTrue member.
					userType92.Activator = Activate_92_BoolProperty;
					userType92.AddMemberName("IsTrue");
					userType92.SetIsLocalType();
					xamlType = userType92;
				break;

				case 93:
					XamlUserType userType93 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType93.Activator = Activate_93_DriveFeaturesView;
					userType93.SetIsLocalType();
					xamlType = userType93;
				break;

				case 94:
					XamlUserType userType94 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// Capacity lists six layout and data members. The list type behind
					// PartitionsData is presumably one of the collection entries that follow, but
					// the mapping is not recorded here.
					userType94.Activator = Activate_94_Capacity;
					userType94.AddMemberName("PartitionsData");
					userType94.AddMemberName("MinPartitionWidth");
					userType94.AddMemberName("SpaceBetweenPartitions");
					userType94.AddMemberName("PartitionWidth");
					userType94.AddMemberName("ItemsPanelPadding");
					userType94.AddMemberName("ItemsContainerPadding");
					userType94.SetIsLocalType();
					xamlType = userType94;
				break;

				case 95:
					XamlUserType userType95 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					// This stub has Object as its base and a List adder; it has no activator.
					userType95.CollectionAdd = VectorAdd_95_List;
					userType95.SetIsReturnTypeStub();
					xamlType = userType95;
				break;

				case 96:
					// Index 96 has a null base, six member names and no activator or flags. The
					// names match a subset of those registered on PartitionUserCtrl at 205.
					XamlUserType userType96 = new XamlUserType(this, typeName, userType, null);
					userType96.AddMemberName("FreeSizeGb");
					userType96.AddMemberName("Letter");
					userType96.AddMemberName("TotalSizeGb");
					userType96.AddMemberName("UsedSizeGb");
					userType96.AddMemberName("Label");
					userType96.AddMemberName("PartitionType");
					xamlType = userType96;
				break;

				case 97:
					XamlUserType userType97 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					// This is the third boxing entry, tied to the PartitionType enum whose values
					// case 98 registers.
					userType97.SetBoxedType(GetXamlTypeByName("Domain.Interfaces.PartitionType"));
					userType97.BoxInstance = userType97.BoxType<Domain.Interfaces.PartitionType>;
					userType97.SetIsReturnTypeStub();
					xamlType = userType97;
				break;

				case 98: //  Domain.Interfaces.PartitionType
					XamlUserType userType98 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// PartitionType registers 18 values: ten prefixed Mbr and eight prefixed Gpt,
					// after UnknownType. As with every enum here, the strings are not checked
					// against the identifiers by the compiler.
					userType98.AddEnumValue("UnknownType", Domain.Interfaces.PartitionType.UnknownType);
					userType98.AddEnumValue("MbrEntryUnused", Domain.Interfaces.PartitionType.MbrEntryUnused);
					userType98.AddEnumValue("MbrExtended", Domain.Interfaces.PartitionType.MbrExtended);
					userType98.AddEnumValue("MbrFat12", Domain.Interfaces.PartitionType.MbrFat12);
					userType98.AddEnumValue("MbrFat16", Domain.Interfaces.PartitionType.MbrFat16);
					userType98.AddEnumValue("MbrFat32", Domain.Interfaces.PartitionType.MbrFat32);
					userType98.AddEnumValue("MbrIfs", Domain.Interfaces.PartitionType.MbrIfs);
					userType98.AddEnumValue("MbrLdm", Domain.Interfaces.PartitionType.MbrLdm);
					userType98.AddEnumValue("MbrNtft", Domain.Interfaces.PartitionType.MbrNtft);
					userType98.AddEnumValue("MbrValidNtft", Domain.Interfaces.PartitionType.MbrValidNtft);
					userType98.AddEnumValue("GptBasicData", Domain.Interfaces.PartitionType.GptBasicData);
					userType98.AddEnumValue("GptEntryUnused", Domain.Interfaces.PartitionType.GptEntryUnused);
					userType98.AddEnumValue("GptSystemEfi", Domain.Interfaces.PartitionType.GptSystemEfi);
					userType98.AddEnumValue("GptMsftReserved", Domain.Interfaces.PartitionType.GptMsftReserved);
					userType98.AddEnumValue("GptLdmMetadata", Domain.Interfaces.PartitionType.GptLdmMetadata);
					userType98.AddEnumValue("GptLdm", Domain.Interfaces.PartitionType.GptLdm);
					userType98.AddEnumValue("GptMsftRecovery", Domain.Interfaces.PartitionType.GptMsftRecovery);
					userType98.AddEnumValue("GptLanberoUserOverprovisioning", Domain.Interfaces.PartitionType.GptLanberoUserOverprovisioning);
					xamlType = userType98;
				break;

				case 99:
					XamlUserType userType99 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					// This stub keeps ValueType as its base and adds nothing else.
					userType99.SetIsReturnTypeStub();
					xamlType = userType99;
				break;

				case 100:
					XamlUserType userType100 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Presentation.Views.ChartControl"));
					// TransferSpeedChart takes its base from the ChartControl entry at 101 by
					// name. It adds no members of its own, so its member list here is empty and
					// its properties are described on that base entry.
					userType100.Activator = Activate_100_TransferSpeedChart;
					userType100.SetIsLocalType();
					xamlType = userType100;
				break;

				case 101: //  Presentation.Views.ChartControl
					// ChartControl has 14 members but no activator. Among the chart types, only
					// the derived TransferSpeedChart at 100 supplies a factory.
					XamlUserType userType101 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					userType101.AddMemberName("ChartWidth");
					userType101.AddMemberName("ChartHeight");
					userType101.AddMemberName("ChartScaleFactor");
					userType101.AddMemberName("ChartXCount");
					userType101.AddMemberName("ChartXUnit");
					userType101.AddMemberName("ChartYUnit");
					userType101.AddMemberName("NetColor");
					userType101.AddMemberName("NetColorStart");
					userType101.AddMemberName("TextColor");
					userType101.AddMemberName("UpdateInterval");
					userType101.AddMemberName("ShadowBlurRadius");
					userType101.AddMemberName("ShadowOpacity");
					userType101.AddMemberName("SeriesList");
					userType101.AddMemberName("IsChartError");
					userType101.SetIsLocalType();
					xamlType = userType101;
				break;

				case 102:
					XamlUserType userType102 = new XamlUserType(this, typeName, userType, null);
					// This null-base stub carries an IList adder and nothing else.
					userType102.CollectionAdd = VectorAdd_102_IList;
					userType102.SetIsReturnTypeStub();
					xamlType = userType102;
				break;

				case 103:
					XamlUserType userType103 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					// Series has Control as its base and registers six chart-related members,
					// including DiskCounter and ChartValue.
					userType103.Activator = Activate_103_Series;
					userType103.AddMemberName("ChartLabel");
					userType103.AddMemberName("ChartLineBrush");
					userType103.AddMemberName("ChartLineShadowBrush");
					userType103.AddMemberName("DiskCounter");
					userType103.AddMemberName("ChartValue");
					userType103.AddMemberName("ChartUnit");
					userType103.SetIsLocalType();
					xamlType = userType103;
				break;

				case 104:
					XamlUserType userType104 = new XamlUserType(this, typeName, userType, null);
					userType104.SetIsReturnTypeStub();
					xamlType = userType104;
				break;

				case 105:
					XamlUserType userType105 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// TemperatureControl lists six members. CurrentTemperatureUnit and
					// TemperatureState use the enums described at 106 and 108.
					userType105.Activator = Activate_105_TemperatureControl;
					userType105.AddMemberName("CurrentTemperatureUnit");
					userType105.AddMemberName("TemperatureCtrlVm");
					userType105.AddMemberName("UpdateInterval");
					userType105.AddMemberName("TemperatureValue");
					userType105.AddMemberName("TemperatureState");
					userType105.AddMemberName("DeviceId");
					userType105.SetIsLocalType();
					xamlType = userType105;
				break;

				case 106: //  Domain.Interfaces.TemperatureUnit
					XamlUserType userType106 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// TemperatureUnit has two registered values, Celsius and Fahrenheit.
					userType106.AddEnumValue("Celsius", Domain.Interfaces.TemperatureUnit.Celsius);
					userType106.AddEnumValue("Fahrenheit", Domain.Interfaces.TemperatureUnit.Fahrenheit);
					xamlType = userType106;
				break;

				case 107:
					XamlUserType userType107 = new XamlUserType(this, typeName, userType, null);
					userType107.SetIsReturnTypeStub();
					xamlType = userType107;
				break;

				case 108: //  Domain.Interfaces.TemperatureState
					XamlUserType userType108 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// TemperatureState registers six values, Cold through NotAvailable.
					userType108.AddEnumValue("Cold", Domain.Interfaces.TemperatureState.Cold);
					userType108.AddEnumValue("Normal", Domain.Interfaces.TemperatureState.Normal);
					userType108.AddEnumValue("Warning", Domain.Interfaces.TemperatureState.Warning);
					userType108.AddEnumValue("Critical", Domain.Interfaces.TemperatureState.Critical);
					userType108.AddEnumValue("Unknown", Domain.Interfaces.TemperatureState.Unknown);
					userType108.AddEnumValue("NotAvailable", Domain.Interfaces.TemperatureState.NotAvailable);
					xamlType = userType108;
				break;

				case 109:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 110:
					XamlUserType userType110 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					// AncestorLookup has Object as its base, an activator and three members:
					// ElementName, ElementType and Find.
					userType110.Activator = Activate_110_AncestorLookup;
					userType110.AddMemberName("ElementName");
					userType110.AddMemberName("ElementType");
					userType110.AddMemberName("Find");
					userType110.SetIsLocalType();
					xamlType = userType110;
				break;

				case 111:
					// This stub derives from System.Reflection.MemberInfo, the only entry here
					// with a reflection type as its base.
					XamlUserType userType111 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Reflection.MemberInfo"));
					userType111.SetIsReturnTypeStub();
					xamlType = userType111;
				break;

				case 112:
					// Index 112 is a bare Object-based user type with no flags at all.
					XamlUserType userType112 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					xamlType = userType112;
				break;

				case 113:
					XamlUserType userType113 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// HealthControl and LifeRemainingControl at 114 both pair a value member with
					// DeviceId.
					userType113.Activator = Activate_113_HealthControl;
					userType113.AddMemberName("HealthValue");
					userType113.AddMemberName("DeviceId");
					userType113.SetIsLocalType();
					xamlType = userType113;
				break;

				case 114:
					XamlUserType userType114 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					userType114.Activator = Activate_114_LifeRemainingControl;
					userType114.AddMemberName("LifeRemainingValue");
					userType114.AddMemberName("DeviceId");
					userType114.SetIsLocalType();
					xamlType = userType114;
				break;

				case 115:
					XamlUserType userType115 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// DriveInfoView is a plain page entry with only activator and local flag.
					userType115.Activator = Activate_115_DriveInfoView;
					userType115.SetIsLocalType();
					xamlType = userType115;
				break;

				case 116:
					XamlUserType userType116 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
					// Expander is a library ContentControl with six members. ExpandDirection is
					// described by the two-value enum at 117.
					userType116.Activator = Activate_116_Expander;
					userType116.AddMemberName("IsExpanded");
					userType116.AddMemberName("Header");
					userType116.AddMemberName("ExpandDirection");
					userType116.AddMemberName("HeaderTemplate");
					userType116.AddMemberName("HeaderTemplateSelector");
					userType116.AddMemberName("TemplateSettings");
					xamlType = userType116;
				break;

				case 117: //  Microsoft.UI.Xaml.Controls.ExpandDirection
					XamlUserType userType117 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					userType117.AddEnumValue("Down", Microsoft.UI.Xaml.Controls.ExpandDirection.Down);
					userType117.AddEnumValue("Up", Microsoft.UI.Xaml.Controls.ExpandDirection.Up);
					xamlType = userType117;
				break;

				case 118:
					XamlUserType userType118 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType118.SetIsReturnTypeStub();
					xamlType = userType118;
				break;

				case 119:
					XamlUserType userType119 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
					// ProgressBar has RangeBase from Controls.Primitives as its base, so only its
					// own four members are listed here.
					userType119.Activator = Activate_119_ProgressBar;
					userType119.AddMemberName("IsIndeterminate");
					userType119.AddMemberName("ShowError");
					userType119.AddMemberName("ShowPaused");
					userType119.AddMemberName("TemplateSettings");
					xamlType = userType119;
				break;

				case 120:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 121:
					XamlUserType userType121 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType121.SetIsReturnTypeStub();
					xamlType = userType121;
				break;

				case 122:
					XamlUserType userType122 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// Indexes 122 to 125 are four plain pages with no members.
					userType122.Activator = Activate_122_DriverUpdateView;
					userType122.SetIsLocalType();
					xamlType = userType122;
				break;

				case 123:
					XamlUserType userType123 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType123.Activator = Activate_123_FastLaneContainerView;
					userType123.SetIsLocalType();
					xamlType = userType123;
				break;

				case 124:
					XamlUserType userType124 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType124.Activator = Activate_124_FirmwareView;
					userType124.SetIsLocalType();
					xamlType = userType124;
				break;

				case 125:
					XamlUserType userType125 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType125.Activator = Activate_125_IdentifyView;
					userType125.SetIsLocalType();
					xamlType = userType125;
				break;

				case 126:
					XamlUserType userType126 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase"));
					// The separator gets an activator but no members and no local flag.
					userType126.Activator = Activate_126_NavigationViewItemSeparator;
					xamlType = userType126;
				break;

				case 127:
					XamlUserType userType127 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// IconButtonControl registers eight members, including Command and the dot
					// styling properties.
					userType127.Activator = Activate_127_IconButtonControl;
					userType127.AddMemberName("Icon");
					userType127.AddMemberName("ButtonName");
					userType127.AddMemberName("DotColorBrush");
					userType127.AddMemberName("IsDotVisible");
					userType127.AddMemberName("DotBorderBrush");
					userType127.AddMemberName("ButtonWidth");
					userType127.AddMemberName("ButtonHeight");
					userType127.AddMemberName("Command");
					userType127.SetIsLocalType();
					xamlType = userType127;
				break;

				case 128:
					XamlUserType userType128 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
					// TeachingTip is a library ContentControl with 21 members.
					// HeroContentPlacement and TailVisibility use the enums at 129 and 130.
					userType128.Activator = Activate_128_TeachingTip;
					userType128.AddMemberName("PreferredPlacement");
					userType128.AddMemberName("Title");
					userType128.AddMemberName("Target");
					userType128.AddMemberName("ActionButtonCommand");
					userType128.AddMemberName("ActionButtonCommandParameter");
					userType128.AddMemberName("ActionButtonContent");
					userType128.AddMemberName("ActionButtonStyle");
					userType128.AddMemberName("CloseButtonCommand");
					userType128.AddMemberName("CloseButtonCommandParameter");
					userType128.AddMemberName("CloseButtonContent");
					userType128.AddMemberName("CloseButtonStyle");
					userType128.AddMemberName("HeroContent");
					userType128.AddMemberName("HeroContentPlacement");
					userType128.AddMemberName("IconSource");
					userType128.AddMemberName("IsLightDismissEnabled");
					userType128.AddMemberName("IsOpen");
					userType128.AddMemberName("PlacementMargin");
					userType128.AddMemberName("ShouldConstrainToRootBounds");
					userType128.AddMemberName("Subtitle");
					userType128.AddMemberName("TailVisibility");
					userType128.AddMemberName("TemplateSettings");
					xamlType = userType128;
				break;

				case 129: //  Microsoft.UI.Xaml.Controls.TeachingTipHeroContentPlacementMode
					XamlUserType userType129 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// HeroContentPlacement has three values: Auto, Top and Bottom.
					userType129.AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.TeachingTipHeroContentPlacementMode.Auto);
					userType129.AddEnumValue("Top", Microsoft.UI.Xaml.Controls.TeachingTipHeroContentPlacementMode.Top);
					userType129.AddEnumValue("Bottom", Microsoft.UI.Xaml.Controls.TeachingTipHeroContentPlacementMode.Bottom);
					xamlType = userType129;
				break;

				case 130: //  Microsoft.UI.Xaml.Controls.TeachingTipTailVisibility
					XamlUserType userType130 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// TailVisibility has three values: Auto, Visible and Collapsed.
					userType130.AddEnumValue("Auto", Microsoft.UI.Xaml.Controls.TeachingTipTailVisibility.Auto);
					userType130.AddEnumValue("Visible", Microsoft.UI.Xaml.Controls.TeachingTipTailVisibility.Visible);
					userType130.AddEnumValue("Collapsed", Microsoft.UI.Xaml.Controls.TeachingTipTailVisibility.Collapsed);
					xamlType = userType130;
				break;

				case 131:
					XamlUserType userType131 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType131.SetIsReturnTypeStub();
					xamlType = userType131;
				break;

				case 132:
					XamlUserType userType132 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// This Page entry has members and the local flag but no activator. It differs
					// from the other pages, so this description supplies no factory for it.
					userType132.AddMemberName("ContextSwitcher");
					userType132.AddMemberName("MainViewModel");
					userType132.SetIsLocalType();
					xamlType = userType132;
				break;

				case 133:
					XamlUserType userType133 = new XamlUserType(this, typeName, userType, null);
					userType133.SetIsReturnTypeStub();
					xamlType = userType133;
				break;

				case 134:
					XamlUserType userType134 = new XamlUserType(this, typeName, userType, null);
					userType134.SetIsReturnTypeStub();
					xamlType = userType134;
				break;

				case 135: //  Presentation.Views.ConfigurableWindow
					// ConfigurableWindow has Window as its base and six members, and no activator.
					// Cases 139 and 156 use it as a base by name, and of those only the splash
					// screen at 156 sets an activator.
					XamlUserType userType135 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
					userType135.AddMemberName("DpiScale");
					userType135.AddMemberName("ScreenWidth");
					userType135.AddMemberName("ScreenHeight");
					userType135.AddMemberName("WorkAreaWidth");
					userType135.AddMemberName("WorkAreaHeight");
					userType135.AddMemberName("AppWindow");
					userType135.SetIsLocalType();
					xamlType = userType135;
				break;

				case 136:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 137:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 138:
					XamlUserType userType138 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType138.SetIsReturnTypeStub();
					xamlType = userType138;
				break;

				case 139:
					XamlUserType userType139 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Presentation.Views.ConfigurableWindow"));
					// Index 139 adds IsMicaEnabled and MainViewModel on top of ConfigurableWindow.
					userType139.AddMemberName("IsMicaEnabled");
					userType139.AddMemberName("MainViewModel");
					userType139.SetIsLocalType();
					xamlType = userType139;
				break;

				case 140:
					XamlUserType userType140 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// RaidMemberControl registers nine drive and selection members.
					userType140.Activator = Activate_140_RaidMemberControl;
					userType140.AddMemberName("IsSelected");
					userType140.AddMemberName("DriveModelName");
					userType140.AddMemberName("UsedSpace");
					userType140.AddMemberName("IsNvme");
					userType140.AddMemberName("IsSystem");
					userType140.AddMemberName("TotalCapacity");
					userType140.AddMemberName("IsAvailable");
					userType140.AddMemberName("DriveId");
					userType140.AddMemberName("IsCheckboxAvailable");
					userType140.SetIsLocalType();
					xamlType = userType140;
				break;

				case 141:
					XamlUserType userType141 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.DataTemplateSelector"));
					// ContextDataTemplateSelector has DataTemplateSelector as its base and no
					// members.
					userType141.Activator = Activate_141_ContextDataTemplateSelector;
					userType141.SetIsLocalType();
					xamlType = userType141;
				break;

				case 142:
					XamlUserType userType142 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// StepIcon registers three members: IconInnerText, IconSideText and
					// IsSelected.
					userType142.Activator = Activate_142_StepIcon;
					userType142.AddMemberName("IconInnerText");
					userType142.AddMemberName("IconSideText");
					userType142.AddMemberName("IsSelected");
					userType142.SetIsLocalType();
					xamlType = userType142;
				break;

				case 143:
					XamlUserType userType143 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// Indexes 143 to 153 are eleven consecutive RAID pages, each with an
					// activator, the local flag and no members.
					userType143.Activator = Activate_143_RaidWizardContainerView;
					userType143.SetIsLocalType();
					xamlType = userType143;
				break;

				case 144:
					XamlUserType userType144 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType144.Activator = Activate_144_RaidCollapsedView;
					userType144.SetIsLocalType();
					xamlType = userType144;
				break;

				case 145:
					XamlUserType userType145 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType145.Activator = Activate_145_RaidSwitchView;
					userType145.SetIsLocalType();
					xamlType = userType145;
				break;

				case 146:
					XamlUserType userType146 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType146.Activator = Activate_146_RaidDashboardView;
					userType146.SetIsLocalType();
					xamlType = userType146;
				break;

				case 147:
					XamlUserType userType147 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType147.Activator = Activate_147_RaidDeleteView;
					userType147.SetIsLocalType();
					xamlType = userType147;
				break;

				case 148:
					XamlUserType userType148 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType148.Activator = Activate_148_RaidFeaturesView;
					userType148.SetIsLocalType();
					xamlType = userType148;
				break;

				case 149:
					XamlUserType userType149 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType149.Activator = Activate_149_RaidInfoView;
					userType149.SetIsLocalType();
					xamlType = userType149;
				break;

				case 150:
					XamlUserType userType150 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType150.Activator = Activate_150_RaidRenameView;
					userType150.SetIsLocalType();
					xamlType = userType150;
				break;

				case 151:
					XamlUserType userType151 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType151.Activator = Activate_151_RaidBootView;
					userType151.SetIsLocalType();
					xamlType = userType151;
				break;

				case 152:
					XamlUserType userType152 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType152.Activator = Activate_152_RaidContainerView;
					userType152.SetIsLocalType();
					xamlType = userType152;
				break;

				case 153:
					XamlUserType userType153 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType153.Activator = Activate_153_RaidUnsupportedView;
					userType153.SetIsLocalType();
					xamlType = userType153;
				break;

				case 154:
					XamlUserType userType154 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// SecureEraseView and SmartInformationView at 155 are plain pages.
					userType154.Activator = Activate_154_SecureEraseView;
					userType154.SetIsLocalType();
					xamlType = userType154;
				break;

				case 155:
					XamlUserType userType155 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType155.Activator = Activate_155_SmartInformationView;
					userType155.SetIsLocalType();
					xamlType = userType155;
				break;

				case 156:
					XamlUserType userType156 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Presentation.Views.ConfigurableWindow"));
					// The splash screen is the only ConfigurableWindow-based entry here with an
					// activator.
					userType156.Activator = Activate_156_SplashScreen;
					userType156.SetIsLocalType();
					xamlType = userType156;
				break;

				case 157: //  Microsoft.UI.Xaml.Media.RadialGradientBrush
					// RadialGradientBrush has XamlCompositionBrushBase as its base and names
					// GradientStops as its content property. The collection behind that property
					// is described by a stub with an IObservableVector adder at 159.
					XamlUserType userType157 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Media.XamlCompositionBrushBase"));
					userType157.Activator = Activate_157_RadialGradientBrush;
					userType157.SetContentPropertyName("Microsoft.UI.Xaml.Media.RadialGradientBrush.GradientStops");
					userType157.AddMemberName("GradientStops");
					userType157.AddMemberName("GradientOrigin");
					userType157.AddMemberName("Center");
					userType157.AddMemberName("RadiusX");
					userType157.AddMemberName("RadiusY");
					userType157.AddMemberName("InterpolationSpace");
					userType157.AddMemberName("MappingMode");
					userType157.AddMemberName("SpreadMethod");
					xamlType = userType157;
				break;

				case 158:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 159:
					XamlUserType userType159 = new XamlUserType(this, typeName, userType, null);
					// The adder is the only configuration on this null-base stub.
					userType159.CollectionAdd = VectorAdd_159_IObservableVector;
					userType159.SetIsReturnTypeStub();
					xamlType = userType159;
				break;

				case 160:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 161:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 162: //  Microsoft.UI.Composition.CompositionColorSpace
					XamlUserType userType162 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// CompositionColorSpace is written fully qualified because there is no using
					// directive for the Composition namespace. It registers five values.
					userType162.AddEnumValue("Auto", Microsoft.UI.Composition.CompositionColorSpace.Auto);
					userType162.AddEnumValue("Hsl", Microsoft.UI.Composition.CompositionColorSpace.Hsl);
					userType162.AddEnumValue("Rgb", Microsoft.UI.Composition.CompositionColorSpace.Rgb);
					userType162.AddEnumValue("HslLinear", Microsoft.UI.Composition.CompositionColorSpace.HslLinear);
					userType162.AddEnumValue("RgbLinear", Microsoft.UI.Composition.CompositionColorSpace.RgbLinear);
					xamlType = userType162;
				break;

				case 163:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 164:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 165:
					XamlUserType userType165 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					// Index 165 has ValueType as its base and four single-letter members, A, R, G
					// and B. It has no activator, no stub flag and no local flag.
					userType165.AddMemberName("A");
					userType165.AddMemberName("R");
					userType165.AddMemberName("G");
					userType165.AddMemberName("B");
					xamlType = userType165;
				break;

				case 166:
					XamlUserType userType166 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.ValueType"));
					userType166.SetIsReturnTypeStub();
					xamlType = userType166;
				break;

				case 167:
					XamlUserType userType167 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					// Indexes 167 to 171 are resource dictionaries, each paired with its own
					// MapAdd helper carrying the same index.
					userType167.Activator = Activate_167_BrushesThemeDark;
					userType167.DictionaryAdd = MapAdd_167_BrushesThemeDark;
					userType167.SetIsLocalType();
					xamlType = userType167;
				break;

				case 168:
					XamlUserType userType168 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					userType168.Activator = Activate_168_BrushesThemeHighContrast;
					userType168.DictionaryAdd = MapAdd_168_BrushesThemeHighContrast;
					userType168.SetIsLocalType();
					xamlType = userType168;
				break;

				case 169:
					XamlUserType userType169 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					userType169.Activator = Activate_169_BrushesThemeLight;
					userType169.DictionaryAdd = MapAdd_169_BrushesThemeLight;
					userType169.SetIsLocalType();
					xamlType = userType169;
				break;

				case 170:
					XamlUserType userType170 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					userType170.Activator = Activate_170_BrushesThemes;
					userType170.DictionaryAdd = MapAdd_170_BrushesThemes;
					userType170.SetIsLocalType();
					xamlType = userType170;
				break;

				case 171:
					XamlUserType userType171 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					userType171.Activator = Activate_171_Icons;
					userType171.DictionaryAdd = MapAdd_171_Icons;
					userType171.SetIsLocalType();
					xamlType = userType171;
				break;

				case 172:
					XamlUserType userType172 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					// Converter entries use Object as their base, an activator and the local flag,
					// with no members. The same form is used at 173, 174 and 196 to 203.
					userType172.Activator = Activate_172_SubstringConverter;
					userType172.SetIsLocalType();
					xamlType = userType172;
				break;

				case 173:
					XamlUserType userType173 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType173.Activator = Activate_173_InvertBoolConverter;
					userType173.SetIsLocalType();
					xamlType = userType173;
				break;

				case 174:
					XamlUserType userType174 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType174.Activator = Activate_174_GetStringFromResourceDictionaryConverter;
					userType174.SetIsLocalType();
					xamlType = userType174;
				break;

				case 175:
					XamlUserType userType175 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					userType175.SetIsReturnTypeStub();
					xamlType = userType175;
				break;

				case 176:
					// Indexes 176 to 183 are eight consecutive system-base entries.
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 177:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 178:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 179:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 180:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 181:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 182:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 183:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 184:
					XamlUserType userType184 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					// Styles is another resource dictionary with its own keyed adder.
					userType184.Activator = Activate_184_Styles;
					userType184.DictionaryAdd = MapAdd_184_Styles;
					userType184.SetIsLocalType();
					xamlType = userType184;
				break;

				case 185:
					XamlUserType userType185 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// Indexes 185 to 187 are plain pages.
					userType185.Activator = Activate_185_SystemInformationView;
					userType185.SetIsLocalType();
					xamlType = userType185;
				break;

				case 186:
					XamlUserType userType186 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType186.Activator = Activate_186_SystemContainerView;
					userType186.SetIsLocalType();
					xamlType = userType186;
				break;

				case 187:
					XamlUserType userType187 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					userType187.Activator = Activate_187_TrimView;
					userType187.SetIsLocalType();
					xamlType = userType187;
				break;

				case 188:
					XamlUserType userType188 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// PieChartUserControl lists three members. PieSegments is presumably filled
					// through a collection entry such as the IList stub at 189, but this case does
					// not record that link.
					userType188.Activator = Activate_188_PieChartUserControl;
					userType188.AddMemberName("Radius");
					userType188.AddMemberName("StrokeBrush");
					userType188.AddMemberName("PieSegments");
					userType188.SetIsLocalType();
					xamlType = userType188;
				break;

				case 189:
					XamlUserType userType189 = new XamlUserType(this, typeName, userType, null);
					userType189.CollectionAdd = VectorAdd_189_IList;
					userType189.SetIsReturnTypeStub();
					xamlType = userType189;
				break;

				case 190:
					XamlUserType userType190 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
					// PieSegment has Control as its base and three members, including
					// CallBackToken.
					userType190.Activator = Activate_190_PieSegment;
					userType190.AddMemberName("Percentage");
					userType190.AddMemberName("ColorBrush");
					userType190.AddMemberName("CallBackToken");
					userType190.SetIsLocalType();
					xamlType = userType190;
				break;

				case 191:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 192:
					XamlUserType userType192 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// The legend item control lists six members for its brushes, text, value, unit
					// and AutomationId.
					userType192.Activator = Activate_192_PieChartLegendItemUsrCtrl;
					userType192.AddMemberName("LegendBrush");
					userType192.AddMemberName("ItemText");
					userType192.AddMemberName("ItemValue");
					userType192.AddMemberName("ItemUnit");
					userType192.AddMemberName("AutomationId");
					userType192.AddMemberName("ValueBrush");
					userType192.SetIsLocalType();
					xamlType = userType192;
				break;

				case 193:
					XamlUserType userType193 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// SliderControl lists eleven members covering its range, step, unit and
					// margins.
					userType193.Activator = Activate_193_SliderControl;
					userType193.AddMemberName("AutomationId");
					userType193.AddMemberName("BarWidth");
					userType193.AddMemberName("MinValue");
					userType193.AddMemberName("MaxValue");
					userType193.AddMemberName("SliderValue");
					userType193.AddMemberName("Unit");
					userType193.AddMemberName("StepFrequency");
					userType193.AddMemberName("SmallChange");
					userType193.AddMemberName("LabelMargin");
					userType193.AddMemberName("Thickness");
					userType193.AddMemberName("ValueInfoMargin");
					userType193.SetIsLocalType();
					xamlType = userType193;
				break;

				case 194:
					XamlUserType userType194 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Page"));
					// This page registers its view model as a member; the stub at 195 follows it.
					userType194.Activator = Activate_194_UserOverProvisioningView;
					userType194.AddMemberName("UserOverprovisioningViewModel");
					userType194.SetIsLocalType();
					xamlType = userType194;
				break;

				case 195:
					XamlUserType userType195 = new XamlUserType(this, typeName, userType, null);
					userType195.SetIsReturnTypeStub();
					xamlType = userType195;
				break;

				case 196:
					XamlUserType userType196 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType196.Activator = Activate_196_ArrayContainsElementConverter;
					userType196.SetIsLocalType();
					xamlType = userType196;
				break;

				case 197:
					XamlUserType userType197 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType197.Activator = Activate_197_BoolToYesNoConverter;
					userType197.SetIsLocalType();
					xamlType = userType197;
				break;

				case 198:
					XamlUserType userType198 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType198.Activator = Activate_198_EnumToResourceConverter;
					userType198.SetIsLocalType();
					xamlType = userType198;
				break;

				case 199:
					XamlUserType userType199 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType199.Activator = Activate_199_IsEqualConverter;
					userType199.SetIsLocalType();
					xamlType = userType199;
				break;

				case 200:
					XamlUserType userType200 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType200.Activator = Activate_200_IsListEmptyConverter;
					userType200.SetIsLocalType();
					xamlType = userType200;
				break;

				case 201:
					XamlUserType userType201 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType201.Activator = Activate_201_IsObjectNullConverter;
					userType201.SetIsLocalType();
					xamlType = userType201;
				break;

				case 202:
					XamlUserType userType202 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType202.Activator = Activate_202_StringFormatConverter;
					userType202.SetIsLocalType();
					xamlType = userType202;
				break;

				case 203:
					XamlUserType userType203 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType203.Activator = Activate_203_RegexConverter;
					userType203.SetIsLocalType();
					xamlType = userType203;
				break;

				case 204:
					XamlUserType userType204 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
					// ConvertersResource is the last resource dictionary in the switch.
					userType204.Activator = Activate_204_ConvertersResource;
					userType204.DictionaryAdd = MapAdd_204_ConvertersResource;
					userType204.SetIsLocalType();
					xamlType = userType204;
				break;

				case 205:
					XamlUserType userType205 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// PartitionUserCtrl lists ten members, six of which match the names on the
					// entry at 96.
					userType205.Activator = Activate_205_PartitionUserCtrl;
					userType205.AddMemberName("SpaceBetweenPartitions");
					userType205.AddMemberName("PartitionVm");
					userType205.AddMemberName("PartitionWidth");
					userType205.AddMemberName("Letter");
					userType205.AddMemberName("TotalSizeGb");
					userType205.AddMemberName("UsedSizeGb");
					userType205.AddMemberName("FreeSizeGb");
					userType205.AddMemberName("Label");
					userType205.AddMemberName("PartitionType");
					userType205.AddMemberName("DashList");
					userType205.SetIsLocalType();
					xamlType = userType205;
				break;

				case 206:
					XamlUserType userType206 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Collections.ObjectModel.Collection`1<Presentation.Views.CapacityDashUserCtrl>"));
					// This is the third derived-collection stub. Its base, built at 207, is
					// Collection`1 of CapacityDashUserCtrl and has its own activator and adder.
					userType206.CollectionAdd = VectorAdd_206_ObservableCollection;
					userType206.SetIsReturnTypeStub();
					xamlType = userType206;
				break;

				case 207: //  System.Collections.ObjectModel.Collection<Presentation.Views.CapacityDashUserCtrl>
					XamlUserType userType207 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType207.Activator = Activate_207_Collection;
					userType207.CollectionAdd = VectorAdd_207_Collection;
					xamlType = userType207;
				break;

				case 208:
					XamlUserType userType208 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// Index 208 is a local UserControl with one member and no activator.
					userType208.AddMemberName("IsCapacityDashInUse");
					userType208.SetIsLocalType();
					xamlType = userType208;
				break;

				case 209: //  Microsoft.UI.Xaml.Controls.ItemsRepeater
					XamlUserType userType209 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
					// ItemsRepeater has FrameworkElement as its base and names ItemTemplate as its
					// content property.
					userType209.Activator = Activate_209_ItemsRepeater;
					userType209.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate");
					userType209.AddMemberName("ItemTemplate");
					userType209.AddMemberName("ItemsSource");
					userType209.AddMemberName("Layout");
					userType209.AddMemberName("Background");
					userType209.AddMemberName("HorizontalCacheLength");
					userType209.AddMemberName("ItemTransitionProvider");
					userType209.AddMemberName("ItemsSourceView");
					userType209.AddMemberName("VerticalCacheLength");
					xamlType = userType209;
				break;

				case 210:
					XamlUserType userType210 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					// This DependencyObject entry has one member, whose value type is the enum at
					// 216, and no activator.
					userType210.AddMemberName("IndexBasedLayoutOrientation");
					xamlType = userType210;
				break;

				case 211:
					XamlUserType userType211 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType211.SetIsReturnTypeStub();
					xamlType = userType211;
				break;

				case 212:
					XamlUserType userType212 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Object"));
					userType212.SetIsReturnTypeStub();
					xamlType = userType212;
				break;

				case 213:
					XamlUserType userType213 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.VirtualizingLayout"));
					// StackLayout takes its base from the VirtualizingLayout entry at 214, which
					// in turn names Layout as its base. Both have activators.
					userType213.Activator = Activate_213_StackLayout;
					userType213.AddMemberName("Orientation");
					userType213.AddMemberName("Spacing");
					xamlType = userType213;
				break;

				case 214:
					XamlUserType userType214 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Layout"));
					userType214.Activator = Activate_214_VirtualizingLayout;
					xamlType = userType214;
				break;

				case 215:
					xamlType = new XamlSystemBaseType(typeName, userType);
				break;

				case 216: //  Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation
					XamlUserType userType216 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("System.Enum"));
					// The layout orientations are None, TopToBottom and LeftToRight.
					userType216.AddEnumValue("None", Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.None);
					userType216.AddEnumValue("TopToBottom", Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.TopToBottom);
					userType216.AddEnumValue("LeftToRight", Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.LeftToRight);
					xamlType = userType216;
				break;

				case 217:
					XamlUserType userType217 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
					// Index 217 is a ContentDialog with one member and no activator. The dialogs
					// at 218 to 220 each have an activator.
					userType217.AddMemberName("MessageContent");
					userType217.SetIsLocalType();
					xamlType = userType217;
				break;

				case 218:
					XamlUserType userType218 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
					userType218.Activator = Activate_218_PopupContentDialog;
					userType218.AddMemberName("IsOpen");
					userType218.SetIsLocalType();
					xamlType = userType218;
				break;

				case 219:
					XamlUserType userType219 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
					userType219.Activator = Activate_219_ShadowContentDialog;
					userType219.SetIsLocalType();
					xamlType = userType219;
				break;

				case 220:
					XamlUserType userType220 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentDialog"));
					userType220.Activator = Activate_220_SpinningRingContentDialog;
					userType220.SetIsLocalType();
					xamlType = userType220;
				break;

				case 221:
					XamlUserType userType221 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
					// Scale repeats two member names that TemperatureControl also registers.
					userType221.Activator = Activate_221_Scale;
					userType221.AddMemberName("TemperatureValue");
					userType221.AddMemberName("CurrentTemperatureUnit");
					userType221.SetIsLocalType();
					xamlType = userType221;
				break;

				case 222:
					XamlUserType userType222 = new XamlUserType(this, typeName, userType, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
					// TreeViewNode lists seven members, including Children, Depth and Parent.
					userType222.Activator = Activate_222_TreeViewNode;
					userType222.AddMemberName("Children");
					userType222.AddMemberName("Content");
					userType222.AddMemberName("Depth");
					userType222.AddMemberName("HasChildren");
					userType222.AddMemberName("HasUnrealizedChildren");
					userType222.AddMemberName("IsExpanded");
					userType222.AddMemberName("Parent");
					// SetIsBindable is called only for this entry in the whole switch.
					userType222.SetIsBindable();
					xamlType = userType222;
				break;

				case 223:
					XamlUserType userType223 = new XamlUserType(this, typeName, userType, null);
					// The last case is a null-base stub with an IList adder.
					userType223.CollectionAdd = VectorAdd_223_IList;
					userType223.SetIsReturnTypeStub();
					xamlType = userType223;
				break;
            }
            // Any index without a case returns the null it started with.
            return xamlType;
        }
    }
}

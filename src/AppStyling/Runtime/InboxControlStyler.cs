/*
 * A component that gives standard Windows Forms controls a StyleSettings extender property, and
 * tracks one InboxControlStyleSettings object per control in a hashtable keyed by the control.
 * Callers reach it through GetStyleSettings and SetStyleSettings. CanExtend decides which controls
 * qualify. InitializeStyleSettings wires a new settings object to the control and, unless a
 * BeginInit/EndInit pass is open, gives it a component role chosen from the control's type. The
 * styler answers RoleSelectionUI.QueryComponentRole from that table until Dispose unhooks it.
 * Changes to ApplyAppStyling or DefaultStyleSetName are pushed to every tracked settings object,
 * and disposing a control or its settings removes the entry through SetStyleSettings(control,
 * null).
 */
namespace Infragistics.Win.AppStyling.Runtime
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing.Design;
	using System.Windows.Forms;

	using Infragistics.Shared;
	using Infragistics.Win;
	using Infragistics.Win.AppStyling;

	/// <summary>
	/// This component can be used to apply <see cref="Infragistics.Win.AppStyling.StyleSet"/>'s to the Inbox controls (e.g. <see cref="System.Windows.Forms.Button"/>, <see cref="System.Windows.Forms.ListView"/>, &lt;etc.&gt;)
	/// through the extender property <b>StyleSettings</b>.
	/// </summary>
	[ Infragistics.Shared.LocalizedDescription( "LD_InboxControlStyler" ) ]
	[ ProvideProperty("StyleSettings", typeof(System.Windows.Forms.Control)) ]
	[ ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow) ]
	[ DefaultProperty("ApplyAppStyling") ]
	[ DesignerAttribute(typeof( InboxControlStylerDesigner ), typeof( System.ComponentModel.Design.IDesigner) ) ]
	[ System.Drawing.ToolboxBitmap(typeof( Infragistics.Win.UltraControlBase ), "ToolboxBitmaps.CLR1.InboxControlStyler.bmp") ]
	
	
	// Apply a license attribute for this component.
	[UltraLicense("InboxControlStyler")]
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	public class InboxControlStyler : UltraComponentBase, IUltraLicensedComponent, IExtenderProvider, ISupportInitialize
	{
		#region Constants

		/// <summary>
		/// Default for DefaultStyleSetName. It initializes the field,
		/// ShouldSerializeDefaultStyleSetName compares against it, and ResetDefaultStyleSetName
		/// restores it.
		/// </summary>
		private static readonly string					DEFAULT_STYLESETNAME			= string.Empty;
		/// <summary>
		/// Default for ApplyAppStyling. It seeds the field, decides serialization in
		/// ShouldSerializeApplyAppStyling and is what ResetApplyAppStyling writes back.
		/// </summary>
		private static readonly ApplyAppStyling			DEFAULT_APPLYAPPSTYLING		= ApplyAppStyling.UseControlSettingAndDefaultToEnabled;
		#region Property Group Constants

		// special Activation group constants
		internal const string															Prop_ActiveLinkColor			= "ActiveLinkColor";

		// special Appearance group constants
		internal const string															Prop_BackColor					= "BackColor";
		/// <summary>
		/// These names are placed as the first element of the matching PropInfo_ arrays below, so
		/// the string must match the property name exactly.
		/// </summary>
		internal const string															Prop_BackgroundImage			= "BackgroundImage";
		internal const string															Prop_BorderStyle				= "BorderStyle";
		internal const string															Prop_Cursor						= "Cursor";
		internal const string															Prop_FlatStyle					= "FlatStyle";
		internal const string															Prop_Font						= "Font";
		internal const string															Prop_ForeColor					= "ForeColor";

		// special Behavior group constants
		internal const string															Prop_AutoArrange				= "AutoArrange";
		/// <summary>
		/// Prop_HotTrack and Prop_HotTracking are two distinct names, each with its own PropInfo
		/// entry and description key.
		/// </summary>
		internal const string															Prop_FullRowSelect				= "FullRowSelect";
		internal const string															Prop_HideSelection				= "HideSelection";
		internal const string															Prop_HotTrack					= "HotTrack";
		internal const string															Prop_HotTracking				= "HotTracking";
		internal const string															Prop_HoverSelection				= "HoverSelection";
		internal const string															Prop_LabelEdit					= "LabelEdit";
		internal const string															Prop_LabelWrap					= "LabelWrap";
		internal const string															Prop_LinkBehavior				= "LinkBehavior";
		internal const string															Prop_MaxDropDownItems			= "MaxDropDownItems";
		internal const string															Prop_Scrollable					= "Scrollable";

		// special Data group constants
		internal const string															Prop_Format						= "Format";

		// special Layout group constants
		internal const string															Prop_IsSplitterFixed			= "IsSplitterFixed";
		internal const string															Prop_SplitterIncrement			= "SplitterIncrement";
		internal const string															Prop_SplitterWidth				= "SplitterWidth";

		// special Other group constants
		internal const string															Prop_Icon						= "Icon";

		// special Custom group constants
		internal const string															Prop_TextAlign					= "TextAlign";
		/// <summary>
		/// Holds the same text as Prop_TextAlign. The two TextAlign PropInfo entries below differ
		/// only in property type and description key.
		/// </summary>
		internal const string															Prop_TextAlignTextBox			= "TextAlign";

		// others
		internal const string															Prop_LineColor					= "LineColor";
		internal const string															Prop_DisabledLinkColor			= "DisabledLinkColor";
		internal const string															Prop_LinkColor					= "LinkColor";
		internal const string															Prop_VisitedLinkColor			= "VisitedLinkColor";
		internal const string															Prop_ImageAlign					= "ImageAlign";
		internal const string															Prop_Image						= "Image";
		internal const string															Prop_DropDownAlign				= "DropDownAlign";
		internal const string															Prop_View						= "View";
		internal const string															Prop_CalendarForeColor			= "CalendarForeColor";
		internal const string															Prop_CalendarTitleBackColor		= "CalendarTitleBackColor";
		internal const string															Prop_CalendarTitleForeColor		= "CalendarTitleForeColor";
		internal const string															Prop_CalendarTrailingForeColor	= "CalendarTrailingForeColor";
		internal const string															Prop_CheckBoxes					= "CheckBoxes";
		internal const string															Prop_CommandsBackColor			= "CommandsBackColor";
		internal const string															Prop_CommandsForeColor			= "CommandsForeColor";
		internal const string															Prop_HeaderStyle				= "HeaderStyle";
		internal const string															Prop_HelpBackColor				= "HelpBackColor";
		internal const string															Prop_HelpForeColor				= "HelpForeColor";
		internal const string															Prop_HelpVisible				= "HelpVisible";
		internal const string															Prop_Indent						= "Indent";
		internal const string															Prop_ItemHeight					= "ItemHeight";
		internal const string															Prop_ShowCheckBox				= "ShowCheckBox";
		internal const string															Prop_ShowLines					= "ShowLines";
		internal const string															Prop_ShowPlusMinus				= "ShowPlusMinus";
		internal const string															Prop_ShowRootLines				= "ShowRootLines";

		// AppStyling enabled properties
		internal const string															Prop_CommandsVisibleIfAvailable = "CommandsVisibleIfAvailable";
		/// <summary>
		/// Names of properties that are described in the second PropInfo group below, the one
		/// headed as AppStyling enabled.
		/// </summary>
		internal const string															Prop_CalendarFont				= "CalendarFont";
		internal const string															Prop_CalendarMonthBackground	= "CalendarMonthBackground";
		internal const string															Prop_ShowTodayCircle			= "ShowTodayCircle";
		internal const string															Prop_ShowWeekNumbers			= "ShowWeekNumbers";
		internal const string															Prop_CustomFormat				= "CustomFormat";
		internal const string															Prop_ShowUpDown					= "ShowUpDown";
		internal const string															Prop_Size						= "Size";
		internal const string															Prop_TickFrequency				= "TickFrequency";
		internal const string															Prop_TickStyle					= "TickStyle";
		internal const string															Prop_TitleBackColor				= "TitleBackColor";
		internal const string															Prop_TitleForeColor				= "TitleForeColor";
		internal const string															Prop_ToolbarVisible				= "ToolbarVisible";
		internal const string															Prop_TrailingForeColor			= "TrailingForeColor";
		internal const string															Prop_ViewBackColor				= "ViewBackColor";
		internal const string                                                           Prop_ViewForeColor              = "ViewForeColor";

		#endregion Property Group Constants
		#region InboxControlType - List of Supported Inbox Types and their Component Role Names

		/// <summary>
		/// Flat list of (Type, role name) pairs ended by a null pair. RoleNameFromControl reads it
		/// two slots at a time, stops at the first null type and returns the first type the control
		/// is assignable to, so order decides ties. LinkLabel derives from Label, so it sits ahead
		/// of Label; if it came after, a LinkLabel would be given "Inbox Label". Removing the
		/// trailing nulls would let the scan run past the end and throw IndexOutOfRangeException.
		/// </summary>
		internal static object[] InboxControlType_ComponentRoleNames	 = new object [] 
			{																																
				typeof(System.Windows.Forms.Button),			"Inbox Button",
				typeof(System.Windows.Forms.CheckBox),			"Inbox CheckBox",
				typeof(System.Windows.Forms.ComboBox),			"Inbox ComboBox",
				typeof(System.Windows.Forms.DateTimePicker),	"Inbox DateTimePicker",	
				typeof(System.Windows.Forms.GroupBox),			"Inbox GroupBox",		
				typeof(System.Windows.Forms.LinkLabel),			"Inbox LinkLabel",		
				typeof(System.Windows.Forms.Label),				"Inbox Label",			
				typeof(System.Windows.Forms.ListBox),			"Inbox ListBox",		
				typeof(System.Windows.Forms.ListView),			"Inbox ListView",		
				typeof(System.Windows.Forms.Panel),				"Inbox Panel",			
				typeof(System.Windows.Forms.PictureBox),		"Inbox PictureBox",		
				typeof(System.Windows.Forms.RadioButton),		"Inbox RadioButton",	
				typeof(System.Windows.Forms.MonthCalendar),		"Inbox MonthCalendar",	
				typeof(System.Windows.Forms.PropertyGrid),		"Inbox PropertyGrid",	
				typeof(System.Windows.Forms.RichTextBox),		"Inbox RichTextBox",	
				typeof(System.Windows.Forms.Splitter),			"Inbox Splitter",		
				typeof(System.Windows.Forms.TabControl),		"Inbox TabControl",		
				typeof(System.Windows.Forms.TextBox),			"Inbox TextBox",		
				typeof(System.Windows.Forms.TrackBar),			"Inbox TrackBar",		
				typeof(System.Windows.Forms.TreeView),			"Inbox TreeView",		
				typeof(System.Windows.Forms.UserControl),		"Inbox UserControl",	
				null,
				null
			};

		#endregion InboxControlType - List of Supported Inbox Types and their Component Role Names
		#region Prop Infos

		// Activation group
		internal static object[]														PropInfo_ActiveLinkColor			= new object [] { 
																															Prop_ActiveLinkColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_ActiveLinkColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		// Appearance group
		internal static object[]														PropInfo_BackColor					= new object [] { 
																															Prop_BackColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_BackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		/// <summary>
		/// Each PropInfo array has six slots: property name, property type, Converters.OpaqueColors
		/// or null, localized description key, null, and a default value. The default is
		/// Color.Empty for colors and null otherwise. This entry repeats PropInfo_BackColor but
		/// carries OpaqueColors in the third slot.
		/// </summary>
		internal static object[]														PropInfo_BackColorOpaque			= new object [] { 
																															Prop_BackColor, 
																															typeof( System.Drawing.Color ), 
																															Infragistics.Win.AppStyling.Definitions.Converters.OpaqueColors, 
																															"LD_InboxControl_P_BackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		/// <summary>
		/// Image-typed entry, so its default slot is null rather than Color.Empty.
		/// </summary>
		internal static object[]														PropInfo_BackgroundImage			= new object [] { 
																															Prop_BackgroundImage, 
																															typeof( System.Drawing.Image ), 
																															null, 
																															"LD_InboxControl_P_BackgroundImage",
																															null,
																															null 
																														};
		/// <summary>
		/// Enum-typed entries such as this one leave the default slot null instead of naming an
		/// enum member.
		/// </summary>
		internal static object[]														PropInfo_BorderStyle				= new object [] { 
																															Prop_BorderStyle, 
																															typeof( System.Windows.Forms.BorderStyle ), 
																															null, 
																															"LD_InboxControl_P_BorderStyle",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_Cursor						= new object [] { 
																															Prop_Cursor, 
																															typeof( System.Windows.Forms.Cursor ), 
																															null, 
																															"LD_InboxControl_P_Cursor",
																															null,
																															null 
																														};
		/// <summary>
		/// Font-typed entry. Like Cursor and Image it is a reference type, so the default slot is
		/// null.
		/// </summary>
		internal static object[]														PropInfo_Font						= new object [] { 
																															Prop_Font, 
																															typeof( System.Drawing.Font ), 
																															null, 
																															"LD_InboxControl_P_Font",
																															null,
																															null 
																														};
		/// <summary>
		/// Same color layout as BackColor, but without the OpaqueColors entry in the third slot.
		/// </summary>
		internal static object[]														PropInfo_ForeColor					= new object [] { 
																															Prop_ForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_ForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		// Behavior group
		internal static object[]														PropInfo_AutoArrange				= new object [] { 
																															Prop_AutoArrange, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_AutoArrange",
																															null,
																															null 
																														};
		/// <summary>
		/// The bool, int and enum entries from here on all use null in the third, fifth and sixth
		/// slots and differ only in name, type and description key.
		/// </summary>
		internal static object[]														PropInfo_FullRowSelect				= new object [] { 
																															Prop_FullRowSelect, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_FullRowSelect",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_HideSelection				= new object [] { 
																															Prop_HideSelection, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_HideSelection",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_HotTrack					= new object [] { 
																															Prop_HotTrack, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_HotTrack",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_HotTracking				= new object [] { 
																															Prop_HotTracking, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_HotTracking",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_HoverSelection				= new object [] { 
																															Prop_HoverSelection, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_HoverSelection",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_LabelEdit					= new object [] { 
																															Prop_LabelEdit, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_LabelEdit",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_LabelWrap					= new object [] { 
																															Prop_LabelWrap, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_LabelWrap",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_LinkBehavior				= new object [] { 
																															Prop_LinkBehavior, 
																															typeof( System.Windows.Forms.LinkBehavior ), 
																															null, 
																															"LD_InboxControl_P_LinkBehavior",
																															null,
																															null 
																														};
		/// <summary>
		/// Typed as System.Int32, which is the same type as the int keyword used by later entries.
		/// </summary>
		internal static object[]														PropInfo_MaxDropDownItems			= new object [] { 
																															Prop_MaxDropDownItems, 
																															typeof( System.Int32 ), 
																															null, 
																															"LD_InboxControl_P_MaxDropDownItems",
																															null,
																															null 
																														};
		/// <summary>
		/// Written as System.Boolean, which is the same type as bool elsewhere in this table.
		/// </summary>
		internal static object[]														PropInfo_Scrollable					= new object [] { 
																															Prop_Scrollable, 
																															typeof( System.Boolean ), 
																															null, 
																															"LD_InboxControl_P_Scrollable",
																															null,
																															null 
																														};
		// Data group
		internal static object[]														PropInfo_Format						= new object [] { 
																															Prop_Format, 
																															typeof( System.Windows.Forms.DateTimePickerFormat ), 
																															null, 
																															"LD_InboxControl_P_Format", 
																															null,
																															null 
																														};
		// Windows Style group
		internal static object[]														PropInfo_FlatStyle					= new object [] { 
																															Prop_FlatStyle, 
																															typeof( System.Windows.Forms.FlatStyle ), 
																															null, 
																															"LD_InboxControl_P_FlatStyle",
																															null,
																															null 
																														};
		// Others
		internal static object[]														PropInfo_IsSplitterFixed			= new object [] { 
																															Prop_IsSplitterFixed, 
																															typeof( bool  ) , 
																															null, 
																															"LD_InboxControl_P_IsSplitterFixed",
																															null,
																															null
																														};
		/// <summary>
		/// Splitter entries use System.Int32 for the increment and the width, and bool for
		/// IsSplitterFixed.
		/// </summary>
		internal static object[]														PropInfo_SplitterIncrement			= new object [] { 
																															Prop_SplitterIncrement, 
																															typeof( System.Int32  ) , 
																															null, 
																															"LD_InboxControl_P_SplitterIncrement",
																															null,
																															null
																														};
		internal static object[]														PropInfo_SplitterWidth				= new object [] { 
																															Prop_SplitterWidth, 
																															typeof( System.Int32  ) , 
																															null, 
																															"LD_InboxControl_P_SplitterWidth",
																															null,
																															null
																														};
		/// <summary>
		/// Icon-typed entry with null default.
		/// </summary>
		internal static object[]														PropInfo_Icon						= new object [] { 
																															Prop_Icon, 
																															typeof(System.Drawing.Icon) ,  
																															null, 
																															"LD_InboxControl_P_Icon",
																															null,
																															null
																														};
		/// <summary>
		/// Uses the literal "TextAlign" rather than the Prop_TextAlign constant. The value is the
		/// same, and the type here is ContentAlignment.
		/// </summary>
		internal static object[]														PropInfo_TextAlign					= new object [] { 
																															"TextAlign", 
																															typeof(System.Drawing.ContentAlignment) , 
																															null, 
																															"LD_InboxControl_P_TextAlign",
																															null,
																															null
																														};
		/// <summary>
		/// Same property name as PropInfo_TextAlign, but typed HorizontalAlignment and with its own
		/// description key. This lets one name describe two differently typed properties.
		/// </summary>
		internal static object[]														PropInfo_TextAlignTextBox			= new object [] { 
																															"TextAlign", 
																															typeof(System.Windows.Forms.HorizontalAlignment) , 
																															null, 
																															"LD_InboxControl_P_TextAlignTextBox",
																															null,
																															null
																														};

		/// <summary>
		/// The color entries from here to the Help group use Color.Empty as their default. Only
		/// some back colors carry OpaqueColors.
		/// </summary>
		internal static object[]														PropInfo_LineColor					= new object [] { 
																															Prop_LineColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_LineColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_DisabledLinkColor			= new object [] { 
																															Prop_DisabledLinkColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_DisabledLinkColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_LinkColor					= new object [] { 
																															Prop_LinkColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_LinkColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_VisitedLinkColor			= new object [] { 
																															Prop_VisitedLinkColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_VisitedLinkColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		/// <summary>
		/// ContentAlignment-typed like PropInfo_TextAlign, but with its own name and key.
		/// </summary>
		internal static object[]														PropInfo_ImageAlign					= new object [] { 
																															Prop_ImageAlign, 
																															typeof( System.Drawing.ContentAlignment ), 
																															null, 
																															"LD_InboxControl_P_ImageAlign",
																															null,
																															null
																														};
		internal static object[]														PropInfo_Image						= new object [] { 
																															Prop_Image, 
																															typeof( System.Drawing.Image ), 
																															null, 
																															"LD_InboxControl_P_Image",
																															null,
																															null
																														};
		/// <summary>
		/// LeftRightAlignment-typed entry for DropDownAlign with null default.
		/// </summary>
		internal static object[]														PropInfo_DropDownAlign				= new object [] { 
																															Prop_DropDownAlign, 
																															typeof( System.Windows.Forms.LeftRightAlignment ), 
																															null, 
																															"LD_InboxControl_P_DropDownAlign",
																															null,
																															null
																														};
		/// <summary>
		/// View-typed entry with null default.
		/// </summary>
		internal static object[]														PropInfo_View						= new object [] { 
																															Prop_View, 
																															typeof( System.Windows.Forms.View ), 
																															null, 
																															"LD_InboxControl_P_View",
																															null,
																															null
																														};
		internal static object[]														PropInfo_CalendarForeColor			= new object [] { 
																															Prop_CalendarForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_CalendarForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_CalendarTitleBackColor		= new object [] { 
																															Prop_CalendarTitleBackColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_CalendarTitleBackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_CalendarTitleForeColor		= new object [] { 
																															Prop_CalendarTitleForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_CalendarTitleForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_CalendarTrailingForeColor	= new object [] { 
																															Prop_CalendarTrailingForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_CalendarTrailingForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_CheckBoxes					= new object [] { 
																															Prop_CheckBoxes, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_CheckBoxes",
																															null,
																															null
																														};
		/// <summary>
		/// One of the four entries (with BackColorOpaque, HelpBackColor and ViewBackColor) that
		/// carry Converters.OpaqueColors. The matching fore colors use null there.
		/// </summary>
		internal static object[]														PropInfo_CommandsBackColor			= new object [] { 
																															Prop_CommandsBackColor, 
																															typeof( System.Drawing.Color ), 
																															Infragistics.Win.AppStyling.Definitions.Converters.OpaqueColors, 
																															"LD_InboxControl_P_CommandsBackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_CommandsForeColor			= new object [] { 
																															Prop_CommandsForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_CommandsForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		/// <summary>
		/// ColumnHeaderStyle-typed entry with null default.
		/// </summary>
		internal static object[]														PropInfo_HeaderStyle				= new object [] { 
																															Prop_HeaderStyle, 
																															typeof( System.Windows.Forms.ColumnHeaderStyle ), 
																															null, 
																															"LD_InboxControl_P_HeaderStyle",
																															null,
																															null
																														};
		/// <summary>
		/// Back color with OpaqueColors. HelpForeColor below leaves that slot null.
		/// </summary>
		internal static object[]														PropInfo_HelpBackColor				= new object [] { 
																															Prop_HelpBackColor, 
																															typeof( System.Drawing.Color ), 
																															Infragistics.Win.AppStyling.Definitions.Converters.OpaqueColors, 
																															"LD_InboxControl_P_HelpBackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_HelpForeColor				= new object [] { 
																															Prop_HelpForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_HelpForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_HelpVisible				= new object [] { 
																															Prop_HelpVisible, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_HelpVisible",
																															null,
																															null 
																														};
		/// <summary>
		/// Indent and ItemHeight are int entries with null defaults.
		/// </summary>
		internal static object[]														PropInfo_Indent						= new object [] { 
																															Prop_Indent, 
																															typeof( int ), 
																															null, 
																															"LD_InboxControl_P_Indent",
																															null,
																															null
																														};
		internal static object[]														PropInfo_ItemHeight					= new object [] { 
																															Prop_ItemHeight, 
																															typeof( int ), 
																															null, 
																															"LD_InboxControl_P_ItemHeight",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_ShowCheckBox				= new object [] { 
																															Prop_ShowCheckBox, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowCheckBox",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_ShowLines					= new object [] { 
																															Prop_ShowLines, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowLines",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_ShowPlusMinus				= new object [] { 
																															Prop_ShowPlusMinus, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowPlusMinus",
																															null,
																															null 
																														};
		internal static object[]														PropInfo_ShowRootLines				= new object [] { 
																															Prop_ShowRootLines, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowRootLines",
																															null,
																															null 
																														};

		// AppStyling enabled props
		internal static object[]														PropInfo_CommandsVisibleIfAvailable	= new object [] { 
																															Prop_CommandsVisibleIfAvailable, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_CommandsVisibleIfAvailable",
																															null,
																															null
																														};
		/// <summary>
		/// Start of the entries for the properties grouped as AppStyling enabled. The layout is the
		/// same six slots.
		/// </summary>
		internal static object[]														PropInfo_CalendarFont				= new object [] { 
																															Prop_CalendarFont, 
																															typeof( System.Drawing.Font ), 
																															null, 
																															"LD_InboxControl_P_CalendarFont",
																															null,
																															null
																														};
		internal static object[]														PropInfo_CalendarMonthBackground	= new object [] { 
																															Prop_CalendarMonthBackground, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_CalendarMonthBackground",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_ShowTodayCircle			= new object [] { 
																															Prop_ShowTodayCircle, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowTodayCircle",
																															null,
																															null
																														};
		internal static object[]														PropInfo_ShowWeekNumbers			= new object [] { 
																															Prop_ShowWeekNumbers, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowWeekNumbers",
																															null,
																															null
																														};
		/// <summary>
		/// The only String-typed entry. Its default slot is null, not an empty string.
		/// </summary>
		internal static object[]														PropInfo_CustomFormat				= new object [] { 
																															Prop_CustomFormat, 
																															typeof( System.String ), 
																															null, 
																															"LD_InboxControl_P_CustomFormat",
																															null,
																															null
																														};
		internal static object[]														PropInfo_ShowUpDown					= new object [] { 
																															Prop_ShowUpDown, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ShowUpDown",
																															null,
																															null
																														};
		/// <summary>
		/// Size-typed entry. Size is a value type, yet the default slot is still null, unlike the
		/// colors, which use Color.Empty.
		/// </summary>
		internal static object[]														PropInfo_Size						= new object [] { 
																															Prop_Size, 
																															typeof( System.Drawing.Size ), 
																															null, 
																															"LD_InboxControl_P_Size",
																															null,
																															null
																														};
		internal static object[]														PropInfo_TickFrequency				= new object [] { 
																															Prop_TickFrequency, 
																															typeof( int ), 
																															null, 
																															"LD_InboxControl_P_TickFrequency",
																															null,
																															null 
																														};
		/// <summary>
		/// TickStyle-typed entry with null default.
		/// </summary>
		internal static object[]														PropInfo_TickStyle					= new object [] { 
																															Prop_TickStyle, 
																															typeof( System.Windows.Forms.TickStyle ), 
																															null, 
																															"LD_InboxControl_P_TickStyle",
																															null,
																															null
																														};
		internal static object[]														PropInfo_TitleBackColor				= new object [] { 
																															Prop_TitleBackColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_TitleBackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_TitleForeColor				= new object [] { 
																															Prop_TitleForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_TitleForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		internal static object[]														PropInfo_ToolbarVisible				= new object [] { 
																															Prop_ToolbarVisible, 
																															typeof( bool ), 
																															null, 
																															"LD_InboxControl_P_ToolbarVisible",
																															null,
																															null
																														};
		internal static object[]														PropInfo_TrailingForeColor			= new object [] { 
																															Prop_TrailingForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_TrailingForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		/// <summary>
		/// Carries Converters.OpaqueColors like the other back-color entries. ViewForeColor below
		/// does not.
		/// </summary>
		internal static object[]														PropInfo_ViewBackColor				= new object [] { 
																															Prop_ViewBackColor, 
																															typeof( System.Drawing.Color ), 
																															Infragistics.Win.AppStyling.Definitions.Converters.OpaqueColors, 
																															"LD_InboxControl_P_ViewBackColor",
																															null,
																															System.Drawing.Color.Empty 
																														};
		/// <summary>
		/// Last entry in the table.
		/// </summary>
		internal static object[]														PropInfo_ViewForeColor				= new object [] { 
																															Prop_ViewForeColor, 
																															typeof( System.Drawing.Color ), 
																															null, 
																															"LD_InboxControl_P_ViewForeColor",
																															null,
																															System.Drawing.Color.Empty 
																														};


		#endregion Prop Infos
		#endregion Constants

		#region Constructor/Destructor


		/// <summary>
		/// Constructor
		/// </summary>
		public InboxControlStyler( )
		{
			// Validate the license now.
			//
			try
			{
				// Validates the license for this type and instance. A FileNotFoundException is
				// swallowed, which leaves _license null, and so Dispose and
				// IUltraLicensedComponent.License must cope with null. Other exceptions propagate
				// out of the constructor. The as cast also yields null if the returned license is
				// not an UltraLicense.
				this._license = LicenseManager.Validate(typeof(InboxControlStyler), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}

			// Subscribes to RoleSelectionUI.QueryComponentRole. Dispose removes the same handler,
			// so the subscription lasts for the component's lifetime.
			this.InitializeState( );
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public InboxControlStyler( System.ComponentModel.IContainer container ) : this( )
		{
			// Runs after the parameterless constructor via : this(), so license validation and the
			// event hookup have already happened.
			this._container = container;
			// A null container is accepted. The styler then simply is not owned by one.
			if ( this._container != null )
			{
				// Adding to the container makes it the owner, so disposing the container disposes
				// this styler as well.
				this._container.Add( this );
			}
		}

		/// <summary>
		/// Component Dispose
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed cleanup happens only on explicit disposal. Base disposal always runs.
			if (disposing)
			{			
				// Remove event handler
				RoleSelectionUI.QueryComponentRole -= new QueryComponentRoleEventHandler( this.OnQueryComponentRole );

				// Snapshot the keys first: SetStyleSettings(control, null) removes entries from
				// this same Hashtable, and changing it while enumerating Keys would throw
				// InvalidOperationException.
				ICollection controlList = this.StyleSettingsHashTable.Keys;
				// Array sized to the current entry count. With an empty table the loop below does
				// nothing.
				object[] controlArray = new object[ controlList.Count ];
				// Copies the keys into the array before any entry is removed.
				controlList.CopyTo( controlArray, 0 );
				// Walks the copied keys, so removals made inside the loop do not disturb the
				// iteration.
				for ( int i=0; i<controlArray.Length; i++ )
				{
					// Keys are always Control instances because InitializeStyleSettings takes a
					// Control. Passing null selects SetStyleSettings' detach path, which unhooks
					// events, removes the entry and disposes the settings object.
					this.SetStyleSettings( controlArray[i] as Control, null );
				}

				// Null when license validation threw FileNotFoundException or returned something
				// other than an UltraLicense.
				if (null != this._license)
					this._license.Dispose();
			}
			// Called after the controls are detached, whether or not disposing is true.
			base.Dispose( disposing );
		}
		#endregion Constructor/Destructor

		#region Properties

		#region --(Misc)

		#region About

		/// <summary>
		/// Design-only, hidden from code completion and never serialized. It shows up in the
		/// property grid, in parentheses, only to open AboutDialogEditor.
		/// </summary>
		[ DesignOnly(true) ]
		[ LocalizedCategory("LC_Design") ]
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		[ ParenthesizePropertyName(true) ]
		[ Editor( typeof(AboutDialogEditor), typeof(UITypeEditor) ) ]
       [ Infragistics.Shared.LocalizedDescription( "LD_InboxControlStyler_P_About" ) ]
		public object About
		{
			// Always returns null. The value is never used; the editor attribute supplies the
			// behavior.
			get{ return null; }
		}
		#endregion About

		#endregion --(Misc)

		#region --(AppStyling)

		/// <summary>
		/// Explicit implementation, so the license is reachable only through
		/// IUltraLicensedComponent.
		/// </summary>
		UltraLicense IUltraLicensedComponent.License
		{
			// May be null when validation in the constructor did not produce a license.
			get{ return this._license; }
		}

		#region ApplyAppStyling

		/// <summary>Specifies the <b>ComponentRole</b> settings associated with each of the <i>Inbox</i> controls (e.g. <see cref="System.Windows.Forms.Button"/>, <see cref="System.Windows.Forms.ListView"/>, &lt;etc.&gt;) at run-time</summary>
		[ LocalizedCategory("LC_Appearance") ]
       [ Infragistics.Shared.LocalizedDescription( "LD_InboxControlStyler_P_ApplyAppStyling" ) ]
		public ApplyAppStyling ApplyAppStyling
		{
			// Returns the stored value. The field starts at DEFAULT_APPLYAPPSTYLING.
			get { return this._applyAppStyling; }
			// No equality check here, unlike DefaultStyleSetName. Every assignment walks all
			// tracked settings objects.
			set 
			{ 
				// Stored before verification, because VerifyComponentRolesEnabled runs against
				// every tracked settings object after it.
				this._applyAppStyling = value;

				// Verify ComponentRole Enabled state
				this.VerifyComponentRolesEnabled();
			}
		}

		/// <summary>Returns true if an ApplyAppStyling value other than the default has been set.</summary>
		protected bool ShouldSerializeApplyAppStyling()
		{
			// Serialized only when the value differs from UseControlSettingAndDefaultToEnabled.
			return this._applyAppStyling != DEFAULT_APPLYAPPSTYLING;
		}

		/// <summary>Resets the ApplyAppStyling value to its default.</summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetApplyAppStyling()
		{
			// Writes the field directly rather than going through the property setter.
			this._applyAppStyling = DEFAULT_APPLYAPPSTYLING;
		}

		#endregion ApplyAppStyling

		#region DefaultStyleSetName

		/// <summary>
		/// Specifies the name of the StyleSet that will be applied to the each of the <i>Inbox</i> controls (e.g. <see cref="System.Windows.Forms.Button"/>, <see cref="System.Windows.Forms.ListView"/>, &lt;etc.). when running.
		/// </summary>
		[ LocalizedCategory("LC_Appearance") ]
       [ Infragistics.Shared.LocalizedDescription( "LD_InboxControlStyler_P_DefaultStyleSetName" ) ]
		public string DefaultStyleSetName
		{
			// Returns the stored name. It starts as DEFAULT_STYLESETNAME.
			get { return this._defaultStyleSetName; }
			// Setting the same value again is a no-op and skips the walk over the table.
			set 
			{ 
				// C# string != compares contents, so assigning an equal string built elsewhere
				// does not trigger verification.
				if ( this._defaultStyleSetName != value )
				{
					// Stored before VerifyComponentRolesStyleSetName, which runs on every tracked
					// settings object after it.
					this._defaultStyleSetName = value;

					// Verify ComponentRole StyleSetName
					this.VerifyComponentRolesStyleSetName();
				}
			}
		}

		/// <summary>Returns true if a DefaultStyleSetName value other than the default has been set.</summary>
		protected bool ShouldSerializeDefaultStyleSetName()
		{
			// Value comparison against DEFAULT_STYLESETNAME decides whether the designer writes
			// this property.
			return this._defaultStyleSetName != DEFAULT_STYLESETNAME;
		}

		/// <summary>Resets the DefaultStyleSetName value to its default.</summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetDefaultStyleSetName()
		{
			// Assigns the field directly, bypassing the setter's change check.
			this._defaultStyleSetName = DEFAULT_STYLESETNAME;
		}

		#endregion DefaultStyleSetName

		#endregion --(AppStyling)

		#endregion Properties

		#region Internal Members

		#region HostingForm

		/// <summary>
		/// Returns the Hosting Form for this component
		/// </summary>
		private Form HostingForm
		{
			// Scans the tracked controls for one whose type is tested against Form through Type
			// methods rather than is/as.
			get
			{
				// Hashtable enumeration order is not defined. If more than one tracked control
				// qualifies, which one is returned is not fixed.
				IDictionaryEnumerator inboxControlStyleSettingEnumerator = this.StyleSettingsHashTable.GetEnumerator( );
				// Walks every entry until a match. An empty table falls straight through to null.
				while ( inboxControlStyleSettingEnumerator.MoveNext( ) )
				{
					// Current of an IDictionaryEnumerator boxes a DictionaryEntry, which is
					// unboxed on the next line.
					object controlItem = inboxControlStyleSettingEnumerator.Current;
					// The value side of the entry. Keys are the controls themselves.
					InboxControlStyleSettings styleSettings = ((System.Collections.DictionaryEntry)(controlItem)).Value as InboxControlStyleSettings;
					// Skips entries whose settings object has no control attached.
					if ( styleSettings != null && styleSettings.Control != null )
					{
						// Runtime type of the tracked control, used in the Type tests below.
						Type controlType = styleSettings.Control.GetType();

						// Only call as and is operators direcly referring to the Form class
						// otherwise the compiler tries to load the Form assembly at runtime
						if ( controlType == typeof(Form) ||
							controlType.IsAssignableFrom(typeof(Form)) ||
							controlType.IsSubclassOf(typeof(Form)) )
								return styleSettings.Control as Form;
					}
				}

				// Null when the table is empty or no tracked control matches.
				return null;
			}
		}

		#endregion HostingForm

		#region StyleSettingsHashTable

		/// <summary>
		/// Lazily created map from each Control instance to its InboxControlStyleSettings. Every
		/// add goes through InitializeStyleSettings and every removal through SetStyleSettings, so
		/// these two keep event hookups and table contents in step.
		/// </summary>
		internal Hashtable StyleSettingsHashTable
		{
			// Never returns null. The table is created on first access.
			get
			{
				// Created on demand, so a styler that never tracks a control allocates no table.
				if( this._styleSettingsHashTable == null ) this._styleSettingsHashTable = new Hashtable( );
				// Returns the single shared table instance.
				return this._styleSettingsHashTable;
			}
		}

		#endregion StyleSettingsHashTable

		#region SubObjectPropChangeHandler

		/// <summary>
		/// Returns the event handler to use for sub objects
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			// Never returns null. The delegate is created on first access.
			get
			{
				// Cached once, so every settings object is subscribed with, and unsubscribed from,
				// this same delegate targeting OnSubObjectPropChanged.
				if( this._subObjectPropChangeHandler == null ) this._subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				// Later calls return the same cached delegate.
				return this._subObjectPropChangeHandler; 
			}
		}

		#endregion SubObjectPropChangeHandler

		#region IsDesignMode

		/// <summary>
		/// Returns whether we are in design mode or not
		/// </summary>
		internal bool IsDesignMode
		{
			// Read-only wrapper so internal callers can ask for design mode.
			get
			{
				// Reflects base.DesignMode.
				return base.DesignMode;
			}
		}


		#endregion IsDesignMode

		#endregion Internal Members

		#region Private/Protected Methods

		/// <summary>
		/// Sub Object Prop Changed callback
		/// </summary>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Forward on the notification...
			//
			this.NotifyPropChange( propChangeInfo.PropId, propChangeInfo );
		}

		/// <summary>
		/// Initializes member variables.
		/// </summary>
		private void InitializeState( )
		{
			// The only work done at construction beyond license checking. Settings objects are
			// created later, on demand.
			RoleSelectionUI.QueryComponentRole += new QueryComponentRoleEventHandler( this.OnQueryComponentRole );
		}

		/// <summary>
		/// Initializes the Style Settings object
		/// </summary>
		private void InitializeStyleSettings( InboxControlStyleSettings styleSettings, Control control )
		{
			// Back-references are set first so the settings object knows its control and styler
			// before any role is assigned below.
			styleSettings.Control = control;
			// Lets the settings object reach this styler.
			styleSettings.InboxControlStyler = this;
			// If the settings object is disposed elsewhere, OnSubObjectDisposed detaches it from
			// its control.
			styleSettings.SubObjectDisposed += new SubObjectDisposedEventHandler( this.OnSubObjectDisposed );
			// Property changes inside the settings object are re-raised by this styler through
			// OnSubObjectPropChanged.
			styleSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			// Hashtable.Add throws ArgumentException for a key already present. GetStyleSettings
			// checks Contains first, and SetStyleSettings removes any existing entry first, which
			// keeps this from firing.
			this.StyleSettingsHashTable.Add( control, styleSettings );

			// Listen for the control's disposal and remove the ss objects from the
			// hashtable right away.
			//
			control.Disposed += new EventHandler( this.OnControlDisposed );

			// Between BeginInit and EndInit the role is not assigned here. EndInit then visits
			// every entry and assigns roles once all settings have been loaded.
			if ( ! this._initializing )
				this.VerifyStyleSettingsComponentRole( styleSettings );
		}

		/// <summary>
		/// Called when an event handler needs to query a component role
		/// </summary>
		private void OnQueryComponentRole( object sender, QueryComponentRoleEventArgs e )
		{
			// Looks up the queried control in this styler's table. The Hashtable indexer yields
			// null for a control this styler does not track.
			InboxControlStyleSettings styleSettings = this.StyleSettingsHashTable[ e.Control ] as InboxControlStyleSettings;
			// Only sets e.ComponentRole when this styler owns the control. Otherwise the args are
			// left as they were for any other subscriber.
			if ( null != styleSettings )
				e.ComponentRole = styleSettings.ComponentRole;
		}

		/// <summary>
		/// Called when a SubObject of this object is disposed.
		/// </summary>
		private void OnSubObjectDisposed( SubObjectBase subObject )
		{
			// Reacts only to InboxControlStyleSettings objects, since that is the only type this
			// styler subscribes to.
			InboxControlStyleSettings styleSettings = subObject as InboxControlStyleSettings;
			// Detaches the disposed settings from its control, which removes the table entry and
			// the Disposed hookup. Settings with no control have no entry to remove.
			if ( null != styleSettings && styleSettings.Control != null )
				this.SetStyleSettings( styleSettings.Control, null );
		}

		/// <summary>
		/// Determines the appropriate RoleName based on the specific control
		/// </summary>
		/// <param name="control">Control (not null)</param>
		/// <returns>string representing the name of the role for the specified control.</returns>
		private string RoleNameFromControl( Control control )
		{
			// The control must not be null; GetType on null would throw NullReferenceException.
			Type controlType = control.GetType();

			// Index of the current Type slot. The role name sits at i + 1.
			int i = 0;
			// A null Type slot marks the end of the pair list.
			while ( InboxControlType_ComponentRoleNames[i] != null )
			{
				// Even slots always hold a Type, so this cast succeeds.
				Type baseType = InboxControlType_ComponentRoleNames[i] as Type;
				// Assignability, not exact type, is tested: a class derived from Button matches
				// the first pair and gets "Inbox Button". A LinkLabel is checked against Button,
				// CheckBox, ComboBox, DateTimePicker and GroupBox before matching at slot 10, so
				// it returns the string in slot 11.
				if ( baseType.IsAssignableFrom( controlType ) )
					return InboxControlType_ComponentRoleNames[i + 1] as string;

				// Moves to the next pair.
				i += 2;
			}

			// Test for Form, First, because it is derived from control
			//
			if ( typeof(Form).IsAssignableFrom( controlType ) )
			{
				// Reached for Form and its subclasses, including PrintPreviewDialog, since Form
				// does not derive from any type in the list.
				return "Inbox Form";
			}

			// Must be Control.
			//
			if ( typeof(Control).IsAssignableFrom( controlType ) )
			{
				// Fallback for any other Control not in the list, for example a SplitContainer,
				// which derives from ContainerControl.
				return "Inbox Control";
			}

			// Unknown type so return an empty string meaning we don't have a style role for this type.
			return string.Empty;
		}

		/// <summary>
		/// Verifies the Enabled states of the ComponentRoles
		/// </summary>
		private void VerifyComponentRolesEnabled()
		{
			// Visits every tracked settings object after ApplyAppStyling changes.
			IDictionaryEnumerator enumerator = this.StyleSettingsHashTable.GetEnumerator( );
			// The loop body must not add or remove table entries, or the enumerator would throw.
			while ( enumerator.MoveNext( ) )
			{
				// Boxed DictionaryEntry, unboxed on the next line.
				object styleSettingItem = enumerator.Current;
				// A non-settings value yields null through the as cast.
				InboxControlStyleSettings styleSettings = ((DictionaryEntry)styleSettingItem).Value as InboxControlStyleSettings;
				// Null values are skipped rather than faulting.
				if ( styleSettings == null )
					continue;
			
				// Verify the enabled state of the component role
				styleSettings.VerifyComponentRoleEnabled();
			}
		}

		/// <summary>
		/// Verifies the ComponentRole of a style setting object.
		/// </summary>
		/// <param name="styleSettings">Style settings to verify.</param>
		private void VerifyStyleSettingsComponentRole( InboxControlStyleSettings styleSettings )
		{
			// Already-initialized settings are left alone. This is what lets EndInit call this for
			// every entry without replacing roles that were assigned before BeginInit. A non-empty
			// role name then gets an InboxControlRole.
			if ( null == styleSettings || styleSettings.IsInitialized )
				return;

			// get the role name according to the control.
			//
			string roleName = this.RoleNameFromControl( styleSettings.Control );

			// always initialize the component role since we want to provide the
			// default stylsheet lookup.
			//
			if ( roleName != string.Empty )
				styleSettings.InitializeComponentRole( new InboxControlRole( styleSettings, roleName ) );
		}

		/// <summary>
		/// Verifies the StyleSetNames of the ComponentRoles
		/// </summary>
		private void VerifyComponentRolesStyleSetName()
		{
			// Visits every tracked settings object after DefaultStyleSetName changes. Entries must
			// not be added or removed during the walk.
			IDictionaryEnumerator enumerator = this.StyleSettingsHashTable.GetEnumerator( );
			while ( enumerator.MoveNext( ) )
			{
				// Boxed DictionaryEntry from the enumerator.
				object styleSettingItem = enumerator.Current;
				// The value side of the entry, cast to the settings type.
				InboxControlStyleSettings styleSettings = ((DictionaryEntry)styleSettingItem).Value as InboxControlStyleSettings;
				// Skips null values.
				if ( styleSettings == null )
					continue;

				// Verify the StyleSetName of the Component Role
				styleSettings.VerifyComponentRoleStyleSetName();
			}
		}
		#endregion Private/Protected Methods

		#region Internal Methods

		/// <summary>
		/// Callback from the style settings to notify the appearance processor that
		/// the component role has changed.
		/// </summary>
		/// <param name="controlStyleSettings"></param>
		internal void OnComponentRoleStyleChanged( InboxControlStyleSettings controlStyleSettings )
		{
		}
		#endregion Internal Methods

		#region Methods

		#region --(IExtenderProvider)

		/// <summary>
		/// Property: Returns
		/// {true|false} indicating if the current IExtenderProvider supports this IExtenderProvider
		/// </summary>
		bool IExtenderProvider.CanExtend( object extendee )
		{
			// Limit the amount of extended properties being added.
		    if (extendee is UltraControlBase ||
				extendee is UltraComponentBase ||
				extendee is ISupportAppStyling)
				return false;

			// Scroll bars and progress bars never receive the StyleSettings property, even though
			// they are Controls.
			if ( 
				extendee is ScrollBar ||
				extendee is ProgressBar)
				return false;


			// Controls implementing IEmbeddedControl are excluded as well.
			if ( 
				extendee is IEmbeddedControl)
				return false;
			
			

			// Only Controls remain eligible. Plain components are rejected here.
			if ( ! ( extendee is Control ) )
				return false;
			
			
			// A UserControl or Form qualifies at design time only when it is the root being
			// designed. For example, a UserControl placed on a form in the designer is rejected,
			// while the form itself is accepted.
			if ( extendee is UserControl || 
				 extendee is Form)
			{
                // PrintPreviewDialog derives from Form but is accepted even when it is not the
                // designer root.
                if (extendee is System.Windows.Forms.PrintPreviewDialog)
                    return true;
                else
                {
				    // With no designer host available, host is null and every UserControl and Form
				    // passes. SetStyleSettings and GetStyleSettings therefore accept such controls
				    // wherever no designer host is found.
				    IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
				    // No host means the root check is skipped entirely.
				    if ( host != null )
				    {
					    // Reference comparison with the root component being designed.
					    if ( host.RootComponent != extendee )
						    return false;
				    }
                }
			}
	
			// Everything that reached this point is a Control that survived each exclusion above.
			return true;
		}

		#endregion --(IExtenderProvider)

		#region --(ControlStyleSettings)

		#region GetStyleSettings

		/// <summary>
		/// Method for getting the StyleSettings object that provides any application style overrides for the specified control.
		/// </summary>
		/// <seealso cref="ISupportAppStyling"/>
		[ DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) ]
		 public InboxControlStyleSettings GetStyleSettings( Control control )
		{
			// Controls this styler cannot extend, such as a ScrollBar, get null and no table
			// entry.
			if ( ! ((IExtenderProvider)this).CanExtend( control ) )
				return null;

			// Reading has a side effect: the first Get for a control creates a settings object,
			// adds it to the table, hooks the control's Disposed event and, outside
			// BeginInit/EndInit, assigns its role.
			if ( ! this.StyleSettingsHashTable.Contains( control ) )
				this.InitializeStyleSettings( new InboxControlStyleSettings(), control );

			// Always present at this point because of the creation step above.
			return this.StyleSettingsHashTable[ control ] as InboxControlStyleSettings;
		}
		#endregion GetStyleSettings

		#region SetStyleSettings

		/// <summary>
		/// Sets the StyleSettings for a control.
		/// </summary>
		public void SetStyleSettings( Control control, InboxControlStyleSettings styleSettings )
		{
			// Unlike ShouldSerializeStyleSettings and ResetStyleSettings, which return quietly on
			// null, this method throws.
			if ( control == null )
				throw new ArgumentNullException( "control" );

			// Controls that CanExtend rejects are ignored without error, so nothing is attached or
			// detached for them.
			if ( ! ((IExtenderProvider)this).CanExtend( control ) )
				return;

			// A settings object may be bound to only one control of one styler. Passing one bound
			// elsewhere throws, while passing an object already bound to this same control and
			// styler is allowed.
			if ( styleSettings != null && styleSettings.Control != null )
				if ( styleSettings.InboxControlStyler != this || styleSettings.Control != control )
					throw new ArgumentException( Infragistics.Shared.SR.GetString("StyleSettingsAlreadyUsed") );

			// The incoming object is checked by VerifyNotDisposed before anything in the table is
			// touched.
			if ( styleSettings != null )
				styleSettings.VerifyNotDisposed();

			// Replace/detach path. For example, Set(button, B) while A is tracked unhooks A,
			// removes it, unhooks button.Disposed and disposes A, then attaches B. Set(button,
			// null) does the same but attaches nothing.
			if (this.StyleSettingsHashTable.ContainsKey( control ))
			{
				// The object currently stored for this control.
				InboxControlStyleSettings currentStyleSettings = this.StyleSettingsHashTable[ control ] as InboxControlStyleSettings;

				// Re-setting the same object returns early, which also avoids disposing the object
				// that is meant to stay attached.
				if (currentStyleSettings == styleSettings)
					return;

				// Unhooked before Dispose below, so disposing the old object does not call back
				// into OnSubObjectDisposed and re-enter this method.
				currentStyleSettings.SubObjectDisposed -= new SubObjectDisposedEventHandler( this.OnSubObjectDisposed );
				// Uses the cached handler, matching the one added in InitializeStyleSettings.
				currentStyleSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				// Removed before disposal, so the table never holds a disposed settings object.
				this.StyleSettingsHashTable.Remove( control );

				// We are listening to the control's disposed event in InitializedStyleSettings.
				// Have to unhook from it when removing the style settings from the hash table.
				//
				control.Disposed -= new EventHandler( this.OnControlDisposed );


				// The old settings object is owned by this styler, so it is disposed once it has
				// been replaced or cleared.
				currentStyleSettings.Dispose();
				}

			
			// Null means detach only.
			if ( styleSettings != null )
			{
				// Adds the new entry. The removal above guarantees the key is absent, so
				// Hashtable.Add does not throw.
				this.InitializeStyleSettings( styleSettings, control );
			}
		}

		#endregion SetStyleSettings
		#region ShouldSerializeStyleSettings

		/// <summary>
		/// Returns if Property should be serialized<n/>
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public bool ShouldSerializeStyleSettings( Control control )
		{
			// A null control is never serialized.
			if ( control == null )
				return false;

			// Checks Contains instead of calling GetStyleSettings, so asking about serialization
			// never creates an entry.
			if ( ! this.StyleSettingsHashTable.Contains( control ) )
				return false;

			// Fetches the tracked object for this control.
			InboxControlStyleSettings controlStyleSettings = this.StyleSettingsHashTable[ control ] as InboxControlStyleSettings;
			// Guards against a null value in the table.
			if ( controlStyleSettings == null )
				return false;

			// The settings object decides whether it holds anything worth serializing.
			return controlStyleSettings.ShouldSerialize( );
		}

		#endregion ShouldSerializeStyleSettings
		#region ResetStyleSettings

		/// <summary>
		/// Resets the Property method
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Never) ]
		public void ResetStyleSettings( Control control )
		{
			// Null controls are ignored rather than rejected.
			if ( control == null )
				return;

			// Untracked controls have nothing to reset, and no entry is created for them.
			if ( ! this.StyleSettingsHashTable.Contains( control ) )
				return;

			// Fetches the tracked object for this control.
			InboxControlStyleSettings controlStyleSettings = this.StyleSettingsHashTable[ control ] as InboxControlStyleSettings;
			// Guards against a null value in the table.
			if ( controlStyleSettings == null )
				return;

			// Resets the existing object in place. The table entry and event hookups stay as they
			// are.
			controlStyleSettings.Reset( );
		}

		#endregion ResetStyleSettings
		#endregion --(ControlStyleSettings)

		#region --(ISupportInitialize)

		/// <summary>
		/// Invoked to begin an initialization operation.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.BeginInit( )
		{
			// While set, InitializeStyleSettings skips role assignment, so settings attached
			// during loading wait for EndInit.
			this._initializing = true;
		}

		/// <summary>
		/// Invoked to end an initialization operation.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.EndInit( )
		{
			// Cleared first, so settings attached from here on get their roles immediately in
			// InitializeStyleSettings.
			this._initializing = false;

			// Verify all style settings.
			//
			IDictionaryEnumerator enumerator = this.StyleSettingsHashTable.GetEnumerator( );
			// Visits every entry, including ones attached before BeginInit. Those are skipped by
			// the IsInitialized check in VerifyStyleSettingsComponentRole.
			while ( enumerator.MoveNext( ) )
			{
				// Boxed DictionaryEntry from the enumerator.
				object styleSettingItem = enumerator.Current;
				// May be null when the value is not a settings object. The verify call below
				// returns early for null.
				InboxControlStyleSettings styleSettings = ((DictionaryEntry)styleSettingItem).Value as InboxControlStyleSettings;
				// Must not add or remove table entries, because the enumerator is still open.
				this.VerifyStyleSettingsComponentRole( styleSettings );
			}
		}

		#endregion --(ISupportInitialize)

		#endregion Methods

		#region Event Handlers

		/// <summary>
		/// Hooked in InitializeStyleSettings and unhooked in SetStyleSettings, so it fires only for
		/// controls still tracked.
		/// </summary>
		private void OnControlDisposed( object sender, EventArgs e )
		{
			// Sender is the disposed control. Detaching it unhooks events, drops its table entry
			// and disposes its settings.
			this.SetStyleSettings( (Control)sender, null );
		}

		#endregion Event Handlers

		#region Private Members

		#region --(AppStyling)

		/// <summary>
		/// Null until the constructor's validation succeeds. It stays null if validation threw
		/// FileNotFoundException.
		/// </summary>
		private Infragistics.Shared.UltraLicense _license = null;

		/// <summary>
		/// Backing field for ApplyAppStyling.
		/// </summary>
		private ApplyAppStyling												_applyAppStyling			= DEFAULT_APPLYAPPSTYLING;
		/// <summary>
		/// Backing field for DefaultStyleSetName.
		/// </summary>
		private string														_defaultStyleSetName		= DEFAULT_STYLESETNAME;

		#endregion --(AppStyling)

		// Misc Members
		private System.ComponentModel.IContainer							_container					= null;
				
		// Style Settings hash table holding the ss/control key/value pairs
		//
		private System.Collections.Hashtable								_styleSettingsHashTable		= null;

		// Sub Object Prop Change event handler
		private Infragistics.Shared.SubObjectPropChangeEventHandler			_subObjectPropChangeHandler	= null;

		// Initialization Flag
		//
		private bool														_initializing				= false;
		#endregion Private Members
	}
}

/*
 * Builds the styling catalogue that AssemblyStyleInfo exposes, in three parts. GetRoles returns
 * named UI roles, each with a parent role name, the RoleState flags it accepts and the role
 * properties it supports. GetSharedObjects returns definitions for editor, renderer and look
 * types, with their custom properties and the roles or other shared objects they relate to.
 * GetComponents returns definitions for controls, including a set of standard Windows Forms
 * controls. Each of the three Get methods fills a new ArrayList and copies it into a typed array,
 * so every call builds new definition objects and nothing is kept between calls. The lists refer
 * to each other only through name strings, so renaming a role means updating every string that
 * mentions it, and CreateCustomProperties turns six-slot object arrays into AppStyleProperty
 * objects for both shared objects and components.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.AppStyling.Internal
{
	/// <summary>
	/// Provides style information for this Windows control assembly.
	/// </summary>
	public class WinAssemblyStyleInfo : AssemblyStyleInfo
	{
		#region Constants

		/// <summary>
		/// Slot positions within each per-property object array that CreateCustomProperties reads;
		/// slot 0 holds the property name as a string.
		/// </summary>
		private const int PropName = 0;
		/// <summary>
		/// Slot 1 holds the property's System.Type, which is passed to the AppStyleProperty
		/// constructor next to the name.
		/// </summary>
		private const int PropType = 1;
		/// <summary>
		/// Slot 2 holds an AppStylePropertyConverter or null; every row written out in this file
		/// passes null here.
		/// </summary>
		private const int Converter = 2;
		/// <summary>
		/// Slot 3 holds a resource key rather than display text; CreateCustomProperties resolves it
		/// through Shared.SR.GetString and skips the lookup when the slot is null.
		/// </summary>
		private const int Desc = 3;
		/// <summary>
		/// Slot 4 holds a ValueConstraint or null; among the rows written here, only SegmentWidth
		/// and the two minimum thumb sizes set one.
		/// </summary>
		private const int Constraint = 4;
		/// <summary>
		/// Slot 5 holds the boxed default value, which may itself be null, as it is for every image
		/// property here.
		/// </summary>
		private const int DefaultValue = 5;

		#endregion Constants

		#region Methods

		#region GetRoles

		/// <summary>
		/// <see cref="AssemblyStyleInfo.GetRoles"/>
		/// </summary>
		public override UIRoleDefinition[] GetRoles()
		{
			// Collects role definitions in the order they are added, and the conversion at the end
			// keeps that order. Because a new list is made on every call, callers get fresh
			// definition objects each time.
			ArrayList listUIRoleDefinition = new ArrayList();

			#region Base

			// Root of the role tree: its parent is null, and every other role added below reaches
			// Base through its chain of parent names. This overload takes supported role
			// properties but no RoleState flags, and it enables both BorderStyle and ButtonStyle.
			// In this list each parent is added before any role that names it.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Base",
				null,
				SupportedRoleProperties.BorderStyle | 
				SupportedRoleProperties.ButtonStyle));

			#endregion Base

			#region Cell

			// Cell, Header, Row and the splitter roles use the two-argument overload. They give
			// only a name and the parent Base, with no states or role properties passed
			// explicitly.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Cell",
				"Base"));

			#endregion Cell

			#region Header

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Header",
				"Base"));

			#endregion Header

			#region Row

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Row",
				"Base"));

			#endregion Row

			#region SplitBox

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("SplitBox", 
				"Base"));

			#endregion SplitBox

			#region SplitterBar

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("SplitterBar",
				"Base"));

			#endregion SplitterBar

			#region SplitterBarIntersection

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("SplitterBarIntersection",
				"Base"));

			#endregion SplitterBarIntersection

			#region ControlArea

			// ControlArea is named as parent by EditorControl, which is in turn the parent of the
			// UltraProgressBar role, so this entry heads a three-level branch.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ControlArea",
				"Base"));

			#endregion ControlArea

			#region Button

			// Button is the common parent for DropDownButton, InkEditorPopupButton, ToggleButton,
			// SpinButton, EditorButton, ScrollBarButton and TabButton. Its states are Normal, Hot,
			// Pressed and CheckedNormal, without Disabled. Most of its descendants list Disabled
			// in place of CheckedNormal.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Button",
				"Base",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.CheckedNormal,
				SupportedRoleProperties.ButtonStyle));

			#endregion Button

			#region ToolTip

			// All four tooltip roles accept only the Normal state and pass
			// SupportedRoleProperties.None, so none of them enables border or button style.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ToolTip",
				"Base",
				RoleState.Normal,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));


			// ToolTipTitle hangs directly from Base and not from ToolTip. The title and body roles
			// therefore form two separate branches, each with its own balloon child.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ToolTipTitle",
				"Base",
				RoleState.Normal,
				SupportedRoleProperties.None));

			// Each balloon variant branches from its non-balloon counterpart: ToolTipBalloon from
			// ToolTip here, and ToolTipBalloonTitle from ToolTipTitle just below. The ToolTip
			// shared object lists all four names.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ToolTipBalloon",
				"ToolTip",
				RoleState.Normal,
				SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ToolTipBalloonTitle",
				"ToolTipTitle",
				RoleState.Normal,
				SupportedRoleProperties.None));

			#endregion ToolTip

			#region ProgressBarFill 

			// ProgressBarFill is the only role that the ProgressBarEditor shared object passes to
			// its constructor in GetSharedObjects.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ProgressBarFill",
				"Base"));

			#endregion ProgressBarFill

			#region MaskLiteralChar

			// MaskLiteralChar and MaskPromptChar are both listed in the RelatedRoles of the
			// EditorWithMask shared object.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("MaskLiteralChar",
				"Base"));

			#endregion MaskLiteralChar

			#region MaskPromptChar

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("MaskPromptChar",
				"Base"));

			#endregion MaskPromptChar

			#region Editor

			// Editor passes default(RoleState), the zero value of the flags enum, so no state flag
			// is set explicitly. CheckEditorBase further down names Editor as its parent.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Editor",
				"Base",
				default(RoleState)));

			#endregion Editor

			#region EditorControl

			// EditorControl accepts only Normal and sits under ControlArea rather than directly
			// under Base.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("EditorControl",
				"ControlArea",
				RoleState.Normal));

			#endregion EditorControl

			#region NullText

			// NullText is listed by both the EditorWithMask and the EditorWithText shared objects.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("NullText",
				"Base"));

			#endregion NullText

			#region DotNetMonthDropDown

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("DotNetMonthDropDown",
				"Base"));

			#endregion DotNetMonthDropDown

			#region ComboValueListDropDown

			// ComboValueListDropDown is one of the two roles listed by the EditorWithCombo shared
			// object.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ComboValueListDropDown",
				"Base"));

			#endregion ComboValueListDropDown

			#region ValueList

			// This role shares its name, ValueList, with a shared object defined in
			// GetSharedObjects, and that shared object lists this role and ValueListItem.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ValueList",
				"Base"));

			#endregion ValueList

			#region ValueListItem

			// ValueListItem accepts only Normal and Focused.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ValueListItem",
				"Base",
				RoleState.Normal | 
				RoleState.Focused));

			#endregion ValueListItem

			#region EditorButton

			// DropDownButton derives from Button but lists Disabled where Button has
			// CheckedNormal. ComboDropDownButton and DropDownEditorButton both name it as their
			// parent. ColorPickerEditor and DateTimeEditor relate to it directly.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("DropDownButton",
				"Button",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				SupportedRoleProperties.ButtonStyle));

			// ComboDropDownButton repeats its parent's four states and ButtonStyle, and the
			// EditorWithCombo shared object lists it.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ComboDropDownButton",
				"DropDownButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				SupportedRoleProperties.ButtonStyle));

			// InkEditorPopupButton sits directly under Button with the same four states and
			// ButtonStyle as DropDownButton.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("InkEditorPopupButton",
				"Button",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				SupportedRoleProperties.ButtonStyle));

			#endregion EditorButton

			#region Link

			// Link is the only role in this method with the Visited state, which it lists next to
			// Normal, Hot, Pressed and Disabled. The FormattedLinkEditor shared object lists it.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("Link",
				"Base",
				RoleState.Normal | 
				RoleState.Visited | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion Link
		
			#region CheckEditor

			// CheckEditorBase groups the check editor roles under Editor with five states:
			// CheckedIndeterminate, CheckedNormal, Normal, Hot and Focused. CheckEditor and
			// CheckEditorWithButton repeat the same five states beneath it.
			listUIRoleDefinition.Add(new UIRoleDefinition("CheckEditorBase",
				"Editor",
				RoleState.CheckedIndeterminate | 
				RoleState.CheckedNormal | 
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Focused));

			listUIRoleDefinition.Add(new UIRoleDefinition("CheckEditor",
				"CheckEditorBase",
				RoleState.CheckedIndeterminate | 
				RoleState.CheckedNormal | 
				RoleState.Normal | 
				RoleState.Hot | RoleState.Focused));

			listUIRoleDefinition.Add(new UIRoleDefinition("CheckEditorWithButton",
				"CheckEditorBase",
				RoleState.CheckedIndeterminate | 
				RoleState.CheckedNormal | 
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Focused));

			// ToggleButton accepts only Normal. Its two children, CheckEditorCustomToggleButton
			// here and StateEditorButton further down, each list a wider set of states than it
			// does.
			listUIRoleDefinition.Add(new UIRoleDefinition("ToggleButton",
				"Button",
				RoleState.Normal));

			// Takes the same five check states as CheckEditorBase, but inherits through
			// ToggleButton and Button instead of through Editor.
			listUIRoleDefinition.Add(new UIRoleDefinition("CheckEditorCustomToggleButton",
				"ToggleButton",
				RoleState.CheckedIndeterminate | 
				RoleState.CheckedNormal | 
				RoleState.Normal | 
				RoleState.Hot |
				RoleState.Focused));

			#endregion CheckEditor

			#region OptionSetEditorItem

			// OptionSetEditorItem lists CheckedNormal and Hot but not Normal, and the
			// OptionSetEditor shared object names it.
			listUIRoleDefinition.Add(new UIRoleDefinition("OptionSetEditorItem",
				"Base",
				RoleState.CheckedNormal | RoleState.Hot));

			#endregion OptionSetEditorItem

			#region SpinButtonHorizontal

			// SpinButton is the root of both spin branches and also the parent of
			// SpinEditorButton. The horizontal branch splits into Left (previous item, previous
			// page, minimum value) and Right (next item, next page, maximum value). The vertical
			// branch mirrors this with Up and Down.
			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButton",
				"Button",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.ButtonStyle));


			// The orientation and direction spin roles use the overload without a
			// SupportedRoleProperties argument, whereas SpinButton itself passes ButtonStyle. All
			// of them keep the same four states.
			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonHorizontal",
				"SpinButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));


			// SpinButtonLeft is the parent of the three horizontal leaves for moving backward:
			// previous item, previous page and minimum value.
			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonLeft",
				"SpinButtonHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonLeftPrevItem",
				"SpinButtonLeft",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonLeftPrevPage",
				"SpinButtonLeft",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonLeftMinValue",
				"SpinButtonLeft",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			// SpinButtonRight is the parent of the three horizontal leaves for moving forward:
			// next item, next page and maximum value.
			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonRight",
				"SpinButtonHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonRightNextItem",
				"SpinButtonRight",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonRightNextPage",
				"SpinButtonRight",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonRightMaxValue",
				"SpinButtonRight",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion SpinButtonHorizontal

			#region SpinButtonVertical

			// The vertical branch repeats the horizontal layout. Up holds PrevItem, PrevPage and
			// MinValue, and Down holds NextItem, NextPage and MaxValue. These six vertical leaf
			// names are the ones that EditorWithText, FormattedLinkEditor and DateTimeEditor list.
			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonVertical",
				"SpinButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));


			// EditorWithMask lists SpinButtonUp and SpinButtonDown themselves rather than the leaf
			// roles beneath them.
			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonUp",
				"SpinButtonVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonUpPrevItem",
				"SpinButtonUp",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonUpPrevPage",
				"SpinButtonUp",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonUpMinValue",
				"SpinButtonUp",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonDown",
				"SpinButtonVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonDownNextItem",
				"SpinButtonDown",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonDownNextPage",
				"SpinButtonDown",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinButtonDownMaxValue",
				"SpinButtonDown",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion SpinButtonVertical

			#region EditorButton

			// The editor button roles all carry ButtonStyle and the four Normal, Hot, Pressed,
			// Disabled-style states, but each picks its own parent. EditorButton and
			// AutoRepeatEditorButton reach Button through EditorButton, DropDownEditorButton
			// through DropDownButton, SpinEditorButton through SpinButton, and StateEditorButton
			// through ToggleButton.
			listUIRoleDefinition.Add(new UIRoleDefinition("EditorButton",
				"Button",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.ButtonStyle));

			listUIRoleDefinition.Add(new UIRoleDefinition("DropDownEditorButton",
				"DropDownButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				SupportedRoleProperties.ButtonStyle));

			listUIRoleDefinition.Add(new UIRoleDefinition("AutoRepeatEditorButton",
				"EditorButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				SupportedRoleProperties.ButtonStyle));

			listUIRoleDefinition.Add(new UIRoleDefinition("SpinEditorButton",
				"SpinButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				SupportedRoleProperties.ButtonStyle));

			// StateEditorButton lists CheckedNormal where its siblings list Disabled, so its state
			// set matches Button's.
			listUIRoleDefinition.Add(new UIRoleDefinition("StateEditorButton",
				"ToggleButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.CheckedNormal,
				SupportedRoleProperties.ButtonStyle));

			#endregion EditorButton

			#region ExpansionIndicator

			// ExpansionIndicator supports only Normal and Hot, and it enables BorderStyle rather
			// than ButtonStyle.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ExpansionIndicator",
				"Base",
				RoleState.Normal | 
				RoleState.Hot,
				SupportedRoleProperties.BorderStyle));

			#endregion ExpansionIndicator

			#region UltraProgressBar

			// Uses the overload that takes role properties but no states. Its name matches the
			// UltraProgressBar component in GetComponents, whose RelatedRoles lists this role.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("UltraProgressBar",
				"EditorControl",
				SupportedRoleProperties.BorderStyle));

			#endregion UltraProgressBar

			#region ScrollBar

			// ScrollBarIntersection is a direct child of Base and is the first name in the role
			// list of the ScrollBar shared object.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ScrollBarIntersection",
				"Base"));

			#region ScrollBar General

			// Besides the intersection, ScrollBar, ScrollBarTrack and ScrollBarTrackSection are
			// the direct Base children of the scroll bar roles. Of these, only
			// ScrollBarTrackSection lists states.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ScrollBar",
				"Base"));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ScrollBarTrack",
				"Base"));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("ScrollBarTrackSection",
				"Base",				
				RoleState.Normal |
				RoleState.Hot |
				RoleState.Pressed |
				RoleState.Disabled));

			#region ScrollBarButton

			// ScrollBarButton descends from Button, not from ScrollBar. The thumb, arrow and
			// min/max roles therefore sit in the button branch, while the bar and track roles sit
			// in the ScrollBar and ScrollBarTrack branches.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarButton",
				"Button",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.ButtonStyle));

			// The horizontal and vertical bar roles give only a name and the parent ScrollBar.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarHorizontal",
				"ScrollBar"));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarVertical",
				"ScrollBar"));

			#endregion ScrollBarButton

			#region ScrollBarMinMax

			// ScrollBarMinMax, ScrollBarArrow and ScrollBarThumb are the three children of
			// ScrollBarButton, and each later splits by orientation.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMinMax",
				"ScrollBarButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));


			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrow",
				"ScrollBarButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarThumb",
				"ScrollBarButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));


			// Track orientation roles give only a name and the parent ScrollBarTrack, with no
			// states.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackHorizontal",
				"ScrollBarTrack"));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackVertical",
				"ScrollBarTrack"));

			// Track sections split first by orientation and then by side: Left and Right under the
			// horizontal role, and Top and Bottom under the vertical one. All of them keep the
			// four states of ScrollBarTrackSection.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackSectionHorizontal",
				"ScrollBarTrackSection",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackSectionVertical",
				"ScrollBarTrackSection",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackSectionLeft",
				"ScrollBarTrackSectionHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackSectionRight",
				"ScrollBarTrackSectionHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackSectionTop",
				"ScrollBarTrackSectionVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarTrackSectionBottom",
				"ScrollBarTrackSectionVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			// Thumb orientation roles are the thumb leaves that the ScrollBar shared object names.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarThumbHorizontal",
				"ScrollBarThumb",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarThumbVertical",
				"ScrollBarThumb",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#region ScrollBarMinMaxHorizontal

			// Min/max buttons split by orientation, and each orientation then splits into a Min
			// and a Max button role.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMinMaxHorizontal",
				"ScrollBarMinMax",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMinButtonHorizontal",
				"ScrollBarMinMaxHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMaxButtonHorizontal",
				"ScrollBarMinMaxHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion ScrollBarMinMaxHorizontal

			#region ScrollBarMinMaxVertical

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMinMaxVertical",
				"ScrollBarMinMax",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMinButtonVertical",
				"ScrollBarMinMaxVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarMaxButtonVertical",
				"ScrollBarMinMaxVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion ScrollBarMinMaxVertical

			#region ScrollBarArrowHorizontal

			// Arrows split by orientation, then into Left and Right under horizontal and Up and
			// Down under vertical; the ScrollBar shared object lists all four direction leaves.
			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrowHorizontal",
				"ScrollBarArrow",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrowLeft",
				"ScrollBarArrowHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrowRight",
				"ScrollBarArrowHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion ScrollBarArrowHorizontal

			#region ScrollBarArrowVertical

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrowVertical",
				"ScrollBarArrow",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrowUp",
				"ScrollBarArrowVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			listUIRoleDefinition.Add(new UIRoleDefinition("ScrollBarArrowDown",
				"ScrollBarArrowVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled));

			#endregion ScrollBarArrowVertical

			#endregion ScrollBarMinMax

			#endregion ScrollBar General

			#endregion ScrollBar

			#region TabItem

			// TabItem and all six of its horizontal and vertical descendants list the same five
			// states and pass SupportedRoleProperties.None. The states are Normal, Hot,
			// CheckedNormal, Focused and Disabled.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItem",
				"Base",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			#region TabItemHorizontal

			// The horizontal branch splits into Top and Bottom, and the vertical branch further
			// down splits into Left and Right.
			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItemHorizontal",
				"TabItem",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItemHorizontalTop",
				"TabItemHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItemHorizontalBottom",
				"TabItemHorizontal",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			#endregion TabItemHorizontal

			#region TabItemVertical

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItemVertical",
				"TabItem",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItemVerticalLeft",
				"TabItemVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new Infragistics.Win.AppStyling.Definitions.UIRoleDefinition("TabItemVerticalRight",
				"TabItemVertical",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.CheckedNormal | 
				RoleState.Focused | 
				RoleState.Disabled,
				SupportedRoleProperties.None));

			#endregion TabItemVertical

			#region TabItemArea

			// TabItemArea is a separate Base child, not part of the TabItem tree, and its
			// orientation and side roles give only a name and parent.
			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemArea",
				"Base"));

			#region TabItemAreaVertical

			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemAreaVertical",
				"TabItemArea"));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemAreaVerticalLeft",
				"TabItemAreaVertical"));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemAreaVerticalRight",
				"TabItemAreaVertical"));

			#endregion TabItemAreaVertical

			#region TabItemAreaHorizontal

			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemAreaHorizontal",
				"TabItemArea"));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemAreaHorizontalTop",
				"TabItemAreaHorizontal"));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabItemAreaHorizontalBottom",
				"TabItemAreaHorizontal"));

			#endregion TabItemAreaHorizontal

			#endregion TabItemArea

			#region TabClientArea

			// TabClientArea is another Base child, with one vertical and one horizontal child that
			// take only a name and parent.
			listUIRoleDefinition.Add(new UIRoleDefinition("TabClientArea",
				"Base"));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabClientAreaVertical",
				"TabClientArea"));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabClientAreaHorizontal",
				"TabClientArea"));

			#endregion TabClientArea

			#region TabButton

			// TabButton and its close and list children derive from Button but explicitly pass
			// SupportedRoleProperties.None rather than ButtonStyle.
			listUIRoleDefinition.Add(new UIRoleDefinition("TabButton",
				"Button",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabCloseButton",
				"TabButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			listUIRoleDefinition.Add(new UIRoleDefinition("TabListButton",
				"TabButton",
				RoleState.Normal | 
				RoleState.Hot | 
				RoleState.Pressed | 
				RoleState.Disabled,
				Infragistics.Win.AppStyling.Definitions.SupportedRoleProperties.None));

			#endregion TabButton

			#endregion TabItem

			// ArrayList.ToArray(Type) returns a System.Array, so the cast is needed; the elements
			// come out in insertion order.
			return (UIRoleDefinition[])listUIRoleDefinition.ToArray(typeof(UIRoleDefinition));
		}
		
		#endregion GetRoles

		#region GetSharedObjects

		/// <summary>
		/// <see cref="AssemblyStyleInfo.GetSharedObjects"/>
		/// </summary>
		public override SharedObjectDefinition[] GetSharedObjects()
		{
			// Collects shared-object definitions, and a new list is made on each call.
			ArrayList listSharedObjects = new ArrayList();
			// This variable is reused for every definition. Each block assigns a new
			// SharedObjectDefinition before configuring it, so objects already added to the list
			// are not touched by later blocks.
			SharedObjectDefinition sharedObject;

			#region ProgressBarEditor

			// This form passes the related role names as the third constructor argument, whereas
			// most later blocks set RelatedRoles instead. ProgressBarFill is defined in GetRoles.
			sharedObject = new SharedObjectDefinition("ProgressBarEditor", typeof(Infragistics.Win.UltraWinProgressBar.ProgressBarEditor), new string[] { "ProgressBarFill" });
			// Each row follows the slot layout of CreateCustomProperties: name, type, converter,
			// description key, constraint and default. SegmentWidth has MinInclusive -1 and a
			// default of -1, so the default sits exactly on the bound: -1 is allowed, and -2 falls
			// below the minimum.
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "ProgressBarStyle", typeof(Infragistics.Win.UltraWinProgressBar.ProgressBarStyle), null, "LD_UltraProgressBar_P_Style", null, Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Default }
				    , new object[] { "SegmentWidth", typeof(System.Int32), null, "LD_UltraProgressBar_P_SegmentWidth",new ValueConstraint() { MinInclusive = -1}, -1 }
				});
			listSharedObjects.Add(sharedObject);
					
			#endregion ProgressBarEditor

			#region EditorWithMask

			// Uses the two-argument constructor and assigns RelatedRoles afterwards.
			sharedObject = new SharedObjectDefinition("EditorWithMask", typeof(EditorWithMask));
			// Both selection colours default to Color.Empty and have no constraint.
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "SelectedTextForeColor", typeof(System.Drawing.Color), null, "LD_EditorWithMask_P_SelectedTextForeColor", null, Color.Empty }
				    , new object[] { "SelectedTextBackColor", typeof(System.Drawing.Color), null, "LD_EditorWithMask_P_SelectedTextBackColor", null, Color.Empty }
				});
			// Lists the two mask roles, NullText, the intermediate SpinButtonDown and SpinButtonUp
			// roles, and all five editor button roles.
			sharedObject.RelatedRoles = new string[] { "MaskLiteralChar", "MaskPromptChar", "NullText", "SpinButtonDown", "SpinButtonUp", "EditorButton", "AutoRepeatEditorButton", "StateEditorButton", "DropDownEditorButton", "SpinEditorButton" };
			listSharedObjects.Add(sharedObject);
					
			#endregion EditorWithMask

			#region EditorWithText

			sharedObject = new SharedObjectDefinition("EditorWithText", typeof(EditorWithText));
			// Has a single image property whose default is null; CreateCustomProperties stores
			// that null unchanged.
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "OverflowIndicatorImage", typeof(System.Drawing.Image), null, "LD_EditorWithText_P_OverflowIndicatorImage", null, null }
				});
			// Lists NullText, the same five editor button roles as EditorWithMask and the six
			// vertical spin leaf roles, but no mask roles.
			sharedObject.RelatedRoles = new string[] { "NullText", "EditorButton", "AutoRepeatEditorButton", "StateEditorButton", "DropDownEditorButton", "SpinEditorButton", "SpinButtonDownMaxValue", "SpinButtonDownNextItem", "SpinButtonDownNextPage", "SpinButtonUpMinValue", "SpinButtonUpPrevItem", "SpinButtonUpPrevPage" };
			listSharedObjects.Add(sharedObject);
					
			#endregion EditorWithText

			#region EmbeddableImageRenderer
			
			// Passes an empty role array through the three-argument constructor.
			sharedObject = new SharedObjectDefinition("EmbeddableImageRenderer", typeof(EmbeddableImageRenderer), new string[] { });
			// Defines three properties: two colours that default to Color.Empty and a DefaultImage
			// that defaults to null.
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "BorderShadowColor", typeof(System.Drawing.Color), null, "LD_EmbeddableImageRenderer_P_BorderShadowColor", null, Color.Empty }
				    , new object[] { "DefaultImage", typeof(System.Drawing.Image), null, "LD_EmbeddableImageRenderer_P_DefaultImage", null, null }
				    , new object[] { "TransparentColor", typeof(System.Drawing.Color), null, "LD_EmbeddableImageRenderer_P_TransparentColor", null, Color.Empty }
				});
			listSharedObjects.Add(sharedObject);
					
			#endregion EmbeddableImageRenderer

			#region CheckEditor

			// The shared object and one of its related roles both use the name CheckEditor. The
			// role list also includes the custom toggle-button and with-button variants.
			sharedObject = new SharedObjectDefinition("CheckEditor", typeof(Infragistics.Win.CheckEditor));
			sharedObject.RelatedRoles = new string[] { "CheckEditor", "CheckEditorCustomToggleButton", "CheckEditorWithButton" };
			listSharedObjects.Add(sharedObject);
					
			#endregion CheckEditor

			#region ColorPickerEditor

			// Relates to the DropDownButton role and, by name, to the EditorWithText shared object
			// added earlier in this method.
			sharedObject = new SharedObjectDefinition("ColorPickerEditor", typeof(Infragistics.Win.ColorPickerEditor));
			sharedObject.RelatedRoles = new string[] { "DropDownButton" };
			sharedObject.RelatedSharedObjects = new string[] { "EditorWithText" };
			listSharedObjects.Add(sharedObject);

			#endregion ColorPickerEditor

			#region EditorWithCombo

			// RelatedSharedObjects names EditorWithText, which is added above, and ValueList,
			// which is added further down this method. The shared objects therefore refer both
			// backward and forward by name.
			sharedObject = new SharedObjectDefinition("EditorWithCombo", typeof(EditorWithCombo));
			sharedObject.RelatedSharedObjects = new string[] { "ValueList", "EditorWithText" };
			sharedObject.RelatedRoles = new string[] { "ComboDropDownButton", "ComboValueListDropDown" };
			listSharedObjects.Add(sharedObject);
					
			#endregion EditorWithCombo

			#region FontNameEditor

			// Sets no roles or custom properties of its own and relates only to EditorWithCombo;
			// TimeZoneEditor below does the same.
			sharedObject = new SharedObjectDefinition("FontNameEditor", typeof(Infragistics.Win.FontNameEditor));
			sharedObject.RelatedSharedObjects = new string[] { "EditorWithCombo" };
			listSharedObjects.Add(sharedObject);

			#endregion FontNameEditor

			#region FormattedLinkEditor

			// Lists Link together with the editor button roles and vertical spin leaf roles that
			// EditorWithText also lists, but not NullText.
			sharedObject = new SharedObjectDefinition("FormattedLinkEditor", typeof(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor));
			sharedObject.RelatedRoles = new string[] { "Link", "EditorButton", "AutoRepeatEditorButton", "StateEditorButton", "DropDownEditorButton", "SpinEditorButton", "SpinButtonDownMaxValue", "SpinButtonDownNextItem", "SpinButtonDownNextPage", "SpinButtonUpMinValue", "SpinButtonUpPrevItem", "SpinButtonUpPrevPage" };
			listSharedObjects.Add(sharedObject);

			#endregion FormattedLinkEditor

			#region ValueList

			// Has the same name as the ValueList role, and its RelatedRoles includes that role and
			// ValueListItem.
			sharedObject = new SharedObjectDefinition("ValueList", typeof(Infragistics.Win.ValueList));
			sharedObject.RelatedRoles = new string[] { "ValueList", "ValueListItem" };
			listSharedObjects.Add(sharedObject);
					
			#endregion ValueList

			#region OptionSetEditor

			// Relates only to the OptionSetEditorItem role and defines no custom properties.
			sharedObject = new SharedObjectDefinition("OptionSetEditor", typeof(Infragistics.Win.OptionSetEditor));
			sharedObject.RelatedRoles = new string[] { "OptionSetEditorItem" };
			listSharedObjects.Add(sharedObject);
					
			#endregion OptionSetEditor

			#region TimeZoneEditor

			sharedObject = new SharedObjectDefinition("TimeZoneEditor", typeof(Infragistics.Win.TimeZoneEditor));
			sharedObject.RelatedSharedObjects = new string[] { "EditorWithCombo" };
			listSharedObjects.Add(sharedObject);

			#endregion TimeZoneEditor

			#region DateTimeEditor

			// Combines the DropDownButton role and the six vertical spin leaf roles with the
			// EditorWithCombo shared object.
			sharedObject = new SharedObjectDefinition("DateTimeEditor", typeof(Infragistics.Win.DateTimeEditor));
			sharedObject.RelatedRoles = new string[] { "DropDownButton", "SpinButtonDownMaxValue", "SpinButtonDownNextItem", "SpinButtonDownNextPage", "SpinButtonUpMinValue", "SpinButtonUpPrevItem", "SpinButtonUpPrevPage" };
			sharedObject.RelatedSharedObjects = new string[] { "EditorWithCombo" };
			listSharedObjects.Add(sharedObject);

			#endregion DateTimeEditor

			#region ScrollBarLook

			// Registered under the name ScrollBar while its type is ScrollBarLook. Its role list
			// names the intersection plus the orientation and leaf roles of the scroll bar tree,
			// and none of the intermediate roles such as ScrollBarButton, ScrollBarArrow or
			// ScrollBarThumb.
			sharedObject = new SharedObjectDefinition("ScrollBar", typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarLook), new string[] { "ScrollBarIntersection", "ScrollBarArrowDown", "ScrollBarArrowUp", "ScrollBarArrowLeft", "ScrollBarArrowRight", "ScrollBarMaxButtonHorizontal", "ScrollBarMinButtonHorizontal", "ScrollBarMaxButtonVertical", "ScrollBarMinButtonVertical", "ScrollBarHorizontal", "ScrollBarVertical", "ScrollBarTrackHorizontal", "ScrollBarTrackVertical", "ScrollBarThumbHorizontal", "ScrollBarThumbVertical", "ScrollBarTrackSectionTop", "ScrollBarTrackSectionBottom", "ScrollBarTrackSectionLeft", "ScrollBarTrackSectionRight"});
			// One constraint value, MinInclusive 0, is passed to both minimum thumb properties.
			// Their defaults of 0 sit on that bound, and a value of -1 would fall below it.
			ValueConstraint thumbConstraint = new ValueConstraint() { MinInclusive = 0};
			// Defines five properties. Arrow style, min/max button visibility and view style
			// default to their Default members, and the two minimum thumb sizes are Int32 values
			// defaulting to 0.
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "ScrollBarArrowStyle", typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarArrowStyle), null, "LD_ScrollBarLook_P_ScrollBarArrowStyle", null, ScrollBarArrowStyle.Default }
				    , new object[] { "ShowMinMaxButtons", typeof(DefaultableBoolean), null, "LD_ScrollBarLook_P_ShowMinMaxButtons", null, DefaultableBoolean.Default }
					, new object[] { "MinimumThumbWidth", typeof(System.Int32), null, "LD_ScrollBarLook_P_MinimumThumbWidth", thumbConstraint, 0 }
				    , new object[] { "MinimumThumbHeight", typeof(System.Int32), null, "LD_ScrollBarLook_P_MinimumThumbHeight", thumbConstraint, 0 }
				    , new object[] { "ViewStyle", typeof(Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle), null, "LD_ScrollBarLook_P_ViewStyle", null, ScrollBarViewStyle.Default }
				});
			listSharedObjects.Add(sharedObject);
					
			#endregion ScrollBarLook

			#region ToolTip

			// Defines five properties: a ToolTipBorderStyle and four DefaultableInteger margins,
			// each defaulting to its Default member.
			sharedObject = new SharedObjectDefinition("ToolTip", typeof(ToolTip));
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "ToolTipBorderStyle", typeof(Infragistics.Win.ToolTipBorderStyle), null, "LD_ToolTip_P_BorderStyle", null, ToolTipBorderStyle.Default }
				    , new object[] { "LeftMargin", typeof(Infragistics.Win.DefaultableInteger), null, "LD_ToolTip_P_LeftMargin", null, DefaultableInteger.Default }
				    , new object[] { "RightMargin", typeof(Infragistics.Win.DefaultableInteger), null, "LD_ToolTip_P_RightMargin", null, DefaultableInteger.Default }
				    , new object[] { "TopMargin", typeof(Infragistics.Win.DefaultableInteger), null, "LD_ToolTip_P_TopMargin", null, DefaultableInteger.Default }
				    , new object[] { "BottomMargin", typeof(Infragistics.Win.DefaultableInteger), null, "LD_ToolTip_P_BottomMargin", null, DefaultableInteger.Default }
				});
			// Relates to all four tooltip roles, including the balloon variants that sit in
			// separate branches of the role tree.
			sharedObject.RelatedRoles = new string[] { "ToolTip", "ToolTipTitle", "ToolTipBalloon", "ToolTipBalloonTitle" };
			listSharedObjects.Add(sharedObject);
					
			#endregion ToolTip

			#region DragDropIndictor

			// Defines one drop indicator colour that defaults to Color.Empty and four arrow images
			// that default to null.
			sharedObject = new SharedObjectDefinition("DragDropIndicatorManager", typeof(Infragistics.Win.DragDropIndicatorManager));
			sharedObject.CustomProperties = CreateCustomProperties(new object[] { new object[] { "DropIndicatorColor", typeof(System.Drawing.Color), null, "LD_DragDropIndictor_P_DropIndicatorColor", null, Color.Empty }
				    , new object[] { "TopArrowImage", typeof(System.Drawing.Image), null, "LD_DragDropIndictor_P_TopArrowImage", null, null }
				    , new object[] { "BottomArrowImage", typeof(System.Drawing.Image), null, "LD_DragDropIndictor_P_BottomArrowImage", null, null }
				    , new object[] { "LeftArrowImage", typeof(System.Drawing.Image), null, "LD_DragDropIndictor_P_LeftArrowImage", null, null }
				    , new object[] { "RightArrowImage", typeof(System.Drawing.Image), null, "LD_DragDropIndictor_P_RightArrowImage", null, null }
				});
			listSharedObjects.Add(sharedObject);
					
			#endregion DragDropIndictor

			// Casts the System.Array returned by ToArray(Type) back to the typed array, keeping
			// insertion order.
			return (SharedObjectDefinition[])listSharedObjects.ToArray(typeof(SharedObjectDefinition));
		}
		
		#endregion GetSharedObjects

		#region GetComponents

		/// <summary>
		/// <see cref="AssemblyStyleInfo.GetComponents"/>
		/// </summary>
		public override ComponentRoleDefinition[] GetComponents()
		{
			// Collects component definitions, and a new list is made on each call.
			ArrayList listComponentRoles = new ArrayList();

			#region UltraProgressBar

			// EditorType is ProgressBarEditor, the same type that the ProgressBarEditor shared
			// object registers. RelatedRoles points at the UltraProgressBar role from GetRoles.
			ComponentRoleDefinition ultraProgressBar = new ComponentRoleDefinition("UltraProgressBar", typeof(Infragistics.Win.UltraWinProgressBar.UltraProgressBar));
			ultraProgressBar.EditorType = typeof(Infragistics.Win.UltraWinProgressBar.ProgressBarEditor);
			ultraProgressBar.RelatedRoles = new string[] { "UltraProgressBar" };
			// Enables OS themes, flat mode and resolution order, but not ButtonStyle.
			ultraProgressBar.SupportedProperties = SupportedComponentProperties.UseOsThemes |
				SupportedComponentProperties.UseFlatMode |
				SupportedComponentProperties.ResolutionOrder;
			listComponentRoles.Add(ultraProgressBar);

			#endregion UltraProgressBar

			#region UltraScrollBar

			// Sets UsesScrollbars and adds ButtonStyle to the three flags that the progress bar
			// uses.
			ComponentRoleDefinition ultraScrollBar = new ComponentRoleDefinition("UltraScrollBar", typeof(Infragistics.Win.UltraWinScrollBar.UltraScrollBar));
			ultraScrollBar.UsesScrollbars = true;
			ultraScrollBar.SupportedProperties = SupportedComponentProperties.ButtonStyle |
				SupportedComponentProperties.UseOsThemes |
				SupportedComponentProperties.UseFlatMode |
				SupportedComponentProperties.ResolutionOrder;
			listComponentRoles.Add(ultraScrollBar);

			#endregion UltraScrollBar

			#region UltraToolTipManager

			ComponentRoleDefinition ultraToolTipManager = new ComponentRoleDefinition("UltraToolTipManager", typeof(Infragistics.Win.UltraWinToolTip.UltraToolTipManager));
			// Built directly rather than through CreateCustomProperties. The two-argument
			// constructor supplies no converter, no constraint is assigned, and the description
			// key is resolved with the same Shared.SR.GetString call the helper makes.
			AppStyleProperty displayStyleProperty = new AppStyleProperty("DisplayStyle", typeof(ToolTipDisplayStyle));
			displayStyleProperty.DefaultValue = ToolTipDisplayStyle.Default;
			displayStyleProperty.Description = Shared.SR.GetString("LD_UltraToolTip_P_DisplayStyle");
			ultraToolTipManager.CustomProperties = new AppStyleProperty[] { displayStyleProperty };
			// Sets UsesToolTips, and ResolutionOrder is the only supported property for this
			// component.
			ultraToolTipManager.UsesToolTips = true;
			ultraToolTipManager.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			listComponentRoles.Add(ultraToolTipManager);
			
			#endregion UltraToolTipManager

			#region Inbox Controls

			#region Button

			// Every standard-control definition from here on gets ResolutionOrder as its only
			// supported property and takes its custom properties from InboxControlStyler.PropInfo_
			// entries. Each name is the word Inbox, a space, and the control type name.
			ComponentRoleDefinition inboxButton = new ComponentRoleDefinition("Inbox Button", typeof(Button));
			inboxButton.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// CreateCustomProperties casts each entry to object[] and reads slots 0 through 5.
			// Each PropInfo_ member used here must therefore be such a six-slot array, or the cast
			// or index read throws.
			object[] componentRoleProperty = {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
				// Control-specific properties:
				InboxControlStyler.PropInfo_Image,
				InboxControlStyler.PropInfo_ImageAlign, 
				InboxControlStyler.PropInfo_TextAlign,
			};
			
			// Converts the row array into new AppStyleProperty objects in the same order as the
			// rows.
			inboxButton.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxButton);

			#endregion Button

			#region CheckBox

			ComponentRoleDefinition inboxCheckBox = new ComponentRoleDefinition("Inbox CheckBox", typeof(CheckBox));
			inboxCheckBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// The same local is given a new array for each control. Arrays passed earlier are only
			// read by CreateCustomProperties, so reassigning the local does not alter definitions
			// already built.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
				// Control-specific properties:
				InboxControlStyler.PropInfo_Image,
				InboxControlStyler.PropInfo_ImageAlign, 
				InboxControlStyler.PropInfo_TextAlign,
			};
			
			inboxCheckBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxCheckBox);

			#endregion CheckBox

			#region ComboBox

			ComponentRoleDefinition inboxComboBox = new ComponentRoleDefinition("Inbox ComboBox", typeof(ComboBox));
			inboxComboBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// ComboBox takes PropInfo_BackColorOpaque where Button and CheckBox take
			// PropInfo_BackColor. The opaque variant recurs for Form, ListBox, ListView,
			// MonthCalendar, PropertyGrid, RichTextBox, Splitter, TextBox, TrackBar and TreeView.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
				// Control-specific properties:
				InboxControlStyler.PropInfo_MaxDropDownItems,
			};
			
			inboxComboBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxComboBox);

			#endregion ComboBox

			#region Control

			ComponentRoleDefinition inboxControl = new ComponentRoleDefinition("Inbox Control", typeof(Control));
			inboxControl.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// The generic Control entry adds BackgroundImage to the back colour, cursor, font and
			// fore colour, and it has no control-specific entries.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_BackgroundImage,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
			};
			
			inboxControl.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxControl);

			#endregion Control

			#region DateTimePicker

			ComponentRoleDefinition inboxDateTimePicker = new ComponentRoleDefinition("Inbox DateTimePicker", typeof(DateTimePicker));
			inboxDateTimePicker.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// DateTimePicker has neither a back colour nor a fore colour entry; its colour entries
			// are the calendar colours.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_CalendarFont,
				InboxControlStyler.PropInfo_CalendarForeColor,
				InboxControlStyler.PropInfo_CalendarMonthBackground,
				InboxControlStyler.PropInfo_CalendarTitleBackColor,
				InboxControlStyler.PropInfo_CalendarTitleForeColor,
				InboxControlStyler.PropInfo_CalendarTrailingForeColor,
				InboxControlStyler.PropInfo_DropDownAlign,
				InboxControlStyler.PropInfo_ShowCheckBox,
				InboxControlStyler.PropInfo_ShowUpDown,
				InboxControlStyler.PropInfo_Format,
				InboxControlStyler.PropInfo_CustomFormat,
			};
			
			inboxDateTimePicker.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxDateTimePicker);

			#endregion DateTimePicker

			#region Form

			ComponentRoleDefinition inboxForm = new ComponentRoleDefinition("Inbox Form", typeof(Form));
			inboxForm.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// Form uses the opaque back colour plus BackgroundImage and adds Icon.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BackgroundImage,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_Icon,
			};
			
			inboxForm.CustomProperties = CreateCustomProperties(componentRoleProperty);
		
			listComponentRoles.Add(inboxForm);

			#endregion Form

			#region GroupBox

			ComponentRoleDefinition inboxGroupBox = new ComponentRoleDefinition("Inbox GroupBox", typeof(GroupBox));
			inboxGroupBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// GroupBox adds FlatStyle to the common entries and has no image or alignment entries.
			componentRoleProperty = new object[] {
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_FlatStyle,
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
			};
			
			inboxGroupBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxGroupBox);

			#endregion GroupBox

			#region Label

			ComponentRoleDefinition inboxLabel = new ComponentRoleDefinition("Inbox Label", typeof(Label));
			inboxLabel.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// Label adds BorderStyle to the common entries, along with the same image and
			// alignment entries as Button.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_Image,
				InboxControlStyler.PropInfo_ImageAlign,
				InboxControlStyler.PropInfo_TextAlign,
			};
			
			inboxLabel.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxLabel);

			#endregion Label

			#region LinkLabel

			ComponentRoleDefinition inboxLinkLabel = new ComponentRoleDefinition("Inbox LinkLabel", typeof(LinkLabel));
			inboxLinkLabel.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// LinkLabel lists BackColor but no ForeColor entry; its colour entries are the active,
			// disabled, normal and visited link colours.
			componentRoleProperty = new object[] {
				InboxControlStyler.PropInfo_ActiveLinkColor,
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_DisabledLinkColor,
				InboxControlStyler.PropInfo_FlatStyle,
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_Image,
				InboxControlStyler.PropInfo_ImageAlign,
				InboxControlStyler.PropInfo_LinkBehavior,
				InboxControlStyler.PropInfo_LinkColor,
				InboxControlStyler.PropInfo_TextAlign,
				InboxControlStyler.PropInfo_VisitedLinkColor,
			};
			
			inboxLinkLabel.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxLinkLabel);

			#endregion LinkLabel

			#region ListBox

			ComponentRoleDefinition inboxListBox = new ComponentRoleDefinition("Inbox ListBox", typeof(ListBox));
			inboxListBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
			};
			
			inboxListBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxListBox);

			#endregion ListBox

			#region ListView

			ComponentRoleDefinition inboxListView = new ComponentRoleDefinition("Inbox ListView", typeof(ListView));
			inboxListView.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// ListView uses the opaque back colour and adds view, selection, label editing and
			// scrolling entries.
			componentRoleProperty = new object[] {
				InboxControlStyler.PropInfo_AutoArrange,
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_CheckBoxes,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
				InboxControlStyler.PropInfo_FullRowSelect,
				InboxControlStyler.PropInfo_HeaderStyle,
				InboxControlStyler.PropInfo_HideSelection,
				InboxControlStyler.PropInfo_HoverSelection,
				InboxControlStyler.PropInfo_LabelEdit,
				InboxControlStyler.PropInfo_LabelWrap,
				InboxControlStyler.PropInfo_Scrollable,
				InboxControlStyler.PropInfo_View,
			};
			
			inboxListView.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxListView);

			#endregion ListView

			#region MonthCalendar

			ComponentRoleDefinition inboxMonthCalendar = new ComponentRoleDefinition("Inbox MonthCalendar", typeof(MonthCalendar));
			inboxMonthCalendar.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// MonthCalendar adds title, trailing-day and display-option entries to the opaque back
			// colour, cursor, fore colour and font.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_ForeColor, 
				InboxControlStyler.PropInfo_Font, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_TitleBackColor,
				InboxControlStyler.PropInfo_TitleForeColor,
				InboxControlStyler.PropInfo_TrailingForeColor,
				InboxControlStyler.PropInfo_ShowWeekNumbers,
				InboxControlStyler.PropInfo_ShowTodayCircle,
			};
			
			inboxMonthCalendar.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxMonthCalendar);

			#endregion MonthCalendar

			#region Panel

			ComponentRoleDefinition inboxPanel = new ComponentRoleDefinition("Inbox Panel", typeof(Panel));
			inboxPanel.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// Panel has the common colour, cursor and font entries plus BorderStyle.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
			};
			
			inboxPanel.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxPanel);

			#endregion Panel

			#region PictureBox

			ComponentRoleDefinition inboxPictureBox = new ComponentRoleDefinition("Inbox PictureBox", typeof(PictureBox));
			inboxPictureBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// PictureBox has no Font or ForeColor entry, only background, border and cursor
			// entries.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_BackgroundImage, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Cursor, 
			};
			
			inboxPictureBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxPictureBox);

			#endregion PictureBox

			#region PropertyGrid

			ComponentRoleDefinition inboxPropertyGrid = new ComponentRoleDefinition("Inbox PropertyGrid", typeof(PropertyGrid));
			inboxPropertyGrid.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// PropertyGrid has no ForeColor entry; its colour entries cover the commands, help and
			// view areas and the line colour.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_CommandsVisibleIfAvailable,
				InboxControlStyler.PropInfo_CommandsBackColor,
				InboxControlStyler.PropInfo_CommandsForeColor,
				InboxControlStyler.PropInfo_HelpBackColor,
				InboxControlStyler.PropInfo_HelpForeColor,
				InboxControlStyler.PropInfo_HelpVisible,
				InboxControlStyler.PropInfo_LineColor,
				InboxControlStyler.PropInfo_ViewBackColor,
				InboxControlStyler.PropInfo_ViewForeColor,
				InboxControlStyler.PropInfo_ToolbarVisible, 
			};
			
			inboxPropertyGrid.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxPropertyGrid);

			#endregion PropertyGrid

			#region RadioButton

			ComponentRoleDefinition inboxRadioButton = new ComponentRoleDefinition("Inbox RadioButton", typeof(RadioButton));
			inboxRadioButton.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_Image,
				InboxControlStyler.PropInfo_ImageAlign,
				InboxControlStyler.PropInfo_TextAlign,
			};
			
			inboxRadioButton.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxRadioButton);

			#endregion RadioButton

			#region RichTextBox

			ComponentRoleDefinition inboxRichTextBox = new ComponentRoleDefinition("Inbox RichTextBox", typeof(RichTextBox));
			inboxRichTextBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// RichTextBox and TextBox below omit Cursor and both add HideSelection.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_HideSelection,
			};
			
			inboxRichTextBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxRichTextBox);

			#endregion RichTextBox

			#region Splitter

			ComponentRoleDefinition inboxSplitter = new ComponentRoleDefinition("Inbox Splitter", typeof(Splitter));
			inboxSplitter.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// Splitter has only the opaque back colour, BorderStyle and Size.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BorderStyle,

				// Control-specific properties:
				InboxControlStyler.PropInfo_Size,
			};
			
			inboxSplitter.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxSplitter);

			#endregion Splitter

			#region TabControl

			ComponentRoleDefinition inboxTabControl = new ComponentRoleDefinition("Inbox TabControl", typeof(TabControl));
			inboxTabControl.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// TabControl has only cursor, font and PropInfo_HotTrack, and no colour entries.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_HotTrack,
			};
			
			inboxTabControl.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxTabControl);

			#endregion TabControl

			#region TextBox

			ComponentRoleDefinition inboxTextBox = new ComponentRoleDefinition("Inbox TextBox", typeof(TextBox));
			inboxTextBox.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// TextBox uses PropInfo_TextAlignTextBox rather than the PropInfo_TextAlign entry used
			// by Button, CheckBox, Label, LinkLabel and RadioButton.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_HideSelection,
				InboxControlStyler.PropInfo_TextAlignTextBox,
			};
			
			inboxTextBox.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxTextBox);

			#endregion TextBox

			#region TrackBar

			ComponentRoleDefinition inboxTrackBar = new ComponentRoleDefinition("Inbox TrackBar", typeof(TrackBar));
			inboxTrackBar.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// TrackBar has no font or fore colour entries, only the opaque back colour, cursor and
			// the two tick entries.
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_Cursor, 

				// Control-specific properties:
				InboxControlStyler.PropInfo_TickFrequency,
				InboxControlStyler.PropInfo_TickStyle,
			};
			
			inboxTrackBar.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxTrackBar);

			#endregion TrackBar

			#region TreeView

			ComponentRoleDefinition inboxTreeView = new ComponentRoleDefinition("Inbox TreeView", typeof(TreeView));
			inboxTreeView.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			// TreeView uses PropInfo_HotTracking, a different member from the PropInfo_HotTrack
			// used by TabControl.
			componentRoleProperty = new object[] {
				InboxControlStyler.PropInfo_BackColorOpaque, 
				InboxControlStyler.PropInfo_BorderStyle,
				InboxControlStyler.PropInfo_CheckBoxes,
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
				InboxControlStyler.PropInfo_FullRowSelect,
				InboxControlStyler.PropInfo_HideSelection,
				InboxControlStyler.PropInfo_HotTracking,
				InboxControlStyler.PropInfo_Indent,
				InboxControlStyler.PropInfo_ItemHeight,
				InboxControlStyler.PropInfo_LabelEdit,
				InboxControlStyler.PropInfo_Scrollable,
				InboxControlStyler.PropInfo_ShowLines,
				InboxControlStyler.PropInfo_ShowPlusMinus,
				InboxControlStyler.PropInfo_ShowRootLines,
			};
			
			inboxTreeView.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxTreeView);

			#endregion TreeView

			#region UserControl

			ComponentRoleDefinition inboxUserControl = new ComponentRoleDefinition("Inbox UserControl", typeof(UserControl));
			inboxUserControl.SupportedProperties = SupportedComponentProperties.ResolutionOrder;
			
			componentRoleProperty = new object[] {
				// Implicit properties used by all controls:
				InboxControlStyler.PropInfo_BackColor, 
				InboxControlStyler.PropInfo_BackgroundImage, 
				InboxControlStyler.PropInfo_Cursor, 
				InboxControlStyler.PropInfo_Font, 
				InboxControlStyler.PropInfo_ForeColor, 
			};
			
			inboxUserControl.CustomProperties = CreateCustomProperties(componentRoleProperty);

			listComponentRoles.Add(inboxUserControl);

			#endregion UserControl

			#endregion Inbox Controls

			// Casts the System.Array from ToArray(Type) back to the typed array, keeping insertion
			// order.
			return (ComponentRoleDefinition[])listComponentRoles.ToArray(typeof(ComponentRoleDefinition));
		}
		
		#endregion GetComponents

		#region CreateCustomProperties

		/// <summary>
		/// Parses some property info in an array of objects to create an array of AppStyleProperty objects.
		/// </summary>
		/// <param name="propInfos">
		/// <para>Array of object arrays containing the following information:</para>
		/// <para>
		/// Index 0: (string) Property name
		/// Index 1: (Type) Property type
		/// Index 2: (AppStylePropertyConverter)
		/// Index 3: (string) Localized description
		/// Index 4: (ValueConstraint)
		/// Index 5: (object) Default value
		/// </para>
		/// </param>
		private AppStyleProperty[] CreateCustomProperties( object[] propInfos )
		{
			// The output has one slot per input row and keeps input order. An empty input gives an
			// empty array, and a null input throws on Length.
			AppStyleProperty[] properties = new AppStyleProperty[ propInfos.Length ];

			for ( int i = 0; i < propInfos.Length; i++ )
			{
				// Each row must be an object[] with at least six elements. A different element
				// type throws InvalidCastException, and a shorter array throws
				// IndexOutOfRangeException on the slot reads below.
				object[] prop = (object[])propInfos[ i ];
				// The name, type and converter go to the constructor; the converter slot is null
				// in every row written out in this file.
				properties[ i ] = new AppStyleProperty( (string)prop[ 0 ], (Type)prop[ 1 ], (AppStylePropertyConverter)prop[ 2 ] );

				// Slot 3 is a resource key, such as LD_UltraProgressBar_P_SegmentWidth, rather
				// than the text shown to users.
				string description = (string)prop[ 3 ];

				// A null key skips the lookup and leaves Description as the AppStyleProperty
				// constructor set it.
				if ( null != description )
					properties[ i ].Description = Shared.SR.GetString( description );

				// A null constraint is stored as is; among the rows written here, only
				// SegmentWidth and the minimum thumb sizes supply one.
				properties[ i ].Constraint = (ValueConstraint)prop[ 4 ];
				// Stores the boxed object from the row with no conversion or check against slot 1.
				// Trace: the SegmentWidth row yields a property named SegmentWidth of type Int32,
				// with no converter, a Description from its key, a Constraint with MinInclusive
				// -1, and DefaultValue -1.
				properties[ i ].DefaultValue = prop[ 5 ];
			}

			return properties;
		}

		#endregion CreateCustomProperties

		#endregion Methods
	}
}

#region Using directives

using System.Windows.Forms;
using System.Drawing;

	#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// UI Element for a spin button.
	/// </summary>
    public class SpinScrollButtonUIElement : ScrollButtonUIElement
    {
		// Layout of the entries in the array returned by GetRoleInfo.
		//
		internal const int ROLES_STEP = 3;
		/// <summary>
		/// The role table is a flat array of triples: direction, button type, role name. For
		/// example, entry i = 3 gives index 3 as Up, index 4 as NextOrPreviousItem, and index 5 as
		/// its role name.
		/// </summary>
		internal const int ROLES_DIRECTION_ENUM = 0;
		internal const int ROLES_SPINBUTTONTYPE_ENUM = 1;
		internal const int ROLES_ROLE_NAME = 2;

		private Infragistics.Win.AppStyling.UIRoleCache roleCache;

		private AccessibleObject accessibleObject = null;

        #region Constructor
		/// <summary>
		/// Creates a new instance of the SpinScrollButtonUIElement class with the specified parent, direction, auto repeat delay and initial delay, and button type.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="direction">The direction of the scroll arrow.</param>
		/// <param name="autoRepeatDelay">The value used to determine the speed of button repetition.</param>
		/// <param name="initialDelay">The initial delay, in milliseconds, that the button should be pressed before the first automatic repeat.</param>
		/// <param name="buttonType">One of the <see cref="SpinButtonTypes"/> enumeration values.</param>
		public SpinScrollButtonUIElement( SpinButtonUIElement parent, ScrollButton direction,
             int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType)
            : this(parent, direction, autoRepeatDelay, initialDelay)
		{
			this.spinButtonType = buttonType;
		}

		/// <summary>
		/// Creates a new instance of the SpinScrollButtonUIElement class with the specified parent, direction, auto repeat delay and initial delay.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		/// <param name="direction">The direction of the scroll arrow.</param>
		/// <param name="autoRepeatDelay">The value used to determine the speed of button repetition.</param>
		/// <param name="initialDelay">The initial delay, in milliseconds, that the button should be pressed before the first automatic repeat.</param>
		public SpinScrollButtonUIElement( SpinButtonUIElement parent, ScrollButton direction,
             int autoRepeatDelay, int initialDelay)
            : base(parent, direction, autoRepeatDelay, initialDelay)
		{
		}
		#endregion Constructor

		#region ButtonStyle
		/// <summary>
		/// Gets the button style. It's a merge of the ScrollButton's button style and whatever is
		/// set by the parent SpinButton element.
		/// </summary>
		public override UIElementButtonStyle ButtonStyle
		{
			get
			{
				// The style comes from the parent, so all buttons in one spin element share it.
				return ((SpinButtonUIElement)this.Parent).ButtonStyle;
			}
		}
		#endregion	// ButtonStyle

		#region Direction

		/// <summary>
		/// Gets the scrolling direction of the SpinButton.
		/// </summary>
		public ScrollButton Direction
		{
			get
			{
				return this.ScrollButtonType;
			}
		}

		#endregion	// Direction

		#region BaseArrowSizeOnSystemSize

		/// <summary>
		/// Returns false.
		/// </summary>
		protected override bool BaseArrowSizeOnSystemSize
		{
			get
			{
				return false;
			}
		}

		#endregion // BaseArrowSizeOnSystemSize

		#region SpinButtonType

		private SpinButtonTypes spinButtonType = SpinButtonTypes.NextOrPreviousItem;

		/// <summary>
		/// Gets or sets the type of the spin button. By default it's NextOrPreviousItem. 
		/// You can change it to NextOrPreviousPage or FirstOrLast.
		/// </summary>
		public SpinButtonTypes SpinButtonType
		{
			get
			{
				return this.spinButtonType;
			}

			set
			{
				if ( this.spinButtonType != value )
				{
					this.spinButtonType = value;

					// The cached role depends on the button type, so it must be recomputed after a
					// type change.
					this.roleCache.Reset();
				}
			}
		}

		#endregion // SpinButtonType

		#region InitializeDefaultAppearance
		/// <summary>
		/// Resolves appearance properties that have not been set directly on the object.
		/// </summary>
		/// <param name="appearanceData">The <see cref="AppearanceData"/> that stores the resolved properties.</param>
		/// <param name="requestedProps">An <see cref="AppearancePropFlags"/> enum, of the value type of the properties that should be resolved.</param>
		protected override void InitializeDefaultAppearance(
									ref AppearanceData	appearanceData, 
									ref AppearancePropFlags requestedProps)
		{
			if (!appearanceData.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
				((requestedProps & AppearancePropFlags.BackColor) != 0))
			{
				appearanceData.BackColor	= Color.Transparent;
				requestedProps				= requestedProps & ~AppearancePropFlags.BackColor;
			}
		}

		#endregion InitializeDefaultAppearance

		#region DrawTheme
		/// <summary>
		/// Draw themed up or down button.
		/// </summary>
		/// <param name="drawParams">Draw parameters.</param>
		/// <returns>True if the button was drawn.</returns>
		protected override bool DrawTheme(ref UIElementDrawParams drawParams)
		{
			// Give the parent element a chance to customize the drawing.
			//
			if ( ((SpinButtonUIElement)this.Parent).DrawThemedSpinButton( ref drawParams ) )
				return true;

			return XPThemes.SpinButton.DrawSpinButton( this.Direction, ref drawParams, this.Rect, drawParams.InvalidRect, this.ButtonState );
		}
		#endregion DrawTheme

		#region DrawForeground
		/// <summary>
		/// Draws the spin button foreground
		/// </summary>
		/// <param name="drawParams">An <see cref="UIElementDrawParams"/> struct.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			// Give the parent element a chance to customize the drawing.
			//
			if ( ((SpinButtonUIElement)this.Parent).DrawSpinButtonForeground( ref drawParams ) )
				return;
           
			base.DrawForeground(ref drawParams);
		}

		#endregion DrawForeground

		#region GetSpinButtonRoles

		/// <summary>
		/// A new array is built on every call.
		/// </summary>
		private static object[] GetRoleInfo() 
		{
			object[] roleInfo = new object[] {
				 ScrollButton.Up,	SpinButtonTypes.FirstOrLast,				"SpinButtonUpMinValue",
				 ScrollButton.Up,	SpinButtonTypes.NextOrPreviousItem,			"SpinButtonUpPrevItem",
				 ScrollButton.Up,	SpinButtonTypes.NextOrPreviousPage,			"SpinButtonUpPrevPage",
				 ScrollButton.Down,	SpinButtonTypes.FirstOrLast,				"SpinButtonDownMaxValue",
				 ScrollButton.Down,	SpinButtonTypes.NextOrPreviousItem,			"SpinButtonDownNextItem",
				 ScrollButton.Down,	SpinButtonTypes.NextOrPreviousPage,			"SpinButtonDownNextPage",
				 ScrollButton.Left,	SpinButtonTypes.FirstOrLast,				"SpinButtonLeftMinValue",
				 ScrollButton.Left,	SpinButtonTypes.NextOrPreviousItem,			"SpinButtonLeftPrevItem",
				 ScrollButton.Left,	SpinButtonTypes.NextOrPreviousPage,			"SpinButtonLeftPrevPage",
				 ScrollButton.Right,SpinButtonTypes.FirstOrLast,				"SpinButtonRightMaxValue",
				 ScrollButton.Right,SpinButtonTypes.NextOrPreviousItem,			"SpinButtonRightNextItem",
				 ScrollButton.Right,SpinButtonTypes.NextOrPreviousPage,			"SpinButtonRightNextPage"};

			return roleInfo;
		}

		internal static string[] GetSpinButtonRoles(SpinButtonTypes buttonTypes)
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			object[] roleInfo = SpinScrollButtonUIElement.GetRoleInfo();
			for ( int i = 0; i < roleInfo.Length; i+= SpinScrollButtonUIElement.ROLES_STEP  )
			{
				// Matching is by button type only, so each selected type contributes its names for
				// all four directions. For example, NextOrPreviousPage alone yields four names.
				if (0 != ((buttonTypes) & (SpinButtonTypes)roleInfo[SpinScrollButtonUIElement.ROLES_SPINBUTTONTYPE_ENUM + i]) )
				list.Add( (string)roleInfo[SpinScrollButtonUIElement.ROLES_ROLE_NAME+i] );
			}

			return (string[])list.ToArray(typeof(string));
		}
		#endregion	//GetSpinButtonRoles

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates and returns the accessible object for this element.
		/// </summary>
		/// <returns>The accessible object for this element, or null if the parent element is not available.</returns>
		protected virtual AccessibleObject CreateAccessibilityInstance( )
		{
			Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement parent = this.parentElement as Infragistics.Win.UltraWinTabs.TabScrollButtonUIElement;

			if (parent == null)
				return null;

			return new ButtonUIElementBase.ButtonElementAccessibleObject( this, parent.TabManager.GetSpinScrollButtonText( this ) ).AccessibleObject;
		}

		#endregion // CreateAccessibilityInstance

		#region AccessibilityInstance

		/// <summary>
		/// Returns the accessible object for this element, creating it when it is first requested.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// The accessible object is created on first request and reused afterwards.
				if (null == this.accessibleObject)
					this.accessibleObject = this.CreateAccessibilityInstance( );

				return this.accessibleObject;
			}
		}	

		#endregion // AccessibilityInstance

		#region IsAccessibleElement
		/// <summary>
		/// Returns true. 
		/// </summary>
		public override bool IsAccessibleElement 
		{
			get { return true; }
		}
		#endregion // IsAccessibleElement
    }
}

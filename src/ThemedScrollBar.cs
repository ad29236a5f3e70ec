using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws the parts of the SCROLLBAR theme class. Themes are not supported in this build, so
	/// nothing is drawn and the caller draws its own scroll bar parts.
	/// </summary>
	public class ThemedScrollBar : ThemeItemBase
	{
		#region Constants

		// SCROLLBAR part ids, numbered as in Windows.
		private const int ThumbHorizontalPartId = 2;
		private const int ThumbVerticalPartId = 3;
		private const int GripperHorizontalPartId = 8;
		private const int GripperVerticalPartId = 9;

		// Scroll-bar state ids, numbered as in Windows.
		private const int StateNormal = 1;
		private const int StateHot = 2;
		private const int StatePressed = 3;
		private const int StateDisabled = 4;

		#endregion //Constants

		#region Constructors

		internal ThemedScrollBar() : base( "SCROLLBAR" )
		{
		}

		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Draws a scroll thumb, and the gripper on it when asked.
		/// </summary>
		/// <param name="orientation">The orientation of the scroll bar the thumb moves along.</param>
		/// <param name="drawParams">The draw params (includes the Graphics object).</param>
		/// <param name="rect">The thumb rectangle.</param>
		/// <param name="clipRect">The clip rectangle.</param>
		/// <param name="state">The button state to draw.</param>
		/// <param name="showGripper">Whether the gripper is drawn on the thumb.</param>
		/// <returns>True if the thumb was drawn; false, always in this build, if the caller must draw it.</returns>
		public bool DrawScrollThumb( Orientation orientation, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState state, bool showGripper )
		{
			bool horizontal = orientation == Orientation.Horizontal;
			int stateId = this.GetStateId( state );

			if ( !this.DrawThemeBackground( ref drawParams, horizontal ? ThumbHorizontalPartId : ThumbVerticalPartId, stateId, rect, clipRect ) )
				return false;

			// The thumb is drawn, so a missing gripper does not make the call fail.
			if ( showGripper )
				this.DrawThemeBackground( ref drawParams, horizontal ? GripperHorizontalPartId : GripperVerticalPartId, stateId, rect, clipRect );

			return true;
		}

		// An inactive thumb draws disabled even under the mouse. A thumb being dragged stays
		// pressed while the mouse is off it.
		private int GetStateId( UIElementButtonState state )
		{
			if ( ( state & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
				return StateDisabled;

			if ( ( state & UIElementButtonState.MouseDown ) == UIElementButtonState.MouseDown )
				return StatePressed;

			if ( ( state & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
				return StateHot;

			return StateNormal;
		}

		#endregion //Methods
	}
}

using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Draws the parts of the SPIN theme class. Themes are not supported in this build, so
	/// nothing is drawn and the caller draws its own spin buttons.
	/// </summary>
	public class ThemedSpinButton : ThemeItemBase
	{
		#region Constants

		// SPIN part ids, numbered as in Windows. The horizontal "up" part points right.
		private const int UpPartId = 1;
		private const int DownPartId = 2;
		private const int RightPartId = 3;
		private const int LeftPartId = 4;

		// Spin-button state ids, numbered as in Windows; the same for every part.
		private const int StateNormal = 1;
		private const int StateHot = 2;
		private const int StatePressed = 3;
		private const int StateDisabled = 4;

		#endregion //Constants

		#region Constructors

		internal ThemedSpinButton() : base( "SPIN" )
		{
		}

		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Draws a spin button pointing in the given direction.
		/// </summary>
		/// <param name="direction">The direction the button's arrow points.</param>
		/// <param name="drawParams">The draw params (includes the Graphics object).</param>
		/// <param name="rect">The button rectangle.</param>
		/// <param name="clipRect">The clip rectangle.</param>
		/// <param name="state">The button state to draw.</param>
		/// <returns>True if the button was drawn; false, always in this build, if the caller must draw it.</returns>
		public bool DrawSpinButton( ScrollButton direction, ref UIElementDrawParams drawParams, Rectangle rect, Rectangle clipRect, UIElementButtonState state )
		{
			return this.DrawThemeBackground( ref drawParams, this.GetPartId( direction ), this.GetStateId( state ), rect, clipRect );
		}

		// Min and Max share the values of Up and Right, so they map the same way.
		private int GetPartId( ScrollButton direction )
		{
			switch ( direction )
			{
				case ScrollButton.Down:
					return DownPartId;
				case ScrollButton.Left:
					return LeftPartId;
				case ScrollButton.Right:
					return RightPartId;
			}

			return UpPartId;
		}

		// An inactive button draws disabled even under the mouse. A button draws pressed only
		// while the mouse is down on it and over it.
		private int GetStateId( UIElementButtonState state )
		{
			if ( ( state & UIElementButtonState.Inactive ) == UIElementButtonState.Inactive )
				return StateDisabled;

			if ( ( state & UIElementButtonState.MouseDownAndOver ) == UIElementButtonState.MouseDownAndOver )
				return StatePressed;

			if ( ( state & UIElementButtonState.MouseOver ) == UIElementButtonState.MouseOver )
				return StateHot;

			return StateNormal;
		}

		#endregion //Methods
	}
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Drops a control down in a borderless form under a rectangle of its owner control, one
	/// drop-down per owner, and closes it up again.
	/// </summary>
	public sealed class DropDownManager
	{
		private static Dictionary<Control, DropDownFormBase> dropDowns = new Dictionary<Control, DropDownFormBase>();

		// Watches mouse presses while any drop-down is open; null while none is.
		private static PressMessageFilter pressFilter;

		private DropDownManager()
		{
		}

		#region IsDroppedDown

		/// <summary>
		/// Returns true while a control is dropped down for the owner.
		/// </summary>
		/// <param name="owner">The owner control.</param>
		public static bool IsDroppedDown( Control owner )
		{
			DropDownFormBase form;
			return null != owner && dropDowns.TryGetValue( owner, out form ) && form.Visible;
		}

		#endregion //IsDroppedDown

		#region DropDown

		/// <summary>
		/// Drops the control down for its owner, closing the owner's previous drop-down. The form
		/// is placed at the location (in the owner's coordinates); where it would leave the
		/// screen below, it goes above the exclusion rectangle instead.
		/// </summary>
		/// <param name="parameters">The owner, the control and where and how to drop it.</param>
		public static void DropDown( DropDownManagerParameters parameters )
		{
			Control owner = parameters.Owner;
			DropDownManager.CloseDropDown( owner );

			DropDownFormBase form = new DropDownFormBase( parameters );
			Rectangle bounds = new Rectangle( owner.PointToScreen( parameters.Location ), parameters.Size );
			Rectangle exclusion = owner.RectangleToScreen( parameters.ExclusionRect );
			Rectangle screen = Screen.FromControl( owner ).WorkingArea;

			if ( bounds.Bottom > screen.Bottom && exclusion.Top - bounds.Height >= screen.Top )
				bounds.Y = exclusion.Top - bounds.Height;

			bounds.X = Math.Max( screen.Left, Math.Min( bounds.X, screen.Right - bounds.Width ) );
			form.Bounds = bounds;

			if ( Corners.None != parameters.RoundedCorners )
				form.Region = DropDownManager.CreateRoundedRegion( new Rectangle( Point.Empty, bounds.Size ), parameters.RoundedCorners );

			// Where showing the form takes the focus anyway (Mono), a focused owner gets it back.
			bool ownerFocused = owner.ContainsFocus;
			dropDowns[ owner ] = form;

			if ( null == DropDownManager.pressFilter )
			{
				DropDownManager.pressFilter = new PressMessageFilter();
				Utilities.AddPreFilterMessageFilter( DropDownManager.pressFilter );
			}

			form.Show();

			if ( parameters.TakeFocus )
				parameters.DropDownControl.Focus();
			else if ( ownerFocused && ! owner.ContainsFocus )
				owner.Focus();

			if ( null != parameters.DroppedDownHandler )
				parameters.DroppedDownHandler( parameters.DropDownControl, EventArgs.Empty );
		}

		private static Region CreateRoundedRegion( Rectangle rect, Corners corners )
		{
			const int d = 6;

			using ( GraphicsPath path = new GraphicsPath() )
			{
				if ( 0 != ( corners & Corners.TopLeft ) )
					path.AddArc( rect.Left, rect.Top, d, d, 180, 90 );
				else
					path.AddLine( rect.Left, rect.Top, rect.Left, rect.Top );

				if ( 0 != ( corners & Corners.TopRight ) )
					path.AddArc( rect.Right - d, rect.Top, d, d, 270, 90 );
				else
					path.AddLine( rect.Right, rect.Top, rect.Right, rect.Top );

				if ( 0 != ( corners & Corners.BottomRight ) )
					path.AddArc( rect.Right - d, rect.Bottom - d, d, d, 0, 90 );
				else
					path.AddLine( rect.Right, rect.Bottom, rect.Right, rect.Bottom );

				if ( 0 != ( corners & Corners.BottomLeft ) )
					path.AddArc( rect.Left, rect.Bottom - d, d, d, 90, 90 );
				else
					path.AddLine( rect.Left, rect.Bottom, rect.Left, rect.Bottom );

				path.CloseFigure();
				return new Region( path );
			}
		}

		#endregion //DropDown

		#region CloseDropDown

		/// <summary>
		/// Closes the owner's drop-down, if any, and tells the close-up handler.
		/// </summary>
		/// <param name="owner">The owner control.</param>
		public static void CloseDropDown( Control owner )
		{
			DropDownFormBase form;

			if ( null == owner || ! dropDowns.TryGetValue( owner, out form ) )
				return;

			dropDowns.Remove( owner );

			if ( 0 == dropDowns.Count && null != DropDownManager.pressFilter )
			{
				Utilities.RemovePreFilterMessageFilter( DropDownManager.pressFilter );
				DropDownManager.pressFilter = null;
			}

			form.CloseUp();
		}

		#endregion //CloseDropDown

		#region PressMessageFilter

		/// <summary>
		/// Closes each drop-down that a mouse press falls outside of, where the press is not in
		/// its owner's exclusion rectangle either (that is left to the owner). The press itself
		/// goes on to its control.
		/// </summary>
		private class PressMessageFilter : IMessageFilter
		{
			private const int WM_NCLBUTTONDOWN = 0x00A1;
			private const int WM_NCRBUTTONDOWN = 0x00A4;
			private const int WM_NCMBUTTONDOWN = 0x00A7;
			private const int WM_LBUTTONDOWN = 0x0201;
			private const int WM_RBUTTONDOWN = 0x0204;
			private const int WM_MBUTTONDOWN = 0x0207;

			bool IMessageFilter.PreFilterMessage( ref Message m )
			{
				switch ( m.Msg )
				{
					case WM_LBUTTONDOWN:
					case WM_RBUTTONDOWN:
					case WM_MBUTTONDOWN:
					case WM_NCLBUTTONDOWN:
					case WM_NCRBUTTONDOWN:
					case WM_NCMBUTTONDOWN:
						Control control = Control.FromChildHandle( m.HWnd );

						if ( null == control )
							break;

						// A client press is in the control's coordinates, a non-client one in
						// the screen's.
						Point point = new Point( Utilities.GetXLParam( m.LParam ), Utilities.GetYLParam( m.LParam ) );

						if ( m.Msg >= WM_LBUTTONDOWN )
							point = control.PointToScreen( point );

						foreach ( KeyValuePair<Control, DropDownFormBase> pair in new List<KeyValuePair<Control, DropDownFormBase>>( dropDowns ) )
						{
							if ( ! pair.Value.Bounds.Contains( point ) &&
								! pair.Key.RectangleToScreen( pair.Value.ExclusionRect ).Contains( point ) )
								DropDownManager.CloseDropDown( pair.Key );
						}
						break;
				}

				return false;
			}
		}

		#endregion //PressMessageFilter

		#region DropDownFormBase

		/// <summary>
		/// The borderless form a control is dropped down in. It does not take the activation from
		/// the owner's form.
		/// </summary>
		public class DropDownFormBase : Form
		{
			private DropDownManagerParameters parameters;

			/// <summary>
			/// Creates the form holding the parameters' control.
			/// </summary>
			/// <param name="parameters">The owner, the control and the close-up handler.</param>
			protected internal DropDownFormBase( DropDownManagerParameters parameters )
			{
				this.parameters = parameters;
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				parameters.DropDownControl.Dock = DockStyle.Fill;
				this.Controls.Add( parameters.DropDownControl );
				parameters.DropDownControl.Visible = true;
			}

			/// <summary>
			/// The form shows without activating.
			/// </summary>
			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			internal Rectangle ExclusionRect
			{
				get { return this.parameters.ExclusionRect; }
			}

			internal void CloseUp()
			{
				// The control is given back, hidden, before the form goes, so it can be dropped
				// down again.
				this.Controls.Remove( this.parameters.DropDownControl );
				this.parameters.DropDownControl.Visible = false;
				this.Hide();
				this.Dispose();

				if ( null != this.parameters.CloseUpHandler )
					this.parameters.CloseUpHandler( this.parameters.DropDownControl, EventArgs.Empty );
			}
		}

		#endregion //DropDownFormBase
	}
}

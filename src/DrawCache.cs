using System.Collections;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Caches the pens that elements draw with.
	/// </summary>
	public sealed class DrawCache
	{
		#region PenType

		/// <summary>
		/// The kinds of pen the cache hands out.
		/// </summary>
		public enum PenType
		{
			/// <summary>A solid one-pixel pen.</summary>
			Solid,
		}

		#endregion //PenType

		private static readonly Hashtable pens = new Hashtable();

		private DrawCache()
		{
		}

		/// <summary>
		/// Returns how far a button's image moves in the given state: one pixel right and down
		/// while a push button is pressed, or a state button is down.
		/// </summary>
		internal static Size GetButtonImageOffset( UIElementButtonState buttonState, UIElementButtonStyle buttonStyle, UIElementButtonType buttonType )
		{
			bool pressed = UIElementButtonState.MouseDownAndOver == ( buttonState & UIElementButtonState.MouseDownAndOver ) ||
				( UIElementButtonType.StateButton == buttonType && 0 != ( buttonState & UIElementButtonState.StateButtonDown ) );

			return pressed && UIElementButtonStyle.FlatBorderless != buttonStyle ? new Size( 1, 1 ) : Size.Empty;
		}

		/// <summary>
		/// Returns the cached pen of the given kind and color. The pen is shared: callers must not
		/// dispose or change it.
		/// </summary>
		internal static Pen GetPen( PenType penType, Color color )
		{
			lock ( pens )
			{
				long key = ( (long)penType << 32 ) | (uint)color.ToArgb();
				Pen pen = pens[ key ] as Pen;

				if ( null == pen )
				{
					pen = new Pen( color );
					pens[ key ] = pen;
				}

				return pen;
			}
		}
	}
}

using System;
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// An item of an <see cref="IGContextMenu"/>.
	/// </summary>
	public class IGMenuItem : MenuItem
	{
		/// <summary>
		/// Creates an item with the text; "-" makes a separator.
		/// </summary>
		public IGMenuItem( string text )
			: base( text )
		{
		}

		/// <summary>
		/// Creates an item with the text and its click handler.
		/// </summary>
		public IGMenuItem( string text, EventHandler onClick )
			: base( text, onClick )
		{
		}
	}
}

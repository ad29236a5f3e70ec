using System;
using System.Drawing;

using Infragistics.Shared;

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// A list of colours of one's own, for a colour selector's palette or its user colours; it
	/// tells of each change.
	/// </summary>
	public class CustomColorCollection : ColorsCollectionBase
	{
		/// <summary>
		/// Occurs when a colour is added or the colours are cleared.
		/// </summary>
		public event EventHandler CollectionChanged;

		/// <summary>
		/// Adds the colour at the end.
		/// </summary>
		public void Add( Color color )
		{
			this.List.Add( color );
			this.OnCollectionChanged();
		}

		/// <summary>
		/// Removes all colours.
		/// </summary>
		public void Clear()
		{
			this.List.Clear();
			this.OnCollectionChanged();
		}

		private void OnCollectionChanged()
		{
			if ( null != this.CollectionChanged )
				this.CollectionChanged( this, EventArgs.Empty );
		}
	}
}

using System;

namespace Infragistics.Win
{
	/// <summary>
	/// Tells how the items of a value list changed.
	/// </summary>
	public class ValueListChangedEventArgs : EventArgs
	{
		private ValueListChangeType changeType;
		private ValueListItem valueListItem;

		/// <summary>
		/// Creates the arguments of a change.
		/// </summary>
		/// <param name="changeType">How the items changed.</param>
		/// <param name="valueListItem">The item added or removed; null when all were removed.</param>
		public ValueListChangedEventArgs( ValueListChangeType changeType, ValueListItem valueListItem )
		{
			this.changeType = changeType;
			this.valueListItem = valueListItem;
		}

		/// <summary>How the items changed.</summary>
		public ValueListChangeType ChangeType
		{
			get { return this.changeType; }
		}

		/// <summary>The item added or removed; null when all were removed.</summary>
		public ValueListItem ValueListItem
		{
			get { return this.valueListItem; }
		}
	}
}

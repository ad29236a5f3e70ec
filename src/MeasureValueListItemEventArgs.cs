using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Lets a handler measure an item of a value list: it sets the size in
	/// <see cref="MeasureItemEventArgs"/> and turns off <see cref="DoDefaultMeasuring"/>.
	/// </summary>
	public class MeasureValueListItemEventArgs : EventArgs
	{
		private MeasureItemEventArgs measureItemEventArgs;
		private ValueListItem valueListItem;
		private AppearanceData appearance;
		private bool doDefaultMeasuring = true;

		/// <summary>
		/// Creates the arguments with the measured size of the item.
		/// </summary>
		/// <param name="measureItemEventArgs">The graphics, the index and the measured size.</param>
		/// <param name="valueListItem">The item measured.</param>
		/// <param name="appearance">The item's resolved appearance.</param>
		public MeasureValueListItemEventArgs( MeasureItemEventArgs measureItemEventArgs, ValueListItem valueListItem, AppearanceData appearance )
		{
			this.measureItemEventArgs = measureItemEventArgs;
			this.valueListItem = valueListItem;
			this.appearance = appearance;
		}

		/// <summary>The graphics, the index and the measured size, which a handler may change.</summary>
		public MeasureItemEventArgs MeasureItemEventArgs
		{
			get { return this.measureItemEventArgs; }
		}

		/// <summary>The item measured.</summary>
		public ValueListItem ValueListItem
		{
			get { return this.valueListItem; }
		}

		/// <summary>The item's resolved appearance.</summary>
		public AppearanceData Appearance
		{
			get { return this.appearance; }
		}

		/// <summary>True to keep the measured size; false to take the size a handler set.</summary>
		public bool DoDefaultMeasuring
		{
			get { return this.doDefaultMeasuring; }
			set { this.doDefaultMeasuring = value; }
		}
	}
}

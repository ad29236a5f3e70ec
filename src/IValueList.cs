namespace Infragistics.Win
{
	/// <summary>
	/// A list that maps data values to display texts.
	/// </summary>
	public interface IValueList
	{
		/// <summary>
		/// Returns the data value shown by the given text, and its index; null and -1 if the
		/// list has no such text.
		/// </summary>
		object GetValue( string text, ref int index );

		/// <summary>
		/// Returns the text shown for the given data value, and its index; null and -1 if the list
		/// has no such value.
		/// </summary>
		string GetText( object dataValue, ref int index );
	}
}

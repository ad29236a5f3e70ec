namespace Infragistics.Win
{
	/// <summary>
	/// Handles the picking of a colour.
	/// </summary>
	public delegate void ColorSelectedEventHandler( object sender, ColorSelectedEventArgs e );
}

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Handles the StyleChanged event of the StyleManager.
	/// </summary>
	public delegate void StyleChangedEventHandler( object sender, StyleChangedEventArgs e );
}

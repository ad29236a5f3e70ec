namespace Infragistics.Win
{
	/// <summary>
	/// Handles a change of the edit state of a formatted-text editor.
	/// </summary>
	public delegate void EditStateChangedEventHandler( object sender, Infragistics.Win.FormattedLinkLabel.EditStateChangedEventArgs e );
}

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Handles a change of a custom property value.
	/// </summary>
	public delegate void CustomPropertyChangedEventHandler( object sender, CustomPropertyChangedEventArgs e );
}

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Handles the role inspector's question for the component role of a control.
	/// </summary>
	public delegate void QueryComponentRoleEventHandler( object sender, QueryComponentRoleEventArgs e );
}

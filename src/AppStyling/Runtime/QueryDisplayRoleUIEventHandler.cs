namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Handles the role inspector's question whether its UI may be shown.
	/// </summary>
	public delegate void QueryDisplayRoleUIEventHandler( object sender, QueryDisplayRoleUIEventArgs e );
}

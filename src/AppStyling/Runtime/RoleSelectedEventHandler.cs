namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Handles the choice of a role in the role inspector.
	/// </summary>
	public delegate void RoleSelectedEventHandler( object sender, RoleSelectedEventArgs e );
}

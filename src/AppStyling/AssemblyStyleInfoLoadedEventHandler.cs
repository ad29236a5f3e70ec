namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Handles the loading of the style information of assemblies.
	/// </summary>
	internal delegate void AssemblyStyleInfoLoadedEventHandler( object sender, AssemblyStyleInfoLoadedEventArgs e );
}

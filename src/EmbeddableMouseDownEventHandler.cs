namespace Infragistics.Win
{
	/// <summary>
	/// Handles a mouse button going down on an editor's element.
	/// </summary>
	public delegate void EmbeddableMouseDownEventHandler( object sender, EmbeddableMouseDownEventArgs e );
}

namespace Infragistics.Win
{
	/// <summary>
	/// The drop-indicator manager of the larger library that the style definitions name (its
	/// shared object); it is not part of this build.
	/// </summary>
	public class DragDropIndicatorManager
	{
	}
}

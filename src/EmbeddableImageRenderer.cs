namespace Infragistics.Win
{
	/// <summary>
	/// An editor of the larger library that the style definitions name (its shared object and
	/// roles); the editor itself is not part of this build.
	/// </summary>
	public class EmbeddableImageRenderer
	{
	}
}

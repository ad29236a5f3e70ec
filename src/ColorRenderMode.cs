namespace Infragistics.Win
{
	/// <summary>
	/// How colors are rendered.
	/// </summary>
	public enum ColorRenderMode
	{
		/// <summary>In color.</summary>
		Color,
	}
}

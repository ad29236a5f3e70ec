namespace Infragistics.Win
{
	/// <summary>
	/// Lets a caller supply appearance values: it sets those it wants and clears their flags.
	/// </summary>
	public delegate void ResolveAppearanceCallback( ref AppearanceData appearance, ref AppearancePropFlags requestedProps );
}

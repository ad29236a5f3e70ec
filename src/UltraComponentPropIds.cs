namespace Infragistics.Win
{
	/// <summary>
	/// Ids of the properties of the library's components.
	/// </summary>
	public enum UltraComponentPropIds
	{
		/// <summary>Enabled.</summary>
		Enabled,
		/// <summary>Visible.</summary>
		Visible,
	}
}

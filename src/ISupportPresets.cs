namespace Infragistics.Win
{
	/// <summary>
	/// Implemented by objects whose settings can be saved as presets.
	/// </summary>
	public interface ISupportPresets
	{
		/// <summary>
		/// Returns the names of the properties the given kinds of preset hold.
		/// </summary>
		string[] GetPresetProperties( PresetType presetType );

		/// <summary>
		/// Returns the name of the type presets are made for.
		/// </summary>
		string GetPresetTargetTypeName();
	}
}

namespace Infragistics.Win
{
	/// <summary>
	/// A boolean that can be left to a default.
	/// </summary>
	public enum DefaultableBoolean
	{
		/// <summary>Not set: the default applies.</summary>
		Default = 0,
		/// <summary>True.</summary>
		True = 1,
		/// <summary>False.</summary>
		False = 2,
	}
}

namespace Infragistics.Win
{
	/// <summary>
	/// How a drop-down list lines up with the rectangle it drops down under.
	/// </summary>
	public enum DropDownListAlignment
	{
		/// <summary>Left edges aligned.</summary>
		Left,
		/// <summary>Centred.</summary>
		Center,
		/// <summary>Right edges aligned.</summary>
		Right,
	}
}

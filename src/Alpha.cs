namespace Infragistics.Win
{
	/// <summary>
	/// The transparency of a part of an element.
	/// </summary>
	public enum Alpha
	{
		/// <summary>Taken from the resolved appearance; opaque if nothing sets it.</summary>
		Default,
		/// <summary>Drawn opaque.</summary>
		Opaque,
		/// <summary>Not drawn.</summary>
		Transparent,
	}
}

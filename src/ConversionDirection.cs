namespace Infragistics.Win
{
	/// <summary>
	/// Which way a value is converted between an owner and its editor.
	/// </summary>
	public enum ConversionDirection
	{
		/// <summary>From the owner's value to the editor's.</summary>
		OwnerToEditor,
		/// <summary>From the editor's value to the owner's.</summary>
		EditorToOwner,
	}
}

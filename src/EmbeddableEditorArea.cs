namespace Infragistics.Win
{
	/// <summary>
	/// The part of an embeddable element whose appearance is resolved.
	/// </summary>
	public enum EmbeddableEditorArea
	{
		/// <summary>The element as a whole.</summary>
		Default,
		/// <summary>The text area.</summary>
		Text,
	}
}

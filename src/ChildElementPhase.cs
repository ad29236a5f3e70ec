namespace Infragistics.Win
{
	/// <summary>
	/// The stages at which an editor element positions its children.
	/// </summary>
	public enum ChildElementPhase
	{
		/// <summary>Before the text element is placed.</summary>
		BeforeTextElement,
		/// <summary>After the text element is placed.</summary>
		AfterTextElement,
	}
}

namespace Infragistics.Win
{
	/// <summary>
	/// The input an element may ask to be told of.
	/// </summary>
	public enum UIElementInputType
	{
		/// <summary>The mouse entering and leaving the element.</summary>
		MouseEnterLeave,
		/// <summary>Mouse buttons going down and up on the element.</summary>
		MouseDownUp,
		/// <summary>A click on the element.</summary>
		MouseClick,
		/// <summary>A double click on the element.</summary>
		MouseDoubleClick,
	}
}

namespace Infragistics.Win.UltraWinScrollBar
{
	/// <summary>
	/// A scroll that a scroll bar performs.
	/// </summary>
	public enum ScrollBarAction
	{
		/// <summary>Forward by the small change.</summary>
		SmallIncrement,
		/// <summary>Back by the small change.</summary>
		SmallDecrement,
		/// <summary>Forward by the large change.</summary>
		LargeIncrement,
		/// <summary>Back by the large change.</summary>
		LargeDecrement,
		/// <summary>To the minimum.</summary>
		First,
		/// <summary>To the largest value the thumb can reach.</summary>
		Last,
	}
}

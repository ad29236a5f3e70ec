namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// The item a spin button moves to.
	/// </summary>
	public enum SpinButtonItem
	{
		/// <summary>The next item.</summary>
		NextItem,
		/// <summary>The previous item.</summary>
		PreviousItem,
		/// <summary>The next page.</summary>
		NextPage,
		/// <summary>The previous page.</summary>
		PreviousPage,
		/// <summary>The first item.</summary>
		First,
		/// <summary>The last item.</summary>
		Last,
	}
}

namespace Infragistics.Win
{
	/// <summary>
	/// An integer setting that may be left unset; <see cref="Default"/> is the unset value.
	/// </summary>
	public struct DefaultableInteger
	{
		/// <summary>
		/// The unset value.
		/// </summary>
		public static readonly DefaultableInteger Default = new DefaultableInteger();
	}
}

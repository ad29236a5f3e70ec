namespace Infragistics.Win
{
	/// <summary>
	/// How alpha blending is done.
	/// </summary>
	public enum AlphaBlendMode
	{
		/// <summary>No alpha blending.</summary>
		Disabled,
		/// <summary>Alpha blending where it is needed.</summary>
		Optimized,
	}
}

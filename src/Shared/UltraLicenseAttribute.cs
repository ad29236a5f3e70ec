using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Names the product a licensed component belongs to.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class, Inherited = false )]
	public sealed class UltraLicenseAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute for the given product name.
		/// </summary>
		public UltraLicenseAttribute( string productName )
		{
		}
	}
}

using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A category name read from the string table by its key.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	public sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		/// <summary>
		/// Creates the attribute for the given string table key.
		/// </summary>
		public LocalizedCategoryAttribute( string key ) : base( key )
		{
		}

		/// <summary>
		/// Returns the category name for the key; the key itself if the table has no such string.
		/// </summary>
		protected override string GetLocalizedString( string value )
		{
			return SR.GetString( value ) ?? value;
		}
	}
}

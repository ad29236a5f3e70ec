using System;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// A description read from the string table by its key.
	/// </summary>
	[AttributeUsage( AttributeTargets.All )]
	public sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool localized = false;

		/// <summary>
		/// Creates the attribute for the given string table key.
		/// </summary>
		public LocalizedDescriptionAttribute( string key ) : base( key )
		{
		}

		/// <summary>
		/// The description text; the key itself if the table has no such string.
		/// </summary>
		public override string Description
		{
			get
			{
				if ( ! this.localized )
				{
					this.localized = true;
					this.DescriptionValue = SR.GetString( base.Description ) ?? base.Description;
				}

				return base.Description;
			}
		}
	}
}

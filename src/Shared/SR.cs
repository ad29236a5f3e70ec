using System;
using System.Globalization;
using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// Reads the library's strings from its string table.
	/// </summary>
	public sealed class SR
	{
		private static readonly ResourceManager resources = new ResourceManager( "Shared.strings", typeof( SR ).Assembly );

		private SR()
		{
		}

		/// <summary>
		/// Returns the string with the given name, or null if the table has none.
		/// </summary>
		public static string GetString( string name )
		{
			return resources.GetString( name, CultureInfo.CurrentUICulture );
		}

		/// <summary>
		/// Returns the string with the given name, with the arguments formatted into it.
		/// </summary>
		public static string GetString( string name, params object[] args )
		{
			string format = GetString( name );

			if ( null == format || null == args || 0 == args.Length )
				return format;

			return string.Format( CultureInfo.CurrentCulture, format, args );
		}
	}
}

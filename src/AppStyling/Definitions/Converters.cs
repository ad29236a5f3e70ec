using System.Drawing;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// The converters that custom style properties can name.
	/// </summary>
	public sealed class Converters
	{
		/// <summary>
		/// Colours that must be opaque: a colour with transparency is taken without it.
		/// </summary>
		public static readonly AppStylePropertyConverter OpaqueColors = new OpaqueColorConverter();

		private Converters()
		{
		}

		private class OpaqueColorConverter : AppStylePropertyConverter
		{
			public override bool Validate( AppStyleProperty property, ref object value, out string errorMessage )
			{
				if ( value is Color && ! ( (Color)value ).IsEmpty && 255 != ( (Color)value ).A )
					value = Color.FromArgb( 255, (Color)value );

				return base.Validate( property, ref value, out errorMessage );
			}
		}
	}
}

using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Win
{
	/// <summary>
	/// Limits the values a property or an editor accepts.
	/// </summary>
	public class ValueConstraint
	{
		private object minInclusive = null;

		/// <summary>
		/// The smallest value accepted, or null for no minimum.
		/// </summary>
		public object MinInclusive
		{
			get { return this.minInclusive; }
			set { this.minInclusive = value; }
		}

		/// <summary>
		/// Takes from the source the limits this constraint does not set.
		/// </summary>
		public void Merge( ValueConstraint source )
		{
			if ( null != source && null == this.minInclusive )
				this.minInclusive = source.minInclusive;
		}

		/// <summary>
		/// Converts a value to the given type: strings through the type's converter in the given
		/// culture, enums by name or number, other values through Convert.
		/// </summary>
		public static object ValueToDataValue( object value, Type type, CultureInfo culture, string format )
		{
			if ( null == value || type.IsInstanceOfType( value ) )
				return value;

			if ( type.IsEnum )
				return value is string ? Enum.Parse( type, (string)value, true ) : Enum.ToObject( type, value );

			if ( value is string )
				return TypeDescriptor.GetConverter( type ).ConvertFromString( null, culture, (string)value );

			return Convert.ChangeType( value, type, culture );
		}
	}
}

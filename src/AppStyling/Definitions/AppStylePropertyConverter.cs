using System;
using System.ComponentModel;

using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Converts custom property values to and from the strings a style library stores, and
	/// checks them against the property's constraint.
	/// </summary>
	public class AppStylePropertyConverter
	{
		/// <summary>
		/// The converter used by properties that name none.
		/// </summary>
		internal static readonly AppStylePropertyConverter Default = new AppStylePropertyConverter();

		/// <summary>
		/// Converts the stored string to a value of the property's type.
		/// </summary>
		public virtual object ConvertFromString( AppStyleProperty property, string value )
		{
			if ( null == value )
				return null;

			if ( property.PropertyType.IsEnum )
				return Enum.Parse( property.PropertyType, value, true );

			return TypeDescriptor.GetConverter( property.PropertyType ).ConvertFromString( null, StyleUtilities.CultureInfo, value );
		}

		/// <summary>
		/// Converts a value of the property's type to the string a style library stores.
		/// </summary>
		public virtual string ConvertToString( AppStyleProperty property, object value )
		{
			if ( null == value )
				return null;

			return TypeDescriptor.GetConverter( property.PropertyType ).ConvertToString( null, StyleUtilities.CultureInfo, value );
		}

		/// <summary>
		/// Returns the value a reset gives the property: its default value.
		/// </summary>
		public virtual object GetResetValue( AppStyleProperty property )
		{
			return property.DefaultValue;
		}

		/// <summary>
		/// Returns true if the value differs from the property's default value.
		/// </summary>
		public virtual bool ShouldSerialize( AppStyleProperty property, object value )
		{
			return ! object.Equals( value, property.DefaultValue );
		}

		/// <summary>
		/// Checks the value against the property's constraint; returns false with a message if
		/// it does not meet it.
		/// </summary>
		public virtual bool Validate( AppStyleProperty property, ref object value, out string errorMessage )
		{
			errorMessage = null;
			ValueConstraint constraint = property.Constraint;

			if ( null == constraint || null == constraint.MinInclusive || ! ( value is IComparable ) )
				return true;

			object minimum = ValueConstraint.ValueToDataValue( constraint.MinInclusive, value.GetType(), StyleUtilities.CultureInfo, null );

			if ( ( (IComparable)value ).CompareTo( minimum ) < 0 )
			{
				errorMessage = SR.GetString( "ValueBelowMinimum", property.PropertyName, constraint.MinInclusive );
				return false;
			}

			return true;
		}
	}
}

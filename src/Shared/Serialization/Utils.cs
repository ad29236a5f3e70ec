using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// Helpers for writing and reading properties in ISerializable implementations.
	/// </summary>
	public sealed class Utils
	{
		private Utils()
		{
		}

		/// <summary>
		/// Returns true if there is a value and its type is serializable.
		/// </summary>
		public static bool IsSafelySerializable( object value )
		{
			return null != value && value.GetType().IsSerializable;
		}

		/// <summary>
		/// Adds the value to the serialization info under the given name.
		/// </summary>
		public static void SerializeProperty( SerializationInfo info, string name, object value )
		{
			info.AddValue( name, value );
		}

		/// <summary>
		/// Returns the entry's value as the given type, converting it if needed; the default value
		/// if it cannot be converted.
		/// </summary>
		public static object DeserializeProperty( SerializationEntry entry, Type type, object defaultValue )
		{
			object value = entry.Value;

			if ( null == value )
				return type.IsValueType ? defaultValue : null;

			if ( type.IsInstanceOfType( value ) )
				return value;

			try
			{
				if ( type.IsEnum )
					return value is string ? Enum.Parse( type, (string)value ) : Enum.ToObject( type, value );

				TypeConverter converter = TypeDescriptor.GetConverter( type );

				if ( converter.CanConvertFrom( value.GetType() ) )
					return converter.ConvertFrom( value );

				return Convert.ChangeType( value, type );
			}
			catch ( Exception )
			{
				return defaultValue;
			}
		}
	}
}

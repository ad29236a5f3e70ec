namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Caches a component role's resolved property values by index.
	/// </summary>
	internal class StylePropertyCache
	{
		private object[] values;
		private bool[] cached;

		internal StylePropertyCache( int count )
		{
			this.values = new object[ count ];
			this.cached = new bool[ count ];
		}

		/// <summary>The number of values the cache holds.</summary>
		internal int PropertiesCacheCount
		{
			get { return this.values.Length; }
		}

		/// <summary>Caches the value at the index.</summary>
		internal void CachePropertyValue( int index, object value )
		{
			this.values[ index ] = value;
			this.cached[ index ] = true;
		}

		/// <summary>Returns true with the cached value if the index holds one.</summary>
		internal bool GetCachedProperty( int index, out object value )
		{
			value = this.values[ index ];
			return this.cached[ index ];
		}

		/// <summary>Forgets every cached value.</summary>
		internal void ClearCachedPropertyValues()
		{
			for ( int i = 0; i < this.values.Length; i++ )
			{
				this.values[ i ] = null;
				this.cached[ i ] = false;
			}
		}

		/// <summary>
		/// Returns true if the value is null or equals one of the default values.
		/// </summary>
		internal static bool IsValueDefault( object[] defaultValues, object value )
		{
			if ( null == value )
				return true;

			if ( null != defaultValues )
			{
				foreach ( object defaultValue in defaultValues )
				{
					if ( object.Equals( defaultValue, value ) )
						return true;
				}
			}

			return false;
		}
	}
}

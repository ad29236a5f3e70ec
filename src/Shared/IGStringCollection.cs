using System;
using System.Collections.Generic;

namespace Infragistics.Shared
{
	/// <summary>
	/// A list of strings that can be cloned.
	/// </summary>
	public class IGStringCollection : List<string>, ICloneable
	{
		/// <summary>
		/// Returns a new collection holding the same strings.
		/// </summary>
		public object Clone()
		{
			IGStringCollection clone = new IGStringCollection();
			clone.AddRange( this );
			return clone;
		}
	}
}

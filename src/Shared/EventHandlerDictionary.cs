using System;
using System.Collections;

namespace Infragistics.Shared
{
	/// <summary>
	/// Holds event handlers by key, combining the handlers added under the same key.
	/// </summary>
	public class EventHandlerDictionary
	{
		#region Private Members

		private Hashtable handlers;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a dictionary with room for the given number of keys.
		/// </summary>
		public EventHandlerDictionary( int capacity )
		{
			this.handlers = new Hashtable( capacity );
		}

		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Returns the combined handler for the key, or null.
		/// </summary>
		public Delegate this[ object key ]
		{
			get { return this.handlers[ key ] as Delegate; }
		}

		/// <summary>
		/// Adds a handler under the key.
		/// </summary>
		public void AddHandler( object key, Delegate value )
		{
			this.handlers[ key ] = Delegate.Combine( this[ key ], value );
		}

		/// <summary>
		/// Removes a handler from the key.
		/// </summary>
		public void RemoveHandler( object key, Delegate value )
		{
			Delegate remaining = Delegate.Remove( this[ key ], value );

			if ( null == remaining )
				this.handlers.Remove( key );
			else
				this.handlers[ key ] = remaining;
		}

		#endregion //Methods
	}
}

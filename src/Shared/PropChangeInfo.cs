using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Describes a property change: the object that changed, the property id and the change that
	/// triggered it, if any.
	/// </summary>
	public class PropChangeInfo
	{
		#region Private Members

		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="source">The object whose property changed.</param>
		/// <param name="propId">The id of the property that changed.</param>
		/// <param name="trigger">The change on another object that caused this one, or null.</param>
		public PropChangeInfo( object source, Enum propId, PropChangeInfo trigger )
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The object whose property changed.
		/// </summary>
		public object Source
		{
			get { return this.source; }
		}

		/// <summary>
		/// The id of the property that changed.
		/// </summary>
		public Enum PropId
		{
			get { return this.propId; }
		}

		/// <summary>
		/// The change that triggered this one, or null.
		/// </summary>
		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the first change in the trigger chain, starting with this one, whose property id
		/// equals the given id; null if there is none.
		/// </summary>
		public PropChangeInfo FindPropId( Enum propId )
		{
			for ( PropChangeInfo info = this; null != info; info = info.trigger )
			{
				if ( object.Equals( info.propId, propId ) )
					return info;
			}

			return null;
		}

		/// <summary>
		/// Returns the first source in the trigger chain, starting with this one, that is of the
		/// given type; null if there is none.
		/// </summary>
		public object FindSource( Type type )
		{
			for ( PropChangeInfo info = this; null != info; info = info.trigger )
			{
				if ( type.IsInstanceOfType( info.source ) )
					return info.source;
			}

			return null;
		}

		#endregion //Methods
	}
}

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for sub objects identified by a key in a keyed collection.
	/// </summary>
	public abstract class KeyedSubObjectBase : SubObjectBase
	{
		#region Private Members

		private string key;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a new instance with no key.
		/// </summary>
		protected KeyedSubObjectBase()
		{
		}

		/// <summary>
		/// Creates a new instance with the given key.
		/// </summary>
		protected KeyedSubObjectBase( string key )
		{
			this.key = key;
		}

		#endregion //Constructor

		#region Key

		/// <summary>
		/// The key that identifies this object in its collection.
		/// </summary>
		public virtual string Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		/// <summary>
		/// Clears the key.
		/// </summary>
		public virtual void ResetKey()
		{
			this.Key = null;
		}

		#endregion //Key
	}
}

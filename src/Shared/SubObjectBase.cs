using System;
using System.Runtime.Serialization;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base class for objects owned by another object, which report their property changes and
	/// their disposal to it.
	/// </summary>
	public abstract class SubObjectBase : DisposableObject
	{
		#region Private Members

		private object tag = null;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

		#endregion //Private Members

		#region Events

		/// <summary>
		/// Occurs when a property of this object, or of one of its sub objects, has changed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		/// <summary>
		/// Occurs when this object is disposed.
		/// </summary>
		public event SubObjectDisposedEventHandler SubObjectDisposed;

		#endregion //Events

		#region Properties

		/// <summary>
		/// Gets or sets an object that holds data about this object.
		/// </summary>
		public virtual object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// A handler to hook to the SubObjectPropChanged event of sub objects; it calls
		/// <see cref="OnSubObjectPropChanged"/>.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if ( null == this.subObjectPropChangeHandler )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Raises SubObjectPropChanged for the given property.
		/// </summary>
		protected void NotifyPropChange( Enum propId )
		{
			this.NotifyPropChange( propId, null );
		}

		/// <summary>
		/// Raises SubObjectPropChanged for the given property, keeping the change that triggered it.
		/// </summary>
		protected void NotifyPropChange( Enum propId, PropChangeInfo trigger )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( null != handler )
				handler( new PropChangeInfo( this, propId, trigger ) );
		}

		/// <summary>
		/// Called when a sub object hooked through <see cref="SubObjectPropChangeHandler"/> has changed.
		/// </summary>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
		}

		/// <summary>
		/// Raises SubObjectDisposed.
		/// </summary>
		protected override void OnDispose()
		{
			SubObjectDisposedEventHandler handler = this.SubObjectDisposed;

			if ( null != handler )
				handler( this );
		}

		/// <summary>
		/// Returns true if the Tag holds a value that can be serialized.
		/// </summary>
		protected bool ShouldSerializeTag()
		{
			return Infragistics.Shared.Serialization.Utils.IsSafelySerializable( this.tag );
		}

		/// <summary>
		/// Clears the Tag.
		/// </summary>
		public void ResetTag()
		{
			this.Tag = null;
		}

		/// <summary>
		/// Adds the Tag to the serialization info under "Tag" when it should be serialized.
		/// </summary>
		protected void SerializeTag( SerializationInfo info )
		{
			if ( this.ShouldSerializeTag() )
				info.AddValue( "Tag", this.tag );
		}

		/// <summary>
		/// Reads the Tag from a serialization entry.
		/// </summary>
		protected void DeserializeTag( SerializationEntry entry )
		{
			this.tag = entry.Value;
		}

		#endregion //Methods
	}
}

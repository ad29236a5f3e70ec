using System;
using System.Runtime.Serialization;

using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// Holds an owner's appearance: creates it on first use and passes its changes on.
	/// </summary>
	[Serializable]
	public class AppearanceHolder : ISerializable, IDeserializationCallback
	{
		#region Private Members

		private AppearanceBase appearance = null;

		[NonSerialized]
		private AppearancesCollection collection = null;

		#endregion //Private Members

		#region Events

		/// <summary>
		/// Occurs when a property of the held appearance changes; the appearance's own change
		/// info is passed on.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged;

		#endregion //Events

		#region Constructors

		/// <summary>
		/// Creates an empty holder.
		/// </summary>
		public AppearanceHolder()
		{
		}

		/// <summary>
		/// Creates a holder from serialized data.
		/// </summary>
		protected AppearanceHolder( SerializationInfo info, StreamingContext context )
		{
			this.appearance = (AppearanceBase)info.GetValue( "Appearance", typeof( AppearanceBase ) );
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// The held appearance; reading it creates one if there is none.
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				if ( null == this.appearance )
					this.Appearance = new Appearance();

				return this.appearance;
			}
			set
			{
				if ( value == this.appearance && null != value )
					return;

				this.Unhook();
				this.appearance = value;
				this.Hook();
			}
		}

		/// <summary>
		/// The appearances collection of the owner.
		/// </summary>
		public AppearancesCollection Collection
		{
			get { return this.collection; }
			set { this.collection = value; }
		}

		/// <summary>
		/// Returns true if the holder holds an appearance.
		/// </summary>
		public bool HasAppearance
		{
			get { return null != this.appearance; }
		}

		/// <summary>
		/// The appearance that holds the values: the root of a linked appearance, else the held
		/// appearance itself.
		/// </summary>
		public Appearance RootAppearance
		{
			get
			{
				LinkedAppearance linked = this.appearance as LinkedAppearance;

				if ( null != linked && linked.HasRootAppearance )
					return linked.RootAppearance;

				return this.appearance as Appearance;
			}
		}

		#endregion //Properties

		#region Methods

		private void Hook()
		{
			if ( null != this.appearance )
			{
				this.appearance.Holder = this;
				this.appearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnAppearancePropChanged );
			}
		}

		private void Unhook()
		{
			if ( null != this.appearance )
			{
				this.appearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnAppearancePropChanged );

				if ( this == this.appearance.Holder )
					this.appearance.Holder = null;
			}
		}

		private void OnAppearancePropChanged( PropChangeInfo propChange )
		{
			SubObjectPropChangeEventHandler handler = this.SubObjectPropChanged;

			if ( null != handler )
				handler( propChange );
		}

		/// <summary>
		/// Releases the held appearance.
		/// </summary>
		public void Reset()
		{
			this.Unhook();
			this.appearance = null;
		}

		/// <summary>
		/// Returns true if the held appearance has anything to save.
		/// </summary>
		public bool ShouldSerialize()
		{
			return null != this.appearance && this.appearance.ShouldSerialize();
		}

		/// <summary>
		/// Writes the held appearance.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Appearance", this.appearance );
		}

		/// <summary>
		/// Hooks the deserialized appearance.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			this.Hook();
		}

		#endregion //Methods
	}
}

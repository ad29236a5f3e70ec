using Infragistics.Shared;
using Infragistics.Win.AppStyling.Definitions;
using System;
using System.Collections;
using System.ComponentModel;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A strongly-typed collection of ComponentStyleSetting items accessible by index and/or key.
	/// </summary>
	/// <seealso cref="ComponentStyleSettings"/>
	/// <seealso cref="ComponentStyleSettingsCollection"/>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
	public class ComponentStyleSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private Members

		// set by the contructor only
		private StyleSetSettings owner;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// The collection is filled from the style set info, with one wrapper for each component
		/// style already defined.
		/// </summary>
		internal ComponentStyleSettingsCollection ( StyleSetSettings owner )
		{
			this.owner = owner;

			// only enumerate if this styleset has any defined component styles.
			if ( owner.Info.GetComponentStyleCount() > 0 )
			{
				// It needs to be a copy of the contents not a reference
				// to the container, as its contents can change, thus invalidating
				// the results.
				IDictionaryEnumerator e = this.owner.Info.GetComponentStyleEnumerator();

				// load all of the information into our collection
				while ( e.MoveNext() )
					this.Add( (string)( e.Key ), (ComponentStyleInfo)( e.Value ) );
			}
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region InitialCapacity

		/// <summary>
		/// Provides the initial capacity of the collection storage.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 3; }
		}
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}
		#endregion // IsReadOnly

		#region AllowEmptyKeys
		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get { return false; }
		}
		#endregion // AllowEmptyKeys

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return SR.GetString( "CollectionCount", this.Count );
		}

		#endregion // ToString

		#endregion // Base Class Overrides

		#region Indexers

		/// <summary>
		/// Returns the 'ComponentStyleSettings' instance at the specified index location.
		/// </summary>
		public ComponentStyleSettings this [ int index ] { get { return this.GetItem( index ) as ComponentStyleSettings; } }

		/// <summary>
		/// Returns the 'ComponentStyleSettings' instance associated with the specified key.
		/// </summary>
		public ComponentStyleSettings this [ string key ] { get { return this.GetItem( key ) as ComponentStyleSettings; } }

		#endregion // Indexers	

		#region Properties

		#region Public Properties

		#region Owner

		internal StyleSetSettings Owner { get { return this.owner; } }

		#endregion // Owner	
	
		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Add

		/// <summary>
		/// Adds a new 'ComponentStyle' at the end of the collection.
		/// </summary>
		/// <param name="componentName">The name of the new component style.</param>
		public ComponentStyleSettings Add(string componentName)
		{
			// make sure we don't already have one of this name
			if( this.Owner.Info.GetComponentStyle( componentName ) != null )
				throw new InvalidOperationException( "A 'ComponentStyleSettings' for the specified name already exists." );
			
			// The existence check above makes sure a new entry is created here, never an existing
			// one reused.
			ComponentStyleInfo componentInfo = this.Owner.Info.GetComponentStyle( componentName, true, true );

			return this.Add( componentName, componentInfo );
		}

		private ComponentStyleSettings Add(string componentName, ComponentStyleInfo componentInfo)
		{
			ComponentStyleSettings instance = new ComponentStyleSettings( this.owner, componentName, componentInfo );
			this.InternalAdd( instance );
			return instance;
		}
		#endregion // Add

		#region Clear

		/// <summary>
		/// Clears all contents from the collection.
		/// </summary>
		public void Clear()
		{
			// Items are removed from the end backward so the indexes still to be visited do not
			// move as each removal also updates the info.
			for( int i = Count - 1; i >= 0; i-- )
				this.RemoveAt( i );
		}
		#endregion // Clear

		#region Flush

		// Flush method so custom CodeDom stuff in the styleset serialization 
		// can call it to make sure ShouldSerialize is correct without having to call
		// Flush on the styleset set settings.
		// 
		internal void Flush( )
		{
			for ( int i = 0, count = this.Count; i < count; i++ )
				this[ i ].Flush( );
		}

		#endregion // Flush

		#region GetComponentStyle

		/// <summary>
		/// Returns the specified ComponentStyleSettings instance, optionally creating a new one, if it doesn't exist.
		/// </summary>
		/// <param name="name">The key of the ComponentStyleSettings instance.</param>
		/// <param name="createIfNull">If the ComponentStyleSettings doesn't exist and this argument is true, then a new one will be created and returned. If this argument is false and the ComponentStyleSettings doesn't exist, then null is returned.</param>
		/// <returns>The ComponentStyleSettings that was new or null.</returns>
		public ComponentStyleSettings GetComponentStyle( string name, bool createIfNull )
		{
			int index = this.IndexOf( name );
			ComponentStyleSettings settings;
			if ( index >= 0 )
				settings = this[ index ];
			else if ( createIfNull )
				settings = this.Add( name );
			else
				settings = null;

			return settings;
		}

		#endregion // GetComponentStyle

		#region Remove		

		/// <summary>
		/// Removes the component style item with the specified key.
		/// </summary>
		/// <param name="key">The key of component style item to be removed.</param>
		public void Remove( string key )
		{
			this.RemoveAt( this.IndexOf( key ) );
		}

		/// <summary>
		/// Removes the specified component style settings.
		/// </summary>
		/// <param name="settings"></param>
		public void Remove( ComponentStyleSettings settings )
		{
			this.Remove( settings.Key );
		}

		#endregion // Remove

		#region RemoveAt

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">Location of item to remove.</param>
		public void RemoveAt(int index)
		{
			if(index >= this.Count)
				throw new ArgumentOutOfRangeException();

			// clear the existing info first
			ComponentStyleSettings item = this[ index ];
			// The info entry is removed before the wrapper. A negative index from a failed IndexOf
			// passes the range check and then fails on the indexer.
			this.Owner.Info.RemoveComponentStyle( item.Key );
			this.InternalRemoveAt( index );
		}
		#endregion // RemoveAt

		#region ShouldSerialize
		/// <summary>
		/// Returns true if the ComponentStyleSettingsCollection should be serialized into CodeDom.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach ( ComponentStyleSettings settings in this )
			{
				if (settings.ShouldSerialize())
					return true;
			}
			return false;
		}
		#endregion // ShouldSerialize
		#endregion // Public Methods

		#endregion // Methods				
	}

	/// <summary>
	/// This represents a component-specific mapping of properties and their corresponding style.
	/// </summary>
	public class ComponentStyleSettings : CustomPropertyOwnerSettingsBase
	{
		#region Private Members

		// instance
		private ComponentStyleInfo info;
		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Contructor
		/// </summary>
		internal ComponentStyleSettings(StyleSetSettings owner, string name, ComponentStyleInfo info)
			: base( owner, name, info )
		{
			this.info = info;
		}
		#endregion // Constructor

		#region Overridable Methods

		/// <summary>
		/// These properties are shown only when the StyleManager reports the component supports
		/// them; the descriptor name is parsed as the enum member, ignoring case.
		/// </summary>
		internal override bool ShouldIncludeProperty( System.ComponentModel.PropertyDescriptor propertyDescriptor, Attribute[] attributes )
		{
			switch ( propertyDescriptor.Name )
			{
				case "HeaderStyle":
				case "ButtonStyle":
				case "ViewStyle":
				case "ResolutionOrder":
				case "UseFlatMode":
				case "UseOsThemes":
					{
						SupportedComponentProperties property = (SupportedComponentProperties)Enum.Parse(typeof(SupportedComponentProperties), propertyDescriptor.Name, true);
						// Key is the component name used for the StyleManager lookup.
						return StyleManager.IsPropertySupported( this.Key, property );
					}
			}

			return true;
		}

		#endregion // Overridable Methods

		#region Base class overrides

		#region HeaderStyle

		/// <summary>
		/// Returns or sets the HeaderStyle
		/// </summary>
		[LocalizedDescription( "LD_ComponentStyleSettings_P_HeaderStyle" )]
		[Category( "LC_Appearance" )]
		[DefaultValue( HeaderStyle.Default )]
		public HeaderStyle HeaderStyle
		{
			get
			{
				return this.info.HeaderStyle;
			}

			set
			{
				this.info.HeaderStyle = value;
			}
		}

		#endregion // HeaderStyle

		#region ButtonStyle

		/// <summary>
		/// Returns or sets the ButtonStyle
		/// </summary>
		[LocalizedDescription( "LD_ComoponentStyleSettings_P_ButtonStyle" )]
		[Category( "LC_Appearance" )]
		[DefaultValue( UIElementButtonStyle.Default )]		
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.info.ButtonStyle;
			}

			set
			{
				this.info.ButtonStyle = value;
			}
		}

		#endregion // ButtonStyle

		#region ViewStyle

		/// <summary>
		/// Returns or sets the ViewStyle property.
		/// </summary>
		[LocalizedDescription( "LD_ComponentStyleSettings_P_ViewStyle" )]
		[Category( "LC_Appearance" )]
		[DefaultValue( ViewStyle.Default )]
		public ViewStyle ViewStyle
		{
			get
			{
				return this.info.ViewStyle;
			}
			set
			{
				this.info.ViewStyle = value;
			}
		}

		#endregion // ViewStyle

		#region UseFlatMode

		/// <summary>
		/// Returns or sets the flat mode
		/// </summary>
		[LocalizedDescription( "LD_ComponentStyleSettings_P_UseFlatMode" )]
		[Category( "LC_Appearance" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean UseFlatMode
		{
			get
			{
				return this.info.UseFlatMode;
			}
			set
			{
				this.info.UseFlatMode = value;
			}
		}

		#endregion // UseFlatMode

		#region UseOsThemes

		/// <summary>
		/// Returns or sets the UseOsThemes propert.
		/// </summary>
		[LocalizedDescription( "LD_ComponentStyleSettings_P_UseOsThemes" )]
		[Category( "LC_Appearance" )]
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean UseOsThemes
		{
			get
			{
				return this.info.UseOsThemes;
			}
			set
			{
				this.info.UseOsThemes = value;
			}
		}

		#endregion // UseOsThemes

		#region ResolutionOrder

		/// <summary>
		/// Returns or sets the ResolutionOrder property
		/// </summary>
		[LocalizedDescription( "LD_ComponentStyleSettings_P_ResolutionOrder" )]
		[Category( "LC_Behavior" )]
		[DefaultValue( Infragistics.Win.AppStyling.ResolutionOrder.Default )]
		public ResolutionOrder ResolutionOrder
		{
			get
			{
				return this.info.ResolutionOrder;
			}

			set
			{
				this.info.ResolutionOrder = value;
			}
		}
		#endregion // ResolutionOrder

		#region GetPropertiesDefinitions
		
		internal override AppStyleProperty[] GetPropertiesDefinitions()
		{
			return StyleManager.GetComponentProperties( this.Key );
		}

		#endregion // GetPropertiesDefinitions			

		#region Reset

		/// <summary>
		/// Resets the because these values are defined, resetting all local values.
		/// </summary>
		public override void Reset( )
		{
			// Each default is written through its setter, so the underlying info is reset as well.
			this.ButtonStyle = UIElementButtonStyle.Default;		
			this.HeaderStyle = HeaderStyle.Default;
			this.ResolutionOrder = Infragistics.Win.AppStyling.ResolutionOrder.Default;
			this.ViewStyle = Win.AppStyling.ViewStyle.Default;
			this.UseFlatMode = DefaultableBoolean.Default;
			this.UseOsThemes = DefaultableBoolean.Default;
			base.Reset( );
		}

		#endregion // Reset

		#endregion // Base class overrides
	}


	/// <summary>
	/// A strongly-typed collection of StyleRoleSetting items accessible by index and/or key.
	/// </summary>
	/// <seealso cref="StyleSettings"/>
	/// <seealso cref="StyleSettingsCollection"/>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
	public class StyleSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Private Members

		// set by the contructor only
		private StyleSetSettings owner;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// One wrapper is made for each style already defined in the style set info.
		/// </summary>
		internal StyleSettingsCollection ( StyleSetSettings owner )
		{
			this.owner = owner;

			// only enumerate if this styleset has any defined styles.
			if ( owner.Info.GetStyleCount() > 0 )
			{
				// It needs to be a copy of the contents not a reference
				// to the container, as its contents can change, thus invalidating
				// the results.
				IDictionaryEnumerator e = this.owner.Info.GetStyleEnumerator();

				// load all of the information into our collection
				while ( e.MoveNext() )
					this.Add( (string)( e.Key ), (StyleInfo)( e.Value ) );
			}
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region InitialCapacity

		/// <summary>
		/// Provides the initial capacity of the collection storage.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 3; }
		}
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}
		#endregion // IsReadOnly

		#region AllowEmptyKeys
		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get { return false; }
		}
		#endregion // AllowEmptyKeys

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return SR.GetString( "CollectionCount", this.Count );
		}

		#endregion // ToString

		#endregion // Base Class Overrides

		#region Indexers

		/// <summary>
		/// Returns the 'StyleSettings' instance at the specified index location.
		/// </summary>
		public StyleSettings this [ int index ] { get { return this.GetItem( index ) as StyleSettings; } }

		/// <summary>
		/// Returns the 'StyleSettings' instance associated with the specified key.
		/// </summary>
		public StyleSettings this [ string key ] { get { return this.GetItem( key ) as StyleSettings; } }

		#endregion // Indexers	

		#region Properties

		#region Public Properties

		#region Owner

		internal StyleSetSettings Owner { get { return this.owner; } }

		#endregion // Owner	
	
		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Add

		/// <summary>
		/// Adds a new 'StyleRole' at the end of the collection.
		/// </summary>
		/// <param name="roleName">The name of the new StyleRoleSetting</param>
		public StyleSettings Add(string roleName)
		{
			// make sure we don't already have one of this name
            if (this.Owner.Info.GetStyle(roleName) != null)
				throw new InvalidOperationException( "A 'StyleSettings' for the specified name already exists." );
			
			StyleInfo roleInfo = this.Owner.Info.GetStyle( roleName, true, true );

			return this.Add( roleName, roleInfo );
		}

		private StyleSettings Add(string name, StyleInfo roleInfo)
		{
			StyleSettings instance = new StyleSettings( this.owner, name, roleInfo );
			this.InternalAdd( instance );
			return instance;
		}
		#endregion // Add

		#region Clear

		/// <summary>
		/// Clears all contents from the collection.
		/// </summary>
		public void Clear()
		{
			for( int i = Count - 1; i >= 0; i-- )
				this.RemoveAt( i );
		}
		#endregion // Clear

		#region Flush

		// Flush method so custom CodeDom stuff in the styleset serialization 
		// can call it to make sure ShouldSerialize is correct without having to call
		// Flush on the styleset set settings.
		// 
		internal void Flush( )
		{
			for ( int i = 0, count = this.Count; i < count; i++ )
				this[ i ].Flush( );
		}

		#endregion // Flush

		#region GetStyle

		/// <summary>
		/// Returns the specified StyleSettings instance, optionally creating a new one, if it doesn't exist.
		/// </summary>
		/// <param name="name">The name(key) of the StyleSettings instance.</param>
		/// <param name="createIfNull">If the StyleSettings doesn't exist and this argument is true, then a new one will be created and returned. If this argument is false and the StyleSettings doesn't exist, then null is returned.</param>
		/// <returns>The RoleSettings that was new or null.</returns>
		public StyleSettings GetStyle( string name, bool createIfNull )
		{
			int index = this.IndexOf( name );
			StyleSettings settings;
			if ( index >= 0 )
				settings = this[ index ];
			else if ( createIfNull )
				settings = this.Add( name );
			else
				settings = null;

			return settings;
		}

		#endregion // GetStyle

		#region Remove		

		/// <summary>
		/// Removes the role item with the specified key.
		/// </summary>
		/// <param name="key">The key of the role item to be removed.</param>
		public void Remove( string key )
		{
			this.RemoveAt( this.IndexOf( key ) );
		}

		/// <summary>
		/// Removes the specified style settings.
		/// </summary>
		/// <param name="settings"></param>
		public void Remove( StyleSettings settings )
		{
			this.Remove( settings.Key );
		}

		#endregion // Remove

		#region RemoveAt

		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">Location of item to remove.</param>
		public void RemoveAt(int index)
		{
			if(index >= this.Count)
				throw new ArgumentOutOfRangeException();

			// clear the existing info first
			StyleSettings roleInstance = this[ index ];
			// The style info entry is removed first, then the wrapper at the same index.
			this.Owner.Info.RemoveStyle( roleInstance.Key );
			this.InternalRemoveAt( index );
		}
		#endregion // RemoveAt

		#region ShouldSerialize
		/// <summary>
		/// Returns true if the RoleSettingsCollection should be serialized into CodeDom.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach ( StyleSettings settings in this )
			{
				if (settings.ShouldSerialize())
					return true;
			}
			return false;
		}
		#endregion // ShouldSerialize
		#endregion // Public Methods

		#endregion // Methods				
	}

	/// <summary>
	/// This class provides provides a mapping of StateRoleFlags to the associated appearances.
	/// </summary>
	public class StyleSettings : KeyedStyleSettingsBase
	{
		#region Private Members

		// instance
		private StyleInfo info;

		// state
		StateSettingsCollection states;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Contructor
		/// </summary>
		internal StyleSettings ( StyleSetSettings owner, string key, StyleInfo info ) : base( owner, key )
		{
			this.info = info;
		}
		#endregion // Constructor

		#region Overridable Methods

        internal override bool ShouldIncludeProperty( System.ComponentModel.PropertyDescriptor propertyDescriptor, Attribute[] attributes )
		{
			switch ( propertyDescriptor.Name )
			{
				case "BorderStyle":
				case "ButtonStyle":
					{
						// The property name must match a SupportedRoleProperties member, since
						// Enum.Parse throws if no member matches.
						SupportedRoleProperties property = (SupportedRoleProperties)Enum.Parse(typeof(SupportedRoleProperties), propertyDescriptor.Name, true);
						return StyleManager.IsPropertySupported(this.Key, property);
					}
			}

			return true;
		}

		#endregion // Overridable Methods

		#region Base class overrides

		#region BorderStyle

		/// <summary>
		/// Returns or sets the border style to apply. 
		/// </summary>
		[DefaultValue( UIElementBorderStyle.Default)]
		public UIElementBorderStyle BorderStyle
		{
			get { return (UIElementBorderStyle)this.GetProperty( StyleProperty.BorderStyle ); }
			set { this.SetProperty( StyleProperty.BorderStyle, value ); }
		}
		#endregion // BorderStyle
		
		#region ButtonStyle

		/// <summary>
		/// Returns or sets the button style to apply.
		/// </summary>
		[DefaultValue( UIElementButtonStyle.Default)]
		public UIElementButtonStyle ButtonStyle
		{
			get { return (UIElementButtonStyle)this.GetProperty( StyleProperty.ButtonStyle ); }
			set { this.SetProperty( StyleProperty.ButtonStyle, value ); }
		}

		#endregion // ButtonStyle
		
		#region States
		/// <summary>
		/// Returns a collection of 'StateRoleSettings' instances, describing the appearances based on state flags.
		/// </summary>
		public StateSettingsCollection States
		{
			get
			{
				if ( null == this.states )
					this.states = new StateSettingsCollection( this );

				return this.states;
			}
		}
		#endregion // States

		#region ShouldSerializeStates
		/// <summary>
		/// Returns true if the StateRoles property should be serialized into CodeDom.
		/// </summary>
		protected bool ShouldSerializeStates()
		{
			// ensure any nested items are flushed prior to evaluating whether to serialize
			if (null != this.states)
				this.states.Flush();

			return this.info.StateFlags != 0;
		}
		#endregion // ShouldSerializeStates

		#region ResetStates
		/// <summary>
		/// Resets the collection of 'StateRoleSettings' associated with this role, clearing all nested items.
		/// </summary>
		public void ResetStates()
		{
			// The collection is created only if it already exists or the info has states, so that
			// it is never built just to clear an empty set.
			if (null != this.states || this.info.StateFlags != 0)
				this.States.Clear();
		}
		#endregion // ResetStates

		#endregion // Base class overrides

		#region Methods

		#region Private Methods

		#region SetProperty

		private void SetProperty (StyleProperty property, object value)
		{
			// A value equal to the property's default is removed from the info instead of stored,
			// so the info holds only values that differ from the default and serialization stays
			// minimal.
			if ( StyleUtilities.Equals( value, StyleUtilities.GetDefaultValue(property) ))
				this.info.Remove( property );
			else
				this.info.Add( property, value);
		}
		#endregion // SetProperty

		#region GetProperty

		private object GetProperty( StyleProperty property)
		{
			// The value is read through the info with the default used when nothing is stored, so
			// properties that were never set return their default.
			return this.info.GetPropertyValue( property, true );
		}

		#endregion // GetProperty

		#endregion // Private Methods

		#region Internal Methods

		#region Info
		internal StyleInfo Info { get { return this.info; } }
		#endregion // Info

		#region Flush

		// Flush method so custom CodeDom stuff in the styleset serialization 
		// can call it to make sure ShouldSerialize is correct without having to call
		// Flush on the styleset set settings.
		// 
		internal void Flush( )
		{
			if ( null != this.states )
				this.states.Flush( );
		}

		#endregion // Flush

		#endregion // Internal Methods

		#region Public Methods

		/// <summary>
		/// Resets the because these values are defined, resetting all local values.
		/// </summary>
		public void Reset( )
		{
			// Since we are now defaulting the border style to 'Default', we should reset this
			// too.
			//
			this.BorderStyle = UIElementBorderStyle.Default;
			this.ButtonStyle = UIElementButtonStyle.Default;
			this.ResetStates();
			base.ResetTag();
		}

		/// <summary>
		/// Determines whether the StyleSettings instance should be serialized into CodeDom.
		/// </summary>
		/// <returns>True if the StyleSettings should be serialized</returns>
		public bool ShouldSerialize()
		{
			return this.info.ShouldSerialize();
		}
		
		#endregion // Public Methods

		#endregion // Methods
	}

	/// <summary>
	/// A strongly-typed collection of <see cref="StateSettings"/> instances which share the same <see cref="Infragistics.Win.AppStyling.Runtime.StyleSettings"/>.
	/// </summary>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
	public class StateSettingsCollection : DisposableObjectCollectionBase
	{
		#region Private Members

		// set by the contructor only
		private StyleSettings owner = null;

		#endregion // Private Members

		#region Constructor

		internal StateSettingsCollection(StyleSettings owner)
		{
			this.owner = owner;

			// StateFlags is a bit set with one bit per defined state; each set bit becomes one
			// StateSettings through AddState, visited in bit order so that list positions match
			// IndexOf.
			if (owner.Info.StateFlags != 0)
				StyleUtilities.IterateBitArrayHelper( (long)owner.Info.StateFlags, null, new BitArrayIteratorCallback( this.AddState ));
		}
		#endregion // Constructor

		#region Base Class Overrides

		#region InitialCapacity
		/// <summary>
		/// Provides the initial capacity of the collection storage
		/// </summary>
		protected override int InitialCapacity { get { return 3; } }
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool IsReadOnly { get { return false; } }
		#endregion // IsReadOnly

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return SR.GetString("CollectionCount", this.Count);
		}

		#endregion // ToString

		#endregion // Base Class Overrides

		#region Indexers

		/// <summary>
		/// Returns the 'StateRoleSettings' instance at the specified index location.
		/// </summary>
		public StateSettings this [ int index ] { get { return this.List[ index ] as StateSettings; } }

		/// <summary>
		/// Returns the 'StateRoleSettings' instance associated with the specified state.
		/// </summary>
		public StateSettings this[ RoleState state ] { get { return this[ this.IndexOf( state ) ]; } }

		#endregion // Indexers	

		#region Properties

		#region Public Properties

		#region Owner

		internal StyleSettings Owner { get { return this.owner; } }
	
		#endregion // Owner	
	
		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Add

		/// <summary>
		/// Adds a new 'StateRole' for a specified combination of state flags; returns the new instance.
		/// </summary>
		public StateSettings Add(RoleState state)
		{
			// make sure we don't already have one of this name
			if (0 != ((long)this.Owner.Info.StateFlags & (long)state))
				throw new InvalidOperationException("A 'StateSettings' for the specified 'State' already exists.");
			
			// The info inserts the new flag at a position derived from its bit order, so the
			// wrapper is inserted at that same index to keep this list aligned with the info's
			// States array and with IndexOf, which maps a flag to its bit position.
			int index = this.Owner.Info.Add( state );

			// create a new instance mapping the flags to the appearance
			StateSettings instance = new StateSettings( this.owner, state, this.Owner.Info.States[ index ]);
			this.List.Insert( index, instance );

			return instance;
		}

		/// <summary>
		/// Called once per set bit during construction; it appends, so it relies on the bits being
		/// visited from low to high to keep list index equal to bit position.
		/// </summary>
		private void AddState(long propertyBit, object context)
		{
			RoleState state = (RoleState)propertyBit;
			StateInfo stateInfo = this.owner.Info.GetState( state );

			this.List.Add( new StateSettings( this.owner, state, stateInfo));
		}
		#endregion // Add

		#region Clear
		/// <summary>
		/// Clears all contents from the collection.
		/// </summary>
		public void Clear()
		{
			for( int i = this.Count - 1; i >= 0; i-- )
				this.RemoveAt( i );
		}
		#endregion // Clear

		#region Exists
		/// <summary>
		/// Returns true if an item exists for the specified RoleState.
		/// </summary>
		/// <param name="state">The <see cref="RoleState"/> of the item.</param>
		/// <returns>True if an item exists; otherwise false.</returns>
		public bool Exists(RoleState state)
        {
			return this.IndexOf( state ) >= 0;
        }
		#endregion // Exists

		#region Flush

		// Flush method so custom CodeDom stuff in the styleset serialization 
		// can call it to make sure ShouldSerialize is correct without having to call
		// Flush on the styleset set settings.
		// 
		internal void Flush( )
		{
			for ( int i = 0, count = this.Count; i < count; i++ )
				this[ i ].Flush( );
		}

		#endregion // Flush

		#region GetState
		/// <summary>
		/// Returns the specified StateRoleSettings instance, optionally creating a new one, if it doesn't exist.
		/// </summary>
		/// <param name="state">The state of the StateRoleSettings instance.</param>
		/// <param name="createIfNull">If the StateRoleSettings doesn't exist and this argument is true, then a new one will be created and returned. If this argument is false and the StateRoleSettings doesn't exist, then null is returned.</param>
		/// <returns>The RoleSettings that was new or null.</returns>
		public StateSettings GetState( RoleState state, bool createIfNull )
		{
			int index = this.IndexOf( state );
			StateSettings settings;
			if ( index >= 0 )
				settings = this[ index ];
			else if ( createIfNull )
				settings = this.Add( state );
			else
				settings = null;

			return settings;
		}

		#endregion // GetState

		#region IndexOf
		/// <summary>
		/// Returns the index of an item within the collection for the matching <see cref="RoleState"/>; returns -1 if not found.
		/// </summary>
		/// <param name="state">The <see cref="RoleState"/> of the item.</param>
		/// <returns>The index of matching item; otherwise -1.</returns>
		public int IndexOf(RoleState state)
		{
			// see if this instance's flag values includes our state
			return state == ( this.Owner.Info.StateFlags & state ) ? StyleUtilities.IndexOfBit( (long)state, (long)this.Owner.Info.StateFlags ) : -1;
		}
		#endregion // IndexOf		

		#region Remove

		/// <summary>
		/// Removes the item with the specified state.
		/// </summary>
		/// <param name="state">The <see cref="RoleState"/> of item to delete.</param>
		public void Remove(RoleState state)
		{
			this.RemoveAt( this.IndexOf( state ) );
		}

		/// <summary>
		/// Removes the specified state role settings.
		/// </summary>
		/// <param name="settings"></param>
		public void Remove(StateSettings settings)
		{
			this.Remove( settings.State );
		}
		#endregion // Remove

		#region RemoveAt
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">Location of item to remove.</param>
		public void RemoveAt(int index)
		{
			// Only the upper bound is checked; a -1 from IndexOf in Remove fails at the indexer
			// that follows.
			if(index >= this.Count)
				throw new ArgumentOutOfRangeException();

			// remove the specified flags
			StateSettings state = (StateSettings)this[ index ];
			// Clearing the state's flag changes how later indexes are worked out, so the wrapper
			// at the captured index is removed right after it.
			this.Owner.Info.Remove( state.State );
			this.List.RemoveAt( index );
		}
		#endregion // RemoveAt		
		#region ShouldSerialize
		/// <summary>
		/// Determines whether StateSettingsCollection should be serialized into CodeDom.
		/// </summary>
		public bool ShouldSerialize()
		{
			foreach ( StateSettings settings in this )
			{
				if (settings.ShouldSerialize())
					return true;
			}
			return false;
		}
		#endregion // ShouldSerialize

		#endregion // Public Methods

		#endregion // Methods
	}

    [TypeConverter(typeof(ExpandableObjectConverter))]
	/// <summary>
	/// This is a base for style appearance wrappers.
	/// </summary>
	public abstract class AppearanceSettings : DisposableObject
	{
		#region Private Members

		private Appearance appearance = null;
		private AppearanceInfo info;

		#endregion // Private Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of a 'AppearanceSettings'.
		/// </summary>
		internal AppearanceSettings( AppearanceInfo info )
		{
			this.info = info;
		}
		#endregion // Constructor

		#region Base Overrides
		#region OnDispose
		/// <summary>
		/// Called when the object is being disposed; allows derived classes to release resources.
		/// </summary>
		protected override void OnDispose()
		{
			// don't blow away the info here. if the object is garbage collected,
			// that would cause a problem during the collecitng of the object's
			// styleinfo (i.e. it wouldn't have it to collect);
		}
		#endregion // OnDispose
		#endregion // Base Overrides

		#region Methods

		#region Public Methods

		#region Appearance
		/// <summary>
		/// Returns or sets the associated appearance
		/// </summary>
		public AppearanceBase Appearance
		{
			get
			{
				// lazy-create this since many places treat the existance
				// of a non-null appearance as a 'local' one.
				if ( null == this.appearance )
				{
					// The appearance is created on first access and stays subscribed so that edits
					// flow back into the info. ShouldSerializeAppearance and ResetAppearance treat
					// a null appearance as meaning nothing was set locally.
					this.appearance = new StyleAppearance( this.info );
					this.appearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
				}

				return this.appearance;
			}
		}
		#endregion // Appearance

		#endregion // Public Methods

		#region Internal Methods

		#region Info

		internal AppearanceInfo Info { get { return this.info; } }

		#endregion // Info

		#region Flush

		// Flush method so custom CodeDom stuff in the styleset serialization 
		// can call it to make sure ShouldSerialize is correct without having to call
		// Flush on the styleset set settings.
		// 
		internal void Flush( )
		{
			// there is nothing we need to do since the appearanece is initialize from the
			// style info objects.
		}	

		#endregion // Flush

		#endregion // Internal Methods

		#region Private Methods

		#region OnSubObjectPropChanged

		private void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Changes made through the appearance are copied back into the info, which is what
			// serialization reads; changes raised by other sources are ignored.
			if (propChangeInfo.Source == this.appearance)
				this.info.InitializeFrom(this.appearance);
		}
		#endregion // OnSubObjectPropChanged
		#endregion // Private Methods

		#region Reset
		/// <summary>
		/// Resets = call ResetAppearance.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetAppearance();
		}
		#endregion // Reset		

		#region ResetAppearance
		/// <summary>
		/// ResetAppearance.
		/// </summary>
		public void ResetAppearance()
		{
			if ( null != this.appearance )
				this.appearance.Reset();
		}
		#endregion // ResetAppearance			
		#region ShouldSerialize
		/// <summary>
		/// Returns true if the AppearanceSettings should be serialized into CodeDom
		/// </summary>
		/// <returns>True if the AppearanceSettings should be serialized</returns>
		public bool ShouldSerialize()
		{
			return this.info.ShouldSerialize();
		}
		#endregion // ShouldSerialize
		#region ShouldSerializeAppearance
		/// <summary>
		/// Returns true if the Appearance property should be serialized into CodeDom.
		/// </summary>
		/// <returns>True if the Appearance property should be serialized</returns>
		public bool ShouldSerializeAppearance()
		{
			// A null appearance means nothing was set locally, so there is nothing to save.
			return null != this.appearance && this.appearance.ShouldSerialize();
		}
		#endregion // ShouldSerializeAppearance

		#region RefreshAppearanceFromInfo

		internal void RefreshAppearanceFromInfo( )
		{
			if ( null != this.appearance )
			{
				// The handler is detached while the appearance is reset and reloaded from the
				// info; otherwise each property change would call InitializeFrom and write partly
				// reset values back into the info.
				this.appearance.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				this.appearance.Reset( );

				// Copy over the property values from the info to the appearance.
				this.Info.Initialize( this.Appearance );

				this.appearance.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
			}
		}

		#endregion // RefreshAppearanceFromInfo
		
		#endregion // Methods
	}

	/// <summary>
	/// This class provides a mapping of StateFlags to an Appearance.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class StateSettings : AppearanceSettings
	{
		#region Private Members

		// instance data
		RoleState state;

		private StyleSettings owner;

		StateResourceSettingsCollection resources;
		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Constructs a new instance of a 'StateRoleSettings' object.
		/// </summary>
		internal StateSettings ( StyleSettings owner, RoleState state, StateInfo stateInfo) : base( stateInfo )
		{
			this.owner = owner;
			this.state = state;
		}

		#endregion // Constructor

		#region Base Overrides

		#region Reset
		/// <summary>
		/// Resets (calls Reset on the base class as well).
		/// </summary>
		public override void Reset()
		{
			// call the base AND reset the resources
			//
			base.Reset();

			// Reset clears the state's resource references as well as its appearance. When the
			// resource list has never been opened, the references in the info are left alone.
			if ( null != this.resources )
				this.resources.Clear( );
		}
		#endregion // Reset
		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString ()
		{
			// The object is derived from DisposableObject and thus 
			// has a ToString. Use Enum.ToString.
			//
			return this.State.ToString();
		}
		#endregion // ToString
		#endregion // Base Overrides

		#region Properties

		#region Public
		#region Info
		internal StateInfo Info
		{
			get { return (StateInfo)base.Info; }
		}
		#endregion // Info

		#region Owner

		/// <summary>
		/// Returns the style settings to which this state belongs.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public StyleSettings Owner { get { return this.owner; } }

		#endregion // Owner	

		#region Resources

		/// <summary>
		/// Returns a collection of <see cref="ResourceSettings"/> associated with the state.
		/// </summary>
		public StateResourceSettingsCollection Resources 
		{ 
			get 
			{
				if ( null == this.resources )
				{
					this.resources = new StateResourceSettingsCollection( this );
					
					// always initialize it so the state will be reflective
					// of the library properly.
					//
					this.resources.Initialize();
				}

				return this.resources;
			}
		}
		#endregion // Resources

		// Even though we are not exposing a settings class for states,
		// we should still support creating a named resource based on a
		// state. This will add a resource to the StyleLibraryInfo's collection.
		//
		#region CreateResource

		/// <summary>
		/// Creates a new resource and returns the related wrapper.
		/// </summary>
		/// <param name="resourceName">Name of the new resource</param>
		/// <param name="properties">Properties which are copied to the resource</param>
		/// <param name="useResource">If applicable, assigns the new resource to this state as a named resource</param>
		/// <returns>A new <see cref="ResourceSettings"/> instance.</returns>
		/// <exception cref="ObjectDisposedException"/>
		/// <exception cref="InvalidOperationException">The resource name is null or empty.
		/// A resource with the specified name already exists.</exception>
		public ResourceSettings CreateResource( string resourceName, AppearancePropFlags properties, bool useResource )
		{
			this.VerifyNotDisposed();
			
			// The chain runs from the style settings to the style set settings and then to the
			// library, which owns the shared resource collection.
			ApplicationStyleLibrary library = this.Owner.Owner.Owner;
			StyleLibraryInfo libraryInfo = library.Info;

			// The state info creates the ResourceInfo in the library info, and the new resource is
			// then wrapped in the library's Resources collection so that wrappers and info stay
			// matched.
			ResourceInfo resource = this.Info.CreateResource( libraryInfo, resourceName, properties, useResource );

			ResourceSettings settings = library.Resources.AddResource( resourceName, resource );

			// When the state now uses the new resource, the state's appearance and resource list
			// are reloaded from the info, which changed under them.
			if ( useResource )
			{
				this.RefreshAppearanceFromInfo();
				this.Resources.Initialize();
			}

			return settings;
		}
		#endregion // CreateResource
		
		#region CreateAppearance		

		/// <summary>
		/// Creates and returns a new appearance that represents the current state.
		/// </summary>
		/// <param name="includeResources"></param>
		/// <param name="includeDescendants"></param>
		/// <param name="includeBasedOnStyleSets"></param>
		/// <returns></returns>
		public AppearanceBase CreateAppearance( bool includeResources, bool includeDescendants, bool includeBasedOnStyleSets )
		{
			this.VerifyNotDisposed();

			// The merge starts from no categories and adds one for each requested flag; all false
			// gives a merge of this style alone.
			StyleMergeCategories mergeCategories = (StyleMergeCategories)0;

			if ( includeResources )
				mergeCategories |= StyleMergeCategories.Resources;

			if ( includeDescendants )
				mergeCategories |= StyleMergeCategories.Descendants;

			if ( includeBasedOnStyleSets )
				mergeCategories |= StyleMergeCategories.BasedOnStyleSets;

			// This will verify validity and throw exceptions if needed.
			//
			StyleInfo mergedStyle = StyleManager.CreateStyleInfo( this.Owner.Key, this.Owner.Owner.Info, this.State, mergeCategories );
			
			// Now simply initialize from the new instance and return it.
			StateInfo newState = mergedStyle.GetState( this.State );
			// A fresh, unattached appearance is returned, so changing it does not affect this
			// state's info.
			AppearanceBase instance = new Infragistics.Win.Appearance();
			newState.Initialize( instance );

			return instance;
		}

		#endregion // CreateAppearance	

		#region State

		/// <summary>
		/// Returns the state for which the appearance should be used
		/// </summary>
		public RoleState State 
		{ 
			get
			{
				return this.state;
			}
		}
		#endregion // State

		#endregion // Public

		#region Protected

		#region ShouldSerializeResources

		/// <summary>
		/// Returns true if collection of resources should be serialized.
		/// </summary>
		protected bool ShouldSerializeResources()
		{
			return null != this.resources && this.resources.ShouldSerialize();
		}

		#endregion // ShouldSerialize

		#region ResetResources

		/// <summary>
		/// Resets the Resources property.
		/// </summary>
		public void ResetResources()
		{
			if ( this.resources != null )
				this.resources.Clear();
		}

		#endregion // ResetResources
		#endregion // Protected		

		#endregion // Properties
	}

	#region ResourceSettingsCollectionBase

	/// <summary>
	/// This is the base class for ResourceSettings collection objects.
	/// </summary>
    [TypeConverter(typeof(ExpandableCollectionConverter))] 
	public abstract class ResourceSettingsCollectionBase : DisposableObjectCollectionBase
	{
		/// <summary>
		/// Create and return a ResourceSettings object.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public abstract ResourceSettings Add( string name );

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public abstract void Clear();

		/// <summary>
		/// Loads the collection with the current state of the library.
		/// </summary>
		internal abstract void Initialize( );

		/// <summary>
		/// Deletes the item at the specified index.
		/// </summary>
		/// <param name="index"></param>
		public abstract void RemoveAt( int index );

		#region Constructor
		internal ResourceSettingsCollectionBase()
		{
		}
		#endregion // Constructor

		#region Base Class Overrides

		#region InitialCapacity
		/// <summary>
		/// Provides the initial capacity of the collection storage
		/// </summary>
		protected override int InitialCapacity { get { return 3; } }
		#endregion InitialCapacity

		#region IsReadOnly
		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool IsReadOnly { get { return false; } }
		#endregion // IsReadOnly

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return SR.GetString("CollectionCount", this.Count);
		}

		#endregion // ToString

		#endregion // Base Class Overrides

		#region Methods

		#region Public Methods

		#region Indexers

		/// <summary>
		/// Returns the 'ResourceRoleSettings' instance at the specified index location.
		/// </summary>
		public ResourceSettings this [ int index ] { get { return this.List[ index ] as ResourceSettings; } }

		/// <summary>
		/// Returns the 'ResourceRoleSettings' instance associated with the specified name.
		/// </summary>
		public ResourceSettings this [ string name ] { get { return this[ this.IndexOf( name ) ]; } }

		#endregion // Indexers	

		#region Exists
		/// <summary>
		/// Returns true if an item exists for the specified name.
		/// </summary>
		/// <param name="name">The name of the item.</param>
		/// <returns>True if an item exists; otherwise false.</returns>
		public bool Exists(string name)
		{
			return this.IndexOf( name ) >= 0;
		}
		#endregion // Exists

		#region IndexOf
		/// <summary>
		/// Returns the first index of the specified name; returns -1 if not found.
		/// </summary>
		public int IndexOf( string name )
		{
			for (int i = 0; i < this.Count; i++)
			{
				// The first match wins; matching uses StyleUtilities.AreEqual rather than plain
				// string equality.
				if (StyleUtilities.AreEqual(name, this[i].Name))
					return i;
			}

			return -1;
		}
		#endregion // IndexOf

		#region Remove

		/// <summary>
		/// Removes the specified resource.
		/// </summary>
		/// <param name="name"></param>
		public void Remove(string name)
		{
			this.RemoveAt( this.IndexOf( name ) );
		}

		/// <summary>
		/// Removes the specified resource.
		/// </summary>
		/// <param name="settings"></param>
		public void Remove(ResourceSettings settings)
		{
			this.Remove( settings.Name );
		}
		#endregion // Remove

		#region ShouldSerialize
		/// <summary>
		/// Returns true if the collection contains any items and should be serialized.
		/// </summary>
		public bool ShouldSerialize( )
		{
			// This is true whenever any resource exists, even if every resource is empty.
			return this.Count > 0;
		}
		#endregion // ShouldSerialize

		#endregion // Public Methods

		#endregion // Methods			
	}
	#endregion // ResourceSettingsCollectionBase

	#region ResourceSettingsCollection
	/// <summary>
	/// A strongly-typed collection of ResourceRoleSetting items accessible by index and/or key.
	/// </summary>
	/// <seealso cref="ResourceSettings"/>
	/// <seealso cref="ResourceSettingsCollection"/>
	public class ResourceSettingsCollection : ResourceSettingsCollectionBase
	{
		#region Private Members

		// set by the contructor only
		private ApplicationStyleLibrary owner;

		#endregion // Private Members

		#region Constructor

		internal ResourceSettingsCollection(ApplicationStyleLibrary owner)
		{
			this.owner = owner;
		}
		#endregion // Constructor

		#region Properties

		#region Public Properties

		#region Owner

		internal ApplicationStyleLibrary Owner { get { return this.owner; } }
	
		#endregion // Owner	
	
		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Add
		/// <summary>
		/// Adds a new 'ResourceRole' at the end of the collection.
		/// </summary>
		/// <param name="name">The name of the new ResourceRoleSetting</param>
        public override ResourceSettings Add(string name)
		{
			ResourceInfo arInfo = this.Owner.Info.AddResource( name );

			return this.AddResource( name, arInfo );
		}

		internal ResourceSettings AddResource ( string name, ResourceInfo resource )
		{
			ResourceSettings instance = new ResourceSettings( this.owner, name, resource );
			List.Add(instance);
			return instance;
		}
		#endregion // Add

		#region Clear

		/// <summary>
		/// Clears all contents from the collection.
		/// </summary>
		public override void Clear()
		{
			// This clears every resource in the library info, then the wrappers. Unlike RemoveAt,
			// it skips OnResourceRemoving and does not dispose the wrappers.
			this.owner.Info.ClearResources();
			List.Clear();
		}
		#endregion // Clear

		#region Flush

		// Flush method so custom CodeDom stuff in the styleset serialization 
		// can call it to make sure ShouldSerialize is correct without having to call
		// Flush on the styleset set settings.
		// 
		internal void Flush( )
		{
			for ( int i = 0, count = this.Count; i < count; i++ )
				this[ i ].Flush( );
		}

		#endregion // Flush

		#region Initialize

		internal override void Initialize( )
		{
			// First create a hashtable of roles that would get discraded out.
			//
			Hashtable handledResources = new Hashtable( );
			int i;
			for ( i = 0; i < this.Count; i++ )
				handledResources.Add( this[i].Info, this[i] );
			
			// The list is rebuilt in the library's name order; entries reused from the hashtable
			// are removed from it as they are re-added.
			List.Clear( );   // Clear the collection.

			
			StyleLibraryInfo libraryInfo = this.Owner.Info;            
			if ( libraryInfo.ResourceCount > 0 )
			{
				string[] resourceNames = libraryInfo.GetResourceNames();

				for ( i = 0; i < resourceNames.Length; i++ )
				{
					string resourceName = resourceNames[i];

					ResourceInfo resource = libraryInfo.GetResource( resourceName );

					// Each resource is parsed before it is wrapped or reused, so its appearance
					// data is ready when the wrapper reads it.
					resource.EnsureParsed( resourceName );

					ResourceSettings resourceSettings = handledResources[ resource ] as ResourceSettings;

					if ( null == resourceSettings )
					{
						// Add new resource settings since there isn't an existing one in the hashtable.
						//
						AddResource( resourceName, resource );
					}
					else
					{
						// Otherwise add the existing resource setting and remove the entry from the hashtable,
						// so we don't discard it.
						//
						handledResources.Remove( resource );
						List.Add( resourceSettings );
					}
				}
			}

			// "handledResources" hashtable will contain ResourceSettings instances that need to be discarded.
			// Dispose them off.
			//
			System.Collections.IDictionaryEnumerator de = handledResources.GetEnumerator();
			while ( de.MoveNext() )
			{
				ResourceSettings settings = de.Value as ResourceSettings;

				// Nothing to discard.
				//
				if ( null == settings )
					continue;

				// Dispose of the resource.
				// 
				settings.Dispose();
			}
		}
		#endregion // Initialize

		#region Remove	
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">Location of item to remove.</param>
        public override void RemoveAt(int index)
		{
			if(index >= this.Count)
				throw new ArgumentOutOfRangeException();

			ResourceSettings resource = (ResourceSettings)this[ index ];
			// The owner is notified before the wrapper leaves the list, so it can still find the
			// resource while it reacts to the removal.
			this.owner.OnResourceRemoving( resource );
			List.RemoveAt( index );
		}
		#endregion // RemoveAt		
		#endregion // Public Methods

		#endregion // Methods						
	}	
	#endregion // ResourceSettingsCollection

	#region StateResourceSettingsCollection
	/// <summary>
	/// A strongly-typed collection of StateResourceRoleSetting items accessible by index and/or key.
	/// </summary>
	/// <seealso cref="ResourceSettings"/>
	[TypeConverter(typeof(ExpandableCollectionConverter))] 
	public class StateResourceSettingsCollection : ResourceSettingsCollectionBase
	{
		#region Private Members

		// set by the contructor only
		private StateSettings owner = null;

		#endregion // Private Members

		#region Constructor

		internal StateResourceSettingsCollection(StateSettings owner)
		{
			this.owner = owner;
		}
		#endregion // Constructor

		#region Library
		/// <summary>
		/// The chain runs from the state to the style settings, then the style set settings, then
		/// the library, whose Resources hold the named resources that this collection refers to.
		/// </summary>
		private ApplicationStyleLibrary Library { get { return this.Owner.Owner.Owner.Owner; } }
		#endregion // Library

		#region Properties

		#region Internal Properties

		#region Owner
		internal StateSettings Owner { get { return this.owner; } }
		#endregion // Owner	

		#endregion // Internal Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region Add

		/// <summary>
		/// Adds a new resource to the collection
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public override ResourceSettings Add( string name )
		{
			int index = this.Count;
            return this.Insert( index, name );
		}

		/// <summary>
		/// Adds the resource instance to the end of the collection
		/// </summary>
		/// <param name="resource"></param>
		/// <returns></returns>
		public int Add( ResourceSettings resource )
		{
			int index = this.Count;
			this.Insert( index, resource );
			return index;
		}
		#endregion // Add

		#region Clear

		/// <summary>
		/// Clears all contents from the collection.
		/// </summary>
		public override void Clear()
		{
			this.Owner.Info.Resources.Clear();
			List.Clear();
		}
		#endregion // Clear

		#region Initialize
		internal override void Initialize()
		{
			List.Clear();

			StateInfo state = this.Owner.Info;
			// Names listed in the state but missing from the library's Resources are skipped, so
			// this list can end up shorter than the state info's resource list.
			if (state.Resources.Count > 0)
			{
				ApplicationStyleLibrary library = this.Library;

				int count = state.Resources.Count;
				for ( int i = 0; i < count; i++)
				{
					string resourceName = state.Resources[i];
					int index = library.Resources.IndexOf( resourceName );
					if (index >= 0)
					{
						ResourceSettings resource = library.Resources[ resourceName ];
						List.Add(resource);
					}
				}
			}
		}
		#endregion // Initialize

		#region Insert

		/// <summary>
		/// Inserts the library resource with the specified name at the specified index.
		/// </summary>
		/// <param name="name">The name of the new ResourceRoleSetting</param>		
		public ResourceSettings Insert( int index, string name )
		{
			ApplicationStyleLibrary library = this.Library;

			// The library indexer looks up the name with IndexOf; an unknown name gives -1, and
			// the indexer at -1 then fails instead of returning null.
			this.Insert( index, library.Resources[ name ] );
			return this[ index ];

		}

		/// <summary>
		/// Inserts the ResourceSettings instance at the specified index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="resource"></param>
		public void Insert( int index, ResourceSettings resource )
		{
			if ( null == resource )
				throw new ArgumentNullException( "resource" );

			// Each resource may appear only once in a state, matching the state info's requirement
			// that its names be unique.
			if ( this.Contains( resource ))
				throw new InvalidOperationException( "The collection already contains an existing instance of the specified 'ResourceSettings'." );

			resource.VerifyNotDisposed();

			// insert into the state info's resources collection first since collection
			// are forced to enumerate unique items. if the state info validates the 
			// addition, then we can add it to our own column
			this.Owner.Info.Resources.Insert(index, resource.Name);
			List.Insert( index, resource );
		}
		#endregion // Insert

		#region MoveUp
		/// <summary>
		/// Moves the specified resource towards the head of the collection.
		/// </summary>
		/// <param name="name">The name of the resource to move</param>
		public void MoveUp( string name )
		{
			int index = this.IndexOf( name );
			if (index > 0)
			{
				ResourceSettings resource = this[ index ];

				// The item is removed and inserted again at index - 1 to move it up by one; both
				// the state info and this list are updated through the two calls. At index 0
				// nothing changes.
				this.RemoveAt( index );
				this.Insert( index - 1, resource );
			}
		}
		#endregion // MoveUp

		#region MoveDown
		/// <summary>
		/// Moves the specified resource towards the tail of the collection.
		/// </summary>
		/// <param name="name">The name of the resource to move</param>
		public void MoveDown( string name )
		{
			int index = this.IndexOf( name );
			// The last item, or a name that is not found, is left where it is.
			if (index >= 0 && index < this.Count - 1)
			{
				ResourceSettings resource = this[ index ];

				this.RemoveAt( index );
				this.Insert( index + 1, resource );
			}
		}
		#endregion // MoveDown
		#region RemoveAt
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">Location of item to remove.</param>
		public override void RemoveAt(int index)
		{
			if(index >= this.Count)
				throw new ArgumentOutOfRangeException();

			// remove from state first since it may invalidate the request
			ResourceSettings resource =(ResourceSettings)this[ index ];
			// The name is removed from the state info before the wrapper, so a failure there
			// leaves both lists unchanged.
			this.Owner.Info.Resources.Remove(resource.Name);
			List.RemoveAt( index );
		}
		#endregion // RemoveAt
		#endregion // Public Methods

		#endregion // Methods						
	}	

	#endregion // StateResourceSettingsCollection

	#region ResourceSettings
	/// <summary>
	/// This class represents a wrapper for resource appearances defined within an <see cref="ApplicationStyleLibrary"/>.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public class ResourceSettings : AppearanceSettings
	{
		#region Private Members

		private string name = String.Empty;

		// Owner so if the user changes a property, this object can notify the owner
		// and let the owner change the datasource.
		// 
		private ApplicationStyleLibrary owner = null;
		#endregion // Private Members

		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		internal ResourceSettings(ApplicationStyleLibrary owner, string name, ResourceInfo resourceInfo) : base( resourceInfo )
		{
			this.owner = owner;
			this.name = name;
		}

		#endregion // Constructor	

		#region Base Class Overrides

		#region ToString
		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
        public override string ToString()
		{
            return this.Name;
		}
		#endregion // ToString
		#endregion // Base Class Overrides

		#region Properties

		#region Public Properties

		#region Info
		internal ResourceInfo Info { get { return (ResourceInfo)base.Info; } }
		#endregion // Info

		#region Name

		/// <summary>
		/// Returns or sets the instance name.
		/// </summary>
		public string Name 
		{ 
			get
			{
				return this.name;
			}
			set
			{
				this.VerifyNotDisposed();
                
                if ( StyleUtilities.AreEqual( this.name, value) == false )
				{
					// The owner is told about the new name before the field changes, so it can
					// find the resource under its old name; if it throws, the name stays as it
					// was.
					this.owner.OnResourceRenaming( this, value );

					this.name = value; 
				}
			}
		}
		#endregion // Name

		#endregion // Public Properties

		#endregion // Properties

		#region Methods

		#region Public Methods

		#region CopyToClipboard

		/// <summary>
		/// Copies the resource onto the clipboard.
		/// </summary>
		public void CopyToClipboard()
		{
			// Flush runs first so the info holds the latest values before it is copied.
			this.Flush();

			this.Info.CopyToClipboard();
		}
		#endregion // CopyToClipboard
 
		#region InitializeFrom
		/// <summary>
		/// Copies all appearance properties from the specified resource.
		/// </summary>
		/// <param name="resource"></param>
		public void InitializeFrom(ResourceSettings resource)
		{
			if ( null == resource )
				throw new ArgumentNullException( "resource" );

			this.VerifyNotDisposed( );
            resource.VerifyNotDisposed();

			// Every render and cursor property is copied info to info; the appearance is then
			// reloaded, because the info changed without going through it.
			this.Info.InitializeFrom(resource.Info, AppearancePropFlags.AllRenderAndCursor);
			
			this.RefreshAppearanceFromInfo();
		}
		#endregion // InitializeFrom

		#region SetName

		internal void SetName( string name )
		{
			// This sets the field with no owner notification, for use when the owner applies a
			// rename itself.
			this.name = name;
		}

		#endregion // SetName

		#endregion // Public Methods
		#endregion // Methods		
	}

	#endregion // ResourceSettings
}

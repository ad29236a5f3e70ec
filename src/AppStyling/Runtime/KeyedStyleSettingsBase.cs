/*
 * Base for objects that belong to a style set and are identified by a fixed key. It supplies its
 * own ICustomTypeDescriptor, so property grids see a filtered property list. Only the property
 * lists go through GetFilteredProperties. Every other descriptor member defers straight to
 * TypeDescriptor.
 */
using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling.Definitions;
using System.Collections;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Base class for KeyedObjectSettingsBase and CustomPropertyOwnerSettingsBase classes.
	/// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public abstract class KeyedStyleSettingsBase : KeyedSubObjectBase, ICustomTypeDescriptor
	{
		#region Member Variables

		/// <summary>
		/// The style set that contains this object, set once in the constructor and exposed through
		/// Owner.
		/// </summary>
		private StyleSetSettings owner;

		#endregion //Member Variables

		#region Constructor

		internal KeyedStyleSettingsBase( StyleSetSettings owner, string key ) : base( key )
		{
			this.owner = owner;
		}
		#endregion //Constructor

		#region Base Overrides

		/// <summary>
		/// Gets or sets the name of this custom property.
		/// </summary>
		[ReadOnly(true)]
		public override string Key 
		{ 
			get{ return base.Key; }
			// The key given to the constructor is permanent; any attempt to assign it throws.
			set { throw new NotSupportedException( ); }
		} 

		/// <summary>
		/// Gets or sets the object that contains data about the control.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable(false)]
		public override object Tag 
		{ 
			get { return base.Tag; }
			set { base.Tag = value; }
		} 

		/// <summary>
		/// ToString override
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Lists and editors that display this object show its key.
			return this.Key;
		}

		#endregion //Base Overrides

		#region Properties

		#region Owner
		/// <summary>
		/// Gets the StyleSetSettings that owns this object.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public StyleSetSettings Owner
		{
			get { return this.owner; }
		}
		#endregion //Owner

		#endregion //Properties

		#region TypeDescriptor Overrides

		/// <summary>
		/// Builds a new collection that keeps only the descriptors accepted by
		/// ShouldIncludeProperty, in their original order. The attributes argument is null when
		/// called from the parameterless GetProperties.
		/// </summary>
		private PropertyDescriptorCollection GetFilteredProperties( PropertyDescriptorCollection properties, Attribute[] attributes )
		{
			ArrayList list = new ArrayList( );
			foreach ( PropertyDescriptor pd in properties )
			{
				if ( ShouldIncludeProperty( pd, attributes ) )
				{
					Attribute[] atts = new Attribute[pd.Attributes.Count];
					pd.Attributes.CopyTo( atts, 0 );
					list.Add( pd );
				}
			}
			return new PropertyDescriptorCollection( (PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor) ) );
		}

		/// <summary>
		/// Override point for derived classes. By default every property is included.
		/// </summary>
		internal virtual bool ShouldIncludeProperty( PropertyDescriptor propertyDescriptor, Attribute[] attributes )
		{
			return true;
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			// Passing true makes TypeDescriptor read this type's metadata directly instead of
			// calling back into this ICustomTypeDescriptor, which would otherwise recurse.
			return TypeDescriptor.GetConverter( this, true );
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents (Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents (this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents ()
		{
			return TypeDescriptor.GetEvents( this,true );
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName( this,true );
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// Descriptors are invoked on this instance itself.
			return this;
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return TypeDescriptor.GetAttributes( this,true );
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties (Attribute[] attributes)
		{
			// TypeDescriptor filters by the requested attributes first; the result is then
			// filtered again by ShouldIncludeProperty.
			return this.GetFilteredProperties( TypeDescriptor.GetProperties( this, attributes, true ), attributes );
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return this.GetFilteredProperties( TypeDescriptor.GetProperties( this,true ), null );
		}

		Object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor( this, editorBaseType, true );
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty( this, true );
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent( this, true );
		}

		String ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName( this, true );
		}
		#endregion //TypeDescriptor Overrides
	}
}

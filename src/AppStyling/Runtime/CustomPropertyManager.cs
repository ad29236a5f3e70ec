/*
 * Holds the values of a set of AppStyleProperty definitions and exposes each one to the property
 * grid as a sub-property through ICustomTypeDescriptor. Initialize builds one private
 * AppStylePropertyDescriptor per definition, seeds a name-keyed table with each converter's reset
 * value without raising events, and stores the descriptors. Reads and writes, whether from the
 * string indexer or from the grid, go through a descriptor, which calls back into the manager's
 * private GetValue and SetValue. SetValue converts the value to the property type, validates it
 * with the property's resolved converter, stores it and raises PropertyChanged. Serialization
 * checks and string conversion are also handed to each property's resolved converter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// An object that is used to hold and provide access to the application style property values and allow the
    /// property grid to display the value as a sub property. When the value is changed it will fire the PropertyChanged
    /// event and the StyleManager will apply the settings.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomPropertyManager : ICustomTypeDescriptor
    {
        #region Private Members

        /// <summary>
        /// Current values keyed by property name; a name with no entry reads back as null.
        /// </summary>
        private Hashtable values;
        /// <summary>
        /// Descriptors built by Initialize; their order is the index order used by
        /// GetPropertyNames, ShouldSerialize() and GetDefaultProperty.
        /// </summary>
        private PropertyDescriptorCollection properties;
        /// <summary>
        /// Backing delegate for the PropertyChanged event accessors.
        /// </summary>
        private CustomPropertyChangedEventHandler propChangedDelegate;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Creates a new instance of the class
        /// </summary>
        internal CustomPropertyManager() : this(null) { }

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="properties"></param>
        internal CustomPropertyManager(AppStyleProperty[] properties)
        {
            // Both fields are only assigned in Initialize, so it has to run before any other
            // member; the parameterless constructor passes null, which gives an empty property
            // set.
            this.Initialize(properties);
        }

        #endregion //Constructor 

        #region Properties
        #region Public Properties

        /// <summary>
        /// Retrieves the property value by the specified name
        /// </summary>
        public object this[string propertyName]
        {
            get 
            {
                // Validated lookup, so an unknown name throws ArgumentException instead of
                // returning null.
                PropertyDescriptor property = this.GetPropertyDescriptor(propertyName);
                return property.GetValue(this);
            }
            set 
            {
                // Writing through the descriptor, not straight into the table, means the value is
                // converted and validated, PropertyChanged is raised and the descriptor's own
                // value-changed listeners are notified.
                PropertyDescriptor property = this.GetPropertyDescriptor(propertyName);
                property.SetValue(this, value);
            }                
        }

        /// <summary>
        /// Gets the number of properties managed
        /// </summary>
        public int PropertyCount
        {
            get { return this.properties.Count; }
        }
        #endregion Public Properties
        #endregion Properties

        #region Methods
        #region Private Methods
		
		private AppStylePropertyDescriptor GetPropertyDescriptor(string propertyName)
		{
			return GetPropertyDescriptor(propertyName, true);
		}

        // The bool argument determines whether an exception is thrown if the property does 
        // not exist, or null is just returned.
		private AppStylePropertyDescriptor GetPropertyDescriptor(string propertyName, bool validate)
		{
			AppStylePropertyDescriptor retval = null;
			// The lookup ignores case, so "backcolor" finds a property named "BackColor".
			PropertyDescriptor property = this.properties.Find(propertyName, true);
            if (property == null)
            {
                // Only throw the exception if the passed in bool is true.
                if(validate)
                    throw new ArgumentException(SR.GetString("CustomPropertyDoesNotExist", propertyName));
            }
            else
            {
			// Every descriptor that Initialize adds is an AppStylePropertyDescriptor, so for this
			// collection the cast does not produce null.
			retval = property as CustomPropertyManager.AppStylePropertyDescriptor;
            }
			return retval;
		}

        /// <summary>
        /// Returns the property names of for all property value supported
        /// </summary>
        /// <returns></returns>
        public string[] GetPropertyNames()
        {
            // Names come back in the same order as the descriptor collection.
            string[] retval = new string[this.properties.Count];
            for (int i = 0; i < retval.Length; i++)
            {
                retval[i] = this.properties[i].Name;
            }
            return retval;
        }     
   
        /// <summary>
        /// Sets the application style info value for the specified property
        /// </summary>
        /// <param name="propertyName"><see cref="GetPropertyNames"/></param>
        /// <param name="value"></param>
        private void SetValue(AppStylePropertyDescriptor property, object value)
        {
            this.SetValue(property, value, true);
        }

        /// <summary>
        /// Sets the application style info value for the specified property
        /// </summary>
        /// <param name="propertyName"><see cref="GetPropertyNames"/></param>
        /// <param name="value"></param>
        /// <param name="canRaiseChangeEvent"></param>
        private void SetValue(AppStylePropertyDescriptor property, object value, bool canRaiseChangeEvent)
        {
            // Null is stored as is; any other value is converted to the property type with the
            // styling culture before validation, so the converter only sees typed values.
            object convertedValue = value == null
                                    ? null
                                    : ValueConstraint.ValueToDataValue(value, property.PropertyType, StyleUtilities.CultureInfo, null);

            AppStyleProperty styleProperty = property.StyleProperty;
            if (styleProperty != null)
            {
                // validate the value by including custom rules specified in the property            
                string errMsg = null;
                // Validate takes the value by ref and may replace it; on failure the converter's
                // message is thrown and nothing is stored or raised.
                bool validationPassed = styleProperty.ConverterResolved.Validate(styleProperty, ref convertedValue, out errMsg);
                if (!validationPassed)
                    throw new ArgumentException(errMsg);
            }

			// The key is the descriptor name, which the descriptor's base constructor took from
			// the style property's PropertyName.
			this.values[property.Name] = convertedValue;
			
			// Initialize passes false so seeding the defaults does not raise PropertyChanged.
			if (canRaiseChangeEvent)
				this.OnPropertyChanged(new CustomPropertyChangedEventArgs(property.Name));
        }

        /// <summary>
        /// Gets the value for the specified property cached in the manager
        /// </summary>
        /// <param name="propertyName"><see cref="GetPropertyNames"/></param>
        /// <returns></returns>
        private object GetValue(AppStylePropertyDescriptor property)
        {
            // Hashtable indexing returns null for a missing key rather than throwing.
            object retval = this.values[property.Name];
            return retval;
        }
        
        /// <summary>
        /// Initializes the manager with the specified properties.
        /// Called by the StyleManager from LoadPropertySet.
        /// </summary>
        /// <param name="properties"></param>
        internal void Initialize(AppStyleProperty[] properties)
        {
            // A fresh table on each call, so calling Initialize again drops all values set
            // earlier.
            this.values = StyleUtilities.CreateHashtable();

            if (properties == null)
                properties = new AppStyleProperty[] { };

            AppStylePropertyDescriptor[] descriptors = new AppStylePropertyDescriptor[properties.Length];

            this.values.Clear();
            for (int i = 0; i < descriptors.Length; i++)
            {
                descriptors[i] = new AppStylePropertyDescriptor(properties[i], null);

                // Reset values pass through the same conversion and validation as user values, so
                // a reset value that fails validation makes Initialize throw.
                this.SetValue(descriptors[i], properties[i].ConverterResolved.GetResetValue(properties[i]), false);
            }
            // The collection is assigned only after every value is seeded, replacing any earlier
            // descriptors.
            this.properties = new PropertyDescriptorCollection(descriptors);
            this.properties.Sort(Comparer.Default);
        }

        internal bool ShouldSerialize(string propertyName)
        {
            // Unvalidated lookup: an unknown name gives false instead of an exception.
            AppStylePropertyDescriptor property = this.GetPropertyDescriptor(propertyName, false);
            if (property == null)
                return false;

            AppStyleProperty styleProperty = property.StyleProperty;
            AppStylePropertyConverter styleConverter = styleProperty.ConverterResolved;
            object value = this.GetValue(property);
            return styleConverter.ShouldSerialize(styleProperty, value);
        }

        /// <summary>
        /// Determines if any of the properties managed should be serialized. Called from the 
        /// StyleManager ShouldSerializePropertySetProperties method.
        /// </summary>
        /// <returns></returns>
        internal bool ShouldSerialize()
        {
            // Stops at the first property whose descriptor reports a value to serialize; an empty
            // set returns false.
            for (int i = 0; i < this.properties.Count; i++)
            {
                if (this.properties[i].ShouldSerializeValue(this))
                    return true;
            }
            return false;
        }

        internal string GetValueAsString(string propertyName)
        {
            // An unknown name returns null rather than throwing.
            AppStylePropertyDescriptor property = this.GetPropertyDescriptor(propertyName, false);
            if (property == null)
                return null;

            AppStyleProperty styleProperty = property.StyleProperty;
            AppStylePropertyConverter styleConverter = styleProperty.ConverterResolved;
            object value = this.GetValue(property);
            // The converter turns the stored value into its string form; the property definition
            // is passed along with it.
            return styleConverter.ConvertToString(styleProperty, value);
        }

        /// <summary>
        /// Filtering rule for GetProperties: if the property carries an attribute of the filter's
        /// type, it is excluded when the two do not match; if it carries none, it is excluded
        /// unless the filter is that type's default. For example, a filter of BrowsableAttribute.No
        /// drops a property with no Browsable attribute, since No is not the default.
        /// </summary>
        private static bool ExcludeProperty(PropertyDescriptor property, Attribute attribute)
        {
            if (attribute != null)
            {
                Attribute attr = property.Attributes[attribute.GetType()];
                if (attr != null)
                {
                    return !attribute.Match(attr);
                }
                return !attribute.IsDefaultAttribute();
            }
            return false;
        }

        /// <summary>
        /// Resets all the properties managed to initial values.
        /// </summary>
        public void Reset()
        {
            if (this.properties != null)
            {
                foreach (PropertyDescriptor pd in this.properties)
                {
                    // Each ResetValue goes through the descriptor's SetValue, so PropertyChanged
                    // fires once per property.
                    pd.ResetValue(this);
                }
            }
            // Clears TypeDescriptor's cached information for this instance so a grid showing it
            // queries again.
            TypeDescriptor.Refresh(this);
        }

        #endregion // Private Methods  

        #region Public Events

        /// <summary>
        /// Fires when the value of a property changes to allow the style manager to apply the settings
        /// </summary>
        public event CustomPropertyChangedEventHandler PropertyChanged
        {
            // Combining with += works on a null delegate too, so both branches leave the same
            // result.
            add
            {
                if (this.propChangedDelegate == null)
                {
                    this.propChangedDelegate = value;
                }
                else
                {
                    this.propChangedDelegate += value;
                }
            }
            remove
            {
                if (this.propChangedDelegate != null)
                {
                    this.propChangedDelegate -= value;
                }
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPropertyChanged(CustomPropertyChangedEventArgs e)
        {
            if (this.propChangedDelegate != null)
            {
                // Handlers run synchronously on the caller's thread with the manager as sender.
                this.propChangedDelegate(this, e);
            }
        }

        /// <summary>
        /// Overriden. Returns an empty string so that the PropertyGrid doesn't display the manager's namespace qualified class name
        /// since the category of the style manager appears in its place.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        #endregion

        #endregion

        #region ICustomTypeDescriptor Related

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            // Passing true skips custom type descriptors, so TypeDescriptor does not call back
            // into this implementation and recurse.
            return TypeDescriptor.GetConverter(this, true);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[]
            attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }
        string ICustomTypeDescriptor.GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor is handed the manager itself as its component, which is what
            // VerifyComponent requires.
            return this;
        }
        AttributeCollection
            ICustomTypeDescriptor.GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] descriptorList;
            // A property is kept only if none of the filter attributes excludes it under
            // ExcludeProperty.
            if (attributes != null && attributes.Length > 0)
            {
                ArrayList list = new ArrayList();
                for (int i = 0; i < this.properties.Count; i++)
                {
                    bool flag = false;
                    for (int j = 0; j < attributes.Length; j++)
                    {
                        if (ExcludeProperty(this.properties[i], attributes[j]))
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        list.Add(this.properties[i]);
                    }
                }
                descriptorList = (PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor));
            }
            else
            {
                // Without filters every descriptor is copied into a new array, so callers never
                // receive the internal collection.
                descriptorList = new PropertyDescriptor[this.properties.Count];
                this.properties.CopyTo(descriptorList, 0);
            }
            return new PropertyDescriptorCollection(descriptorList);

        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return ((ICustomTypeDescriptor)this).GetProperties(null);
        }
        object ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        PropertyDescriptor
            ICustomTypeDescriptor.GetDefaultProperty()
        {
            // The first descriptor in the collection is the default; an empty set has none.
            if (this.properties.Count > 0)
                return this.properties[0];
            else
                return null;
        }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        string ICustomTypeDescriptor.GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }
        #endregion // ICustomTypeDescriptor Realted

        #region AppStylePropertyDescriptor Class

        /// <summary>
        /// Bridges one AppStyleProperty to the PropertyDescriptor model, storing nothing itself and
        /// reading or writing values through the owning manager.
        /// </summary>
        private sealed class AppStylePropertyDescriptor : PropertyDescriptor
        {
            #region Private/Internal Methods

            private AppStyleProperty property;			
			#endregion // Private/Internal Methods

            #region Constructor
			internal AppStylePropertyDescriptor(AppStyleProperty property, Attribute[] attrs) : 
                base(property.PropertyName, attrs)
            {
                if (property == null)
                    throw new ArgumentNullException();
            	
                this.property = property;
            }
            #endregion // Constructor

			/// <summary>
			/// Gives the manager access to the definition's converter, type and name.
			/// </summary>
			public AppStyleProperty StyleProperty { get { return this.property; } }

			#region Base Overrides
            private void VerifyComponent(object component)
            {
                // Any component that is not a CustomPropertyManager, null included, throws
                // ArgumentException.
                if (component is CustomPropertyManager == false)
                {
                    throw new ArgumentException();                    
                }
            }

            private AppStylePropertyConverter GetStyleConverter()
            {
                return this.property.ConverterResolved;
            }

            public override void SetValue(Object component, Object value)
            {
                this.VerifyComponent(component);

                CustomPropertyManager appStylePropertyManager = component as CustomPropertyManager;
                // The manager converts, validates, stores and raises PropertyChanged; if
                // validation throws, OnValueChanged on the next line is never reached.
                appStylePropertyManager.SetValue(this, value);
                // Notifies listeners attached to this descriptor, such as a property grid, after
                // the manager's own event.
                this.OnValueChanged(component, EventArgs.Empty);
            }

            public override Object GetValue(Object component)
            {
                this.VerifyComponent(component);
                
                CustomPropertyManager appStylePropertyManager = component as CustomPropertyManager;
                // No conversion happens on the way out; the stored, already converted value is
                // returned.
                object retVal = appStylePropertyManager.GetValue(this);
                return retVal;
            }

            public override Boolean CanResetValue(Object component)
            {
                // Any property can be reset, since each converter supplies a reset value.
                return true;
            }

            public override Type ComponentType
            {
                get
                {
                    return typeof(CustomPropertyManager);
                }
            }

            public override bool IsReadOnly
            {
                // Writable, so the grid allows editing every style property.
                get { return false; }
            }

            public override Type PropertyType
            {
                get
                {
                    return this.property.PropertyType;                    
                }
            }

            /// <summary>
            /// Serialization is decided by the converter from the current stored value, not by
            /// comparing against a default here.
            /// </summary>
            public override bool ShouldSerializeValue(Object component)
            {
                AppStylePropertyConverter converter = this.GetStyleConverter();
                return converter.ShouldSerialize(this.property, this.GetValue(component));
            }

            public override void ResetValue(Object component)
            {
                AppStylePropertyConverter converter = this.GetStyleConverter();
                // Resetting takes the normal SetValue path, so the reset value is validated and
                // both notifications fire.
                SetValue(component, converter.GetResetValue(this.property));
            }

            public override PropertyDescriptorCollection GetChildProperties(Object component, Attribute[] filter)
            {
                // Style properties show no nested sub-properties of their own in the grid.
                return null;
            }

            public override Object GetEditor(Type editorBaseType)
            {
                // The editor comes from the property type, not from attributes on the style
                // definition.
                return TypeDescriptor.GetEditor(this.property.PropertyType, editorBaseType);
            }

            public override TypeConverter Converter
            {
                get
                {
                    // The converter is looked up by property type on every access.
                    return TypeDescriptor.GetConverter(this.PropertyType);
                }
            }

            public override String DisplayName
            {
                get
                {
                    // The grid shows the definition's display name rather than the descriptor name
                    // used as the table key.
                    return this.property.DisplayName;
                }
            }

            public override string ToString()
            {
                return this.property.PropertyType.ToString();
            }

			public override string Description
			{
				get
				{
					// Falls back to the base description when the definition supplies none.
					return this.property.Description != null
						? this.property.Description
						: base.Description;
				}
			}
            #endregion BaseOverrides                
        }
        #endregion // AppStylePropertyDescriptor
    }

    /// <summary>
    /// Represents the event information when a property value changes
    /// </summary>
    public class CustomPropertyChangedEventArgs : PropertyChangedEventArgs
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CustomPropertyChangedEventArgs(string propertyName) : 
            base(propertyName) 
        {
        }
        #endregion //Constructor 
    }
}

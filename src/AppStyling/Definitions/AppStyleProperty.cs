using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Declares a custom property that a style set can give a component or a shared object.
	/// </summary>
	public class AppStyleProperty
	{
		#region Member Variables

		private string propertyName;
		private Type propertyType;
		private AppStylePropertyConverter converter;
		private object defaultValue = null;
		private string description = null;
		private ValueConstraint constraint = null;

		#endregion //Member Variables

		#region Constructors

		/// <summary>
		/// Declares a property of the given type, converted by the default converter.
		/// </summary>
		public AppStyleProperty( string propertyName, Type propertyType ) : this( propertyName, propertyType, null )
		{
		}

		/// <summary>
		/// Declares a property of the given type, converted by the given converter.
		/// </summary>
		public AppStyleProperty( string propertyName, Type propertyType, AppStylePropertyConverter converter )
		{
			this.propertyName = propertyName;
			this.propertyType = propertyType;
			this.converter = converter;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>The name of the property.</summary>
		public string PropertyName
		{
			get { return this.propertyName; }
		}

		/// <summary>The name shown for the property: its name.</summary>
		public string DisplayName
		{
			get { return this.propertyName; }
		}

		/// <summary>The type of the property.</summary>
		public Type PropertyType
		{
			get { return this.propertyType; }
		}

		/// <summary>The value of the property when nothing sets it.</summary>
		public object DefaultValue
		{
			get { return this.defaultValue; }
			set { this.defaultValue = value; }
		}

		/// <summary>The description of the property.</summary>
		public string Description
		{
			get { return this.description; }
			set { this.description = value; }
		}

		/// <summary>The constraint values must meet, or null.</summary>
		public ValueConstraint Constraint
		{
			get { return this.constraint; }
			set { this.constraint = value; }
		}

		/// <summary>The converter of the property: the one given, else the default one.</summary>
		public AppStylePropertyConverter ConverterResolved
		{
			get { return null != this.converter ? this.converter : AppStylePropertyConverter.Default; }
		}

		#endregion //Properties
	}
}

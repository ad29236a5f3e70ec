using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Declares a shared object: an object that several components use and that a style set can
	/// give custom properties.
	/// </summary>
	public class SharedObjectDefinition
	{
		#region Member Variables

		private string name;
		private Type type;
		private AppStyleProperty[] customProperties = null;
		private string[] relatedRoles;
		private string[] relatedSharedObjects = null;

		#endregion //Member Variables

		#region Constructors

		/// <summary>
		/// Declares a shared object of the given type.
		/// </summary>
		public SharedObjectDefinition( string name, Type type ) : this( name, type, null )
		{
		}

		/// <summary>
		/// Declares a shared object of the given type that uses the given roles.
		/// </summary>
		public SharedObjectDefinition( string name, Type type, string[] relatedRoles )
		{
			this.name = name;
			this.type = type;
			this.relatedRoles = relatedRoles;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>The name of the shared object.</summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>The type of the shared object.</summary>
		public Type Type
		{
			get { return this.type; }
		}

		/// <summary>The custom properties a style set can give the shared object.</summary>
		public AppStyleProperty[] CustomProperties
		{
			get { return this.customProperties; }
			set { this.customProperties = value; }
		}

		/// <summary>The names of the roles the shared object uses.</summary>
		public string[] RelatedRoles
		{
			get { return this.relatedRoles; }
			set { this.relatedRoles = value; }
		}

		/// <summary>The names of the shared objects the shared object uses.</summary>
		public string[] RelatedSharedObjects
		{
			get { return this.relatedSharedObjects; }
			set { this.relatedSharedObjects = value; }
		}

		#endregion //Properties
	}
}

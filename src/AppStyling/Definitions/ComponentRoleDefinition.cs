using System;

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// Declares a component role: the component type, its custom properties, the component
	/// properties it supports and the roles it uses.
	/// </summary>
	public class ComponentRoleDefinition
	{
		#region Member Variables

		private string name;
		private Type componentType;
		private Type editorType = null;
		private AppStyleProperty[] customProperties = null;
		private string[] relatedRoles = null;
		private SupportedComponentProperties supportedProperties = SupportedComponentProperties.None;
		private bool usesScrollbars = false;
		private bool usesToolTips = false;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Declares a component role for the given component type.
		/// </summary>
		public ComponentRoleDefinition( string name, Type componentType )
		{
			this.name = name;
			this.componentType = componentType;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>The name of the component role.</summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>The type of the component.</summary>
		public Type ComponentType
		{
			get { return this.componentType; }
		}

		/// <summary>The type of the editor the component uses, or null.</summary>
		public Type EditorType
		{
			get { return this.editorType; }
			set { this.editorType = value; }
		}

		/// <summary>The custom properties a style set can give the component.</summary>
		public AppStyleProperty[] CustomProperties
		{
			get { return this.customProperties; }
			set { this.customProperties = value; }
		}

		/// <summary>The names of the roles the component uses.</summary>
		public string[] RelatedRoles
		{
			get { return this.relatedRoles; }
			set { this.relatedRoles = value; }
		}

		/// <summary>The component properties the component supports.</summary>
		public SupportedComponentProperties SupportedProperties
		{
			get { return this.supportedProperties; }
			set { this.supportedProperties = value; }
		}

		/// <summary>True if the component shows scroll bars.</summary>
		public bool UsesScrollbars
		{
			get { return this.usesScrollbars; }
			set { this.usesScrollbars = value; }
		}

		/// <summary>True if the component shows tool tips.</summary>
		public bool UsesToolTips
		{
			get { return this.usesToolTips; }
			set { this.usesToolTips = value; }
		}

		#endregion //Properties
	}
}

using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The state of a style library being read: the load option, the library, and the names of
	/// the items being parsed.
	/// </summary>
	internal class StyleParseInfo
	{
		#region Member Variables

		private StyleLoadOption loadOption;
		private StyleLibraryInfo library;

		private string componentName = null;
		private string sharedObjectName = null;
		private string styleRoleName = null;
		private string resourceName = null;
		private StyleSetInfo styleSet = null;

		#endregion //Member Variables

		#region Constructors

		internal StyleParseInfo( StyleLoadOption loadOption, StyleLibraryInfo library )
			: this( loadOption, library, StyleLibraryCategories.All )
		{
		}

		/// <summary>
		/// The categories are not used: every element read is parsed.
		/// </summary>
		internal StyleParseInfo( StyleLoadOption loadOption, StyleLibraryInfo library, StyleLibraryCategories categories )
		{
			this.loadOption = loadOption;
			this.library = library;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// True when errors are reported: in a validating load. A lazy load ignores them, and so
		/// does the later parse of a lazily loaded style set.
		/// </summary>
		internal bool CanThrowExceptions
		{
			get { return StyleLoadOption.None != this.loadOption; }
		}

		internal StyleLoadOption LoadOption
		{
			get { return this.loadOption; }
		}

		internal StyleLibraryInfo Library
		{
			get { return this.library; }
		}

		/// <summary>The name of the component style being parsed.</summary>
		internal string ComponentName
		{
			get { return this.componentName; }
			set { this.componentName = value; }
		}

		/// <summary>The name of the shared object being parsed.</summary>
		internal string SharedObjectName
		{
			get { return this.sharedObjectName; }
			set { this.sharedObjectName = value; }
		}

		/// <summary>The role of the style being parsed.</summary>
		internal string StyleRoleName
		{
			get { return this.styleRoleName; }
			set { this.styleRoleName = value; }
		}

		/// <summary>The name of the resource being parsed.</summary>
		internal string ResourceName
		{
			get { return this.resourceName; }
			set { this.resourceName = value; }
		}

		/// <summary>The style set being parsed.</summary>
		internal StyleSetInfo StyleSet
		{
			get { return this.styleSet; }
			set { this.styleSet = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns the enum value named by the string (case ignored); null if there is none,
		/// unless errors are reported.
		/// </summary>
		internal object ParseEnum( Type enumType, string value )
		{
			try
			{
				return Enum.Parse( enumType, value, true );
			}
			catch ( ArgumentException )
			{
				if ( this.CanThrowExceptions )
					throw;

				return null;
			}
		}

		/// <summary>
		/// Returns the DefaultableBoolean named by the string; Default if there is none, unless
		/// errors are reported.
		/// </summary>
		internal DefaultableBoolean ParseDefaultableBool( string value )
		{
			object result = this.ParseEnum( typeof( DefaultableBoolean ), value );

			return null != result ? (DefaultableBoolean)result : DefaultableBoolean.Default;
		}

		#endregion //Methods
	}
}

using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The settings a style set gives a component role, and its custom properties:
	/// <c>&lt;componentStyle name="…" useFlatMode="True"&gt;&lt;properties&gt;…&lt;/properties&gt;&lt;/componentStyle&gt;</c>.
	/// A Default value is taken from the style set.
	/// </summary>
	internal class ComponentStyleInfo : CustomPropertyInfo
	{
		#region Member Variables

		/// <summary>
		/// The settings of no component.
		/// </summary>
		internal static readonly ComponentStyleInfo Empty = new ComponentStyleInfo();

		private UIElementButtonStyle buttonStyle = UIElementButtonStyle.Default;
		private HeaderStyle headerStyle = HeaderStyle.Default;
		private ViewStyle viewStyle = ViewStyle.Default;
		private DefaultableBoolean useFlatMode = DefaultableBoolean.Default;
		private DefaultableBoolean useOsThemes = DefaultableBoolean.Default;
		private ResolutionOrder resolutionOrder = ResolutionOrder.Default;

		#endregion //Member Variables

		#region Constructor

		internal ComponentStyleInfo()
		{
		}

		#endregion //Constructor

		#region Properties

		/// <summary>True for the settings of no component.</summary>
		public override bool IsEmpty
		{
			get { return Empty == this; }
		}

		internal UIElementButtonStyle ButtonStyle
		{
			get { return this.buttonStyle; }
			set { this.buttonStyle = value; }
		}

		internal HeaderStyle HeaderStyle
		{
			get { return this.headerStyle; }
			set { this.headerStyle = value; }
		}

		internal ViewStyle ViewStyle
		{
			get { return this.viewStyle; }
			set { this.viewStyle = value; }
		}

		internal DefaultableBoolean UseFlatMode
		{
			get { return this.useFlatMode; }
			set { this.useFlatMode = value; }
		}

		internal DefaultableBoolean UseOsThemes
		{
			get { return this.useOsThemes; }
			set { this.useOsThemes = value; }
		}

		internal ResolutionOrder ResolutionOrder
		{
			get { return this.resolutionOrder; }
			set { this.resolutionOrder = value; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Reads a componentStyle element and sets the parse info's ComponentName; the reader ends
		/// on the element's end tag, or on the element if it is empty. Without a name, Empty is
		/// returned.
		/// </summary>
		internal static ComponentStyleInfo Create( XmlReader reader, StyleParseInfo parseInfo )
		{
			parseInfo.ComponentName = reader.MoveToAttribute( "name" ) ? reader.Value : null;

			if ( null == parseInfo.ComponentName )
			{
				reader.MoveToElement();
				return Empty;
			}

			ComponentStyleInfo result = new ComponentStyleInfo();
			reader.MoveToFirstAttribute();

			do
			{
				object value = null;

				switch ( reader.LocalName )
				{
					case "buttonStyle":
						value = parseInfo.ParseEnum( typeof( UIElementButtonStyle ), reader.Value );
						if ( null != value )
							result.buttonStyle = (UIElementButtonStyle)value;
						break;
					case "headerStyle":
						value = parseInfo.ParseEnum( typeof( HeaderStyle ), reader.Value );
						if ( null != value )
							result.headerStyle = (HeaderStyle)value;
						break;
					case "viewStyle":
						value = parseInfo.ParseEnum( typeof( ViewStyle ), reader.Value );
						if ( null != value )
							result.viewStyle = (ViewStyle)value;
						break;
					case "resolutionOrder":
						value = parseInfo.ParseEnum( typeof( ResolutionOrder ), reader.Value );
						if ( null != value )
							result.resolutionOrder = (ResolutionOrder)value;
						break;
					case "useFlatMode":
						result.useFlatMode = parseInfo.ParseDefaultableBool( reader.Value );
						break;
					case "useOsThemes":
						result.useOsThemes = parseInfo.ParseDefaultableBool( reader.Value );
						break;
				}
			}
			while ( reader.MoveToNextAttribute() );

			result.LoadContents( reader, parseInfo, "componentStyle" );

			return result;
		}

		/// <summary>
		/// Takes from the source the custom properties and settings that this info lacks.
		/// </summary>
		internal override void Merge( CustomPropertyInfo source )
		{
			base.Merge( source );

			ComponentStyleInfo info = source as ComponentStyleInfo;

			if ( null != info )
				this.MergeSettings( info.buttonStyle, info.headerStyle, info.viewStyle, info.useFlatMode, info.useOsThemes, info.resolutionOrder );
		}

		/// <summary>
		/// Takes from the style set the settings that this info lacks.
		/// </summary>
		internal void Merge( StyleSetInfo styleSet )
		{
			this.MergeSettings( styleSet.ButtonStyle, styleSet.HeaderStyle, styleSet.ViewStyle, styleSet.UseFlatMode, styleSet.UseOsThemes, styleSet.ResolutionOrder );
		}

		// Takes each given setting that this info leaves at its default.
		private void MergeSettings( UIElementButtonStyle buttonStyle, HeaderStyle headerStyle, ViewStyle viewStyle, DefaultableBoolean useFlatMode, DefaultableBoolean useOsThemes, ResolutionOrder resolutionOrder )
		{
			if ( UIElementButtonStyle.Default == this.buttonStyle )
				this.buttonStyle = buttonStyle;
			if ( HeaderStyle.Default == this.headerStyle )
				this.headerStyle = headerStyle;
			if ( ViewStyle.Default == this.viewStyle )
				this.viewStyle = viewStyle;
			if ( DefaultableBoolean.Default == this.useFlatMode )
				this.useFlatMode = useFlatMode;
			if ( DefaultableBoolean.Default == this.useOsThemes )
				this.useOsThemes = useOsThemes;
			if ( ResolutionOrder.Default == this.resolutionOrder )
				this.resolutionOrder = resolutionOrder;
		}

		/// <summary>
		/// Returns true if a setting or a custom property is set.
		/// </summary>
		protected internal override bool ShouldSerialize( StyleLibraryCategories categories )
		{
			return base.ShouldSerialize( categories ) ||
				UIElementButtonStyle.Default != this.buttonStyle ||
				HeaderStyle.Default != this.headerStyle ||
				ViewStyle.Default != this.viewStyle ||
				DefaultableBoolean.Default != this.useFlatMode ||
				DefaultableBoolean.Default != this.useOsThemes ||
				ResolutionOrder.Default != this.resolutionOrder;
		}

		/// <summary>
		/// Writes the componentStyle element for the given component role.
		/// </summary>
		protected internal override void Save( StyleSaveInfo saveInfo, string name )
		{
			XmlWriter writer = saveInfo.Writer;
			writer.WriteStartElement( "componentStyle" );
			writer.WriteAttributeString( "name", name );

			if ( UIElementButtonStyle.Default != this.buttonStyle )
				writer.WriteAttributeString( "buttonStyle", this.buttonStyle.ToString() );
			if ( HeaderStyle.Default != this.headerStyle )
				writer.WriteAttributeString( "headerStyle", this.headerStyle.ToString() );
			if ( ViewStyle.Default != this.viewStyle )
				writer.WriteAttributeString( "viewStyle", this.viewStyle.ToString() );
			if ( ResolutionOrder.Default != this.resolutionOrder )
				writer.WriteAttributeString( "resolutionOrder", this.resolutionOrder.ToString() );
			if ( DefaultableBoolean.Default != this.useFlatMode )
				writer.WriteAttributeString( "useFlatMode", this.useFlatMode.ToString() );
			if ( DefaultableBoolean.Default != this.useOsThemes )
				writer.WriteAttributeString( "useOsThemes", this.useOsThemes.ToString() );

			this.SaveProperties( saveInfo );
			writer.WriteEndElement();
		}

		#endregion //Methods
	}
}

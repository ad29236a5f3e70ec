using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The appearance values that a state or a resource of a style library sets. In the XML they
	/// are attributes named after the appearance properties (backColor, foreColor, fontBold, …).
	/// </summary>
	internal abstract class AppearanceInfo : StyleInfoBase
	{
		#region Member Variables

		/// <summary>
		/// The values; a flag is set for each value given.
		/// </summary>
		protected AppearanceData data;

		/// <summary>
		/// The appearance properties stored as attributes of the same name, first letter in lower
		/// case. The font values are stored as fontName, fontSize, fontBold, fontItalic and
		/// fontUnderline.
		/// </summary>
		private static readonly string[] PropertyNames = new string[] {
			"BackColor", "BackColor2", "BackColorDisabled", "BackColorDisabled2", "BackColorAlpha",
			"BackHatchStyle", "BackGradientAlignment", "BackGradientStyle", "ForeColor", "ForeColorDisabled",
			"ForegroundAlpha", "BorderColor", "BorderColor2", "BorderColor3DBase", "BorderAlpha", "TextTrimming",
			"TextHAlign", "TextVAlign", "ImageHAlign", "ImageVAlign", "Cursor", "Image", "ImageAlpha",
			"ImageBackground", "ImageBackgroundDisabled", "ImageBackgroundAlpha", "ImageBackgroundOrigin",
			"ImageBackgroundStyle", "ImageBackgroundStretchMargins", "AlphaLevel", "ThemedElementAlpha" };

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// Returns true if any appearance value is set.
		/// </summary>
		internal bool HasAppearanceData
		{
			get { return 0 != this.data.SetFlags; }
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Sets each value of the info on the appearance.
		/// </summary>
		internal void Initialize( AppearanceBase appearance )
		{
			foreach ( string name in PropertyNames )
			{
				if ( this.data.HasPropertyBeenSet( FlagOf( name ) ) )
					typeof( AppearanceBase ).GetProperty( name ).SetValue( appearance, DataProperty( name ).GetValue( this.data, null ), null );
			}

			if ( this.data.HasFontData )
			{
				FontData source = this.data.FontData;
				FontData target = appearance.FontData;

				if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
					target.Name = source.Name;
				if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
					target.SizeInPoints = source.SizeInPoints;
				if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
					target.Bold = source.Bold;
				if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontItalic ) )
					target.Italic = source.Italic;
				if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ) )
					target.Underline = source.Underline;
			}
		}

		/// <summary>
		/// Takes the values of the appearance.
		/// </summary>
		internal void InitializeFrom( Appearance appearance )
		{
			this.data = appearance.Data;
		}

		/// <summary>
		/// Replaces the values named by the flags with those of the source; the other values stay.
		/// </summary>
		internal void CopyFrom( AppearanceInfo source, AppearancePropFlags flags )
		{
			this.RemoveValues( flags );

			AppearancePropFlags requested = flags;
			AppearanceData.Merge( ref this.data, ref source.data, ref requested );
		}

		/// <summary>
		/// Clears the values named by the flags.
		/// </summary>
		internal void RemoveValues( AppearancePropFlags flags )
		{
			AppearanceData kept = new AppearanceData();
			AppearancePropFlags keep = AppearancePropFlags.AllRenderAndCursor & ~flags;
			AppearanceData.Merge( ref kept, ref this.data, ref keep );
			this.data = kept;
		}

		/// <summary>
		/// Copies into the target each requested value that the info sets and the target lacks,
		/// clearing the flag of each value copied.
		/// </summary>
		internal void MergeInto( ref AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			AppearanceData.Merge( ref target, ref this.data, ref requestedProps );
		}

		/// <summary>
		/// Returns true if any appearance value is set. The categories are not used.
		/// </summary>
		protected internal override bool ShouldSerialize( StyleLibraryCategories categories )
		{
			return this.HasAppearanceData;
		}

		/// <summary>
		/// Reads the appearance attributes of the current element. An attribute with a value
		/// that cannot be read is ignored, unless errors are reported.
		/// </summary>
		protected void LoadAttributes( XmlReader reader, StyleParseInfo parseInfo )
		{
			if ( ! reader.MoveToFirstAttribute() )
				return;

			do
			{
				string name = reader.LocalName;
				string value = reader.Value;

				try
				{
					this.SetValue( name, value );
				}
				catch ( Exception )
				{
					if ( parseInfo.CanThrowExceptions )
						throw;
				}
			}
			while ( reader.MoveToNextAttribute() );

			reader.MoveToElement();
		}

		/// <summary>
		/// Writes each value that is set as an attribute of the current element.
		/// </summary>
		protected void SaveAttributes( XmlWriter writer )
		{
			foreach ( string name in PropertyNames )
			{
				if ( this.data.HasPropertyBeenSet( FlagOf( name ) ) )
					writer.WriteAttributeString( AttributeName( name ), ToXmlString( DataProperty( name ).GetValue( this.data, null ) ) );
			}

			FontData font = this.data.FontData;

			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontName ) )
				writer.WriteAttributeString( "fontName", font.Name );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontSize ) )
				writer.WriteAttributeString( "fontSize", font.SizeInPoints.ToString( StyleUtilities.CultureInfo ) );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontBold ) )
				writer.WriteAttributeString( "fontBold", font.Bold.ToString() );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontItalic ) )
				writer.WriteAttributeString( "fontItalic", font.Italic.ToString() );
			if ( this.data.HasPropertyBeenSet( AppearancePropFlags.FontUnderline ) )
				writer.WriteAttributeString( "fontUnderline", font.Underline.ToString() );
		}

		/// <summary>
		/// Sets the value of the appearance attribute with the given name; other names are
		/// ignored.
		/// </summary>
		private void SetValue( string attributeName, string value )
		{
			switch ( attributeName )
			{
				case "fontName":
					this.data.FontData.Name = value;
					return;
				case "fontSize":
					this.data.FontData.SizeInPoints = float.Parse( value, StyleUtilities.CultureInfo );
					return;
				case "fontBold":
					this.data.FontData.Bold = (DefaultableBoolean)Enum.Parse( typeof( DefaultableBoolean ), value, true );
					return;
				case "fontItalic":
					this.data.FontData.Italic = (DefaultableBoolean)Enum.Parse( typeof( DefaultableBoolean ), value, true );
					return;
				case "fontUnderline":
					this.data.FontData.Underline = (DefaultableBoolean)Enum.Parse( typeof( DefaultableBoolean ), value, true );
					return;
			}

			if ( attributeName.Length == 0 )
				return;

			string propertyName = char.ToUpperInvariant( attributeName[ 0 ] ) + attributeName.Substring( 1 );

			if ( Array.IndexOf( PropertyNames, propertyName ) < 0 )
				return;

			PropertyInfo property = DataProperty( propertyName );
			object boxed = this.data;
			property.SetValue( boxed, FromXmlString( property.PropertyType, value ), null );
			this.data = (AppearanceData)boxed;
		}

		private static PropertyInfo DataProperty( string name )
		{
			return typeof( AppearanceData ).GetProperty( name );
		}

		private static AppearancePropFlags FlagOf( string name )
		{
			return (AppearancePropFlags)Enum.Parse( typeof( AppearancePropFlags ), name );
		}

		private static string AttributeName( string propertyName )
		{
			return char.ToLowerInvariant( propertyName[ 0 ] ) + propertyName.Substring( 1 );
		}

		/// <summary>
		/// Converts a value to its XML form: colors by name or components, images as base 64
		/// PNG, cursors by their name in <see cref="Cursors"/>, margins as four numbers.
		/// </summary>
		private static string ToXmlString( object value )
		{
			if ( value is Image )
				return StyleUtilities.ValueToXmlString( (Image)value );

			if ( value is Cursor )
			{
				foreach ( PropertyInfo property in typeof( Cursors ).GetProperties( BindingFlags.Static | BindingFlags.Public ) )
				{
					if ( property.PropertyType == typeof( Cursor ) && property.GetValue( null, null ) == value )
						return property.Name;
				}

				return null;
			}

			if ( value is ImageBackgroundStretchMargins )
			{
				ImageBackgroundStretchMargins margins = (ImageBackgroundStretchMargins)value;
				return string.Join( ", ", new string[] { margins.Left.ToString( StyleUtilities.CultureInfo ), margins.Top.ToString( StyleUtilities.CultureInfo ),
					margins.Right.ToString( StyleUtilities.CultureInfo ), margins.Bottom.ToString( StyleUtilities.CultureInfo ) } );
			}

			return TypeDescriptor.GetConverter( value ).ConvertToString( null, StyleUtilities.CultureInfo, value );
		}

		/// <summary>
		/// Reads a value of the given type from its XML form. An Image property takes an image
		/// list index or a base 64 image.
		/// </summary>
		private static object FromXmlString( Type type, string value )
		{
			if ( type.IsEnum )
				return Enum.Parse( type, value, true );

			if ( type == typeof( Image ) )
				return StyleUtilities.ParseImage( value );

			if ( type == typeof( object ) )
			{
				int index;
				return int.TryParse( value, System.Globalization.NumberStyles.Integer, StyleUtilities.CultureInfo, out index ) ? (object)index : StyleUtilities.ParseImage( value );
			}

			if ( type == typeof( Cursor ) )
				return typeof( Cursors ).GetProperty( value.Trim(), BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase ).GetValue( null, null );

			if ( type == typeof( Color ) && value.StartsWith( "#" ) )
				return ColorTranslator.FromHtml( value );

			if ( type == typeof( ImageBackgroundStretchMargins ) )
			{
				string[] parts = value.Split( ',' );
				return new ImageBackgroundStretchMargins( int.Parse( parts[ 0 ], StyleUtilities.CultureInfo ), int.Parse( parts[ 1 ], StyleUtilities.CultureInfo ),
					int.Parse( parts[ 2 ], StyleUtilities.CultureInfo ), int.Parse( parts[ 3 ], StyleUtilities.CultureInfo ) );
			}

			return TypeDescriptor.GetConverter( type ).ConvertFromString( null, StyleUtilities.CultureInfo, value );
		}

		#endregion //Methods
	}
}

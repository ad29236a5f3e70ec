using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// The font values of an appearance. A value that is not set leaves the base font's value.
	/// </summary>
	public class FontData : SubObjectBase
	{
		#region Private Members

		private string name = null;
		private float sizeInPoints = 0f;
		private DefaultableBoolean bold = DefaultableBoolean.Default;
		private DefaultableBoolean italic = DefaultableBoolean.Default;
		private DefaultableBoolean underline = DefaultableBoolean.Default;

		#endregion //Private Members

		#region Constructors

		/// <summary>
		/// Creates font values with nothing set.
		/// </summary>
		public FontData()
		{
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// The font name; null if not set.
		/// </summary>
		public string Name
		{
			get { return this.name; }
			set
			{
				if ( this.name == value )
					return;

				this.name = value;
				this.NotifyPropChange( AppearancePropIds.FontData );
			}
		}

		/// <summary>
		/// The font size in points; 0 if not set.
		/// </summary>
		public float SizeInPoints
		{
			get { return this.sizeInPoints; }
			set
			{
				if ( this.sizeInPoints == value )
					return;

				this.sizeInPoints = value;
				this.NotifyPropChange( AppearancePropIds.FontData );
			}
		}

		/// <summary>
		/// Whether the font is bold.
		/// </summary>
		public DefaultableBoolean Bold
		{
			get { return this.bold; }
			set
			{
				if ( this.bold == value )
					return;

				this.bold = value;
				this.NotifyPropChange( AppearancePropIds.FontData );
			}
		}

		/// <summary>
		/// Whether the font is italic.
		/// </summary>
		public DefaultableBoolean Italic
		{
			get { return this.italic; }
			set
			{
				if ( this.italic == value )
					return;

				this.italic = value;
				this.NotifyPropChange( AppearancePropIds.FontData );
			}
		}

		/// <summary>
		/// Whether the font is underlined.
		/// </summary>
		public DefaultableBoolean Underline
		{
			get { return this.underline; }
			set
			{
				if ( this.underline == value )
					return;

				this.underline = value;
				this.NotifyPropChange( AppearancePropIds.FontData );
			}
		}

		/// <summary>
		/// The flags of the values that are set.
		/// </summary>
		internal AppearancePropFlags SetFlags
		{
			get
			{
				AppearancePropFlags flags = 0;

				if ( null != this.name && 0 < this.name.Length )
					flags |= AppearancePropFlags.FontName;
				if ( 0 < this.sizeInPoints )
					flags |= AppearancePropFlags.FontSize;
				if ( DefaultableBoolean.Default != this.bold )
					flags |= AppearancePropFlags.FontBold;
				if ( DefaultableBoolean.Default != this.italic )
					flags |= AppearancePropFlags.FontItalic;
				if ( DefaultableBoolean.Default != this.underline )
					flags |= AppearancePropFlags.FontUnderline;

				return flags;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Copies the values that the flags name from the source.
		/// </summary>
		internal void MergeFrom( FontData source, AppearancePropFlags flags )
		{
			if ( 0 != ( flags & AppearancePropFlags.FontName ) )
				this.Name = source.name;
			if ( 0 != ( flags & AppearancePropFlags.FontSize ) )
				this.SizeInPoints = source.sizeInPoints;
			if ( 0 != ( flags & AppearancePropFlags.FontBold ) )
				this.Bold = source.bold;
			if ( 0 != ( flags & AppearancePropFlags.FontItalic ) )
				this.Italic = source.italic;
			if ( 0 != ( flags & AppearancePropFlags.FontUnderline ) )
				this.Underline = source.underline;
		}

		/// <summary>
		/// Returns new font values equal to these.
		/// </summary>
		internal FontData Clone()
		{
			FontData clone = new FontData();
			clone.MergeFrom( this, AppearancePropFlags.FontData );
			return clone;
		}

		/// <summary>
		/// Clears every value.
		/// </summary>
		internal void Reset()
		{
			this.Name = null;
			this.SizeInPoints = 0f;
			this.Bold = DefaultableBoolean.Default;
			this.Italic = DefaultableBoolean.Default;
			this.Underline = DefaultableBoolean.Default;
		}

		#endregion //Methods
	}
}

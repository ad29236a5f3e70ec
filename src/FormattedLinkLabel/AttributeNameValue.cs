using System;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Represents an attribute name and value pair that is passed to node creation functions like Node.ReadAttribute
    /// </summary>
    internal struct AttributeNameValue
    {
        #region Private Vars

        private string valueNonTrimmed;

        private string name;
        private string value;

        private string nameLower;
        private string valueLower;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Initializes a new Attribute instance.
        /// </summary>
        /// <param name="name">Attribute name.</param>
        /// <param name="value">Attribute value.</param>
        public AttributeNameValue( string name, string value )
        {
			// The raw value is kept alongside the trimmed one for callers where surrounding
			// whitespace matters.
			this.valueNonTrimmed = value;

            this.name = name;
            // Value is trimmed, so a value of only whitespace becomes empty and HasValue is false.
            this.value = value != null ? value.Trim( ) : null;

            this.nameLower = this.valueLower = null;
        }

        #endregion Constructor

        #region Properties

        #region Name 

        /// <summary>
        /// Attribute name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }
        #endregion Name

        #region Value

        /// <summary>
        /// Attribute value.
        /// </summary>
        public string Value
        {
            get
            {
                return this.value;
            }
        }
        #endregion Value

		#region HasValue
		/// <summary>
		/// Whether a non empty length value is specified.
		/// </summary>
		public bool HasValue
		{
			get
			{
				// An empty value counts as no value, and the font attributes ignore it.
				return null != this.value && this.value.Length > 0;
			}
		}
		#endregion //HasValue

        #region NameLower
        /// <summary>
        /// Returns the name in lower case.
        /// </summary>
        public string NameLower
        {
            get
            {
                // Worked out on first read and cached. Because this is a struct, the cache lives
                // only in this copy, so a copy passed by value redoes the lowering.
                if ( null == this.nameLower )
                    this.nameLower = null != this.name ? Parser.ToLower( this.name ) : null;
                
                return this.nameLower;
            }
        }
        #endregion NameLower

		#region ValueNonTrimmed
		/// <summary>
		/// Returns the value non trimemd that was passed in when the constructor was called.
		/// </summary>
		public string ValueNonTrimmed
		{
			get
			{
				return this.valueNonTrimmed;
			}
		}
		#endregion //ValueNonTrimmed

        #region ValueLower
        /// <summary>
        /// Returns the value in lower case.
        /// </summary>
        public string ValueLower
        {
            get
            {
                // A null value stays null on every read, since the cache test sees null each time
                // and never stores a result.
                if ( null == this.valueLower )
                    this.valueLower = null != this.value ? Parser.ToLower( this.value ) : null;
                
                return this.valueLower;
            }
        }
        #endregion ValueLower

        #endregion Properties
    }
}

using System.Text;

namespace Infragistics.Win.FormattedLinkLabel
{
    /// <summary>
    /// Body node.
    /// </summary>
    internal class NodeRoot : NodeBlock
    {
		#region Base class overrides

			#region DefaultPadding
		/// <summary>
		/// Allocated on first use: 2 on two sides and 0 on the other two, in the order
		/// MarginsInfo's constructor takes.
		/// </summary>
		private StyleInfo.MarginsInfo defaultPadding = null;

        /// <summary>
        /// Default padding to use when allocating space for children.
        /// </summary>
        public override StyleInfo.MarginsInfo DefaultPadding
        {
            get
            {
				if ( null == this.defaultPadding )
					this.defaultPadding = new StyleInfo.MarginsInfo( 2, 0, 2, 0 );

                return this.defaultPadding;
            }
        }
			#endregion //DefaultPadding

			#region XmlElementName
		/// <summary>
		/// Name of the XML element associated with this node.
		/// </summary>
 		public override string XmlElementName
		{
			get
			{
				// Render the <p> only when the style or attributes like wrap
				// have been specified, otherwise the root node itself is not rendered.
				//
				if ( this.HasStyle || this.WrapText != Infragistics.Win.DefaultableBoolean.Default )
				{
					StringBuilder sb = new StringBuilder( );
					this.GetAttributes( sb );
					if ( sb.Length > 0 )
						return "p";
				}

				return null;
			}
		}
			#endregion //XmlElementName

		#endregion //Base class overrides

		#region Constructor
		
		public NodeRoot( )
		{
		}


		#endregion //Constructor

		#region Internal properties  

		/// <summary>
		/// XML element name for node instances of this class.
		/// </summary>
		public const string XML_ELEMENT_NAME = null;

		#endregion Internal properties  

	}
}

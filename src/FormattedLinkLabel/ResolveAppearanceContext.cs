/*
 * Carries the inputs of one appearance-resolution pass: the label owner, a base font, optional UI
 * state info, a link context and a mask of properties still unresolved. The mask starts at
 * AllRender and loses bits as properties are filled, as ResolveDefaultForeColor does for
 * ForeColor. Because this is a struct, every copy keeps its own mask, so it must be passed by ref
 * for a cleared bit to reach the caller.
 */
#region Using directives

using System;
using System.Drawing;

#endregion Using directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region ResolveAppearanceContext - internal struct
	/// <summary>
	/// ResolveAppearanceContext
	/// </summary>
	internal struct ResolveAppearanceContext
	{
        /// <summary>
        /// Every constructor starts the context at None.
        /// </summary>
        internal enum Context
        {
            None,
            Link,
            LinkHovered,
            LinkActive,
            LinkVisited
        }

		#region Private Vars

		// for real world consumption, we need AllRender so it is the default
		internal AppearancePropFlags flags ;
        private IFormattedLinkLabelOwner owner;
		private Font baseFont;
        private FormattedTextUIStateInfo uiStateInfo;
        internal Context context;

        #endregion Private Vars

		#region Constructor

		/// <summary>
		/// Only this constructor sets uiStateInfo; the other two leave it null.
		/// </summary>
		internal ResolveAppearanceContext( FormattedTextUIElement formattedTextElem ) : this (formattedTextElem.LinkLabelOwner)
		{
            this.uiStateInfo = formattedTextElem.UIStateInfo;
		}

        internal ResolveAppearanceContext( IFormattedLinkLabelOwner owner ) : this (owner, owner.BaseFont)
		{ }

        internal ResolveAppearanceContext( IFormattedLinkLabelOwner owner, Font baseFont )
		{
			if ( owner == null )
				throw new ArgumentNullException( );

			this.owner = owner;
		    this.baseFont = baseFont;
			this.flags = AppearancePropFlags.AllRender;
			this.context = Context.None;
            this.uiStateInfo = null;
		}
		
		#endregion Constructor
	
		#region ResolveDefaultForeColor
		/// <summary>
		/// Resolve default forecolor.
		/// </summary>
		/// <param name="appData">AppearanceData object.</param>
		/// <param name="foreColor">Forecolor to be used.</param>
		internal void ResolveDefaultForeColor( ref AppearanceData appData, Color foreColor )
		{
			// Fills ForeColor only once. A Color.Empty argument or an already cleared bit leaves
			// appData unchanged, and a successful fill clears the bit so later defaults cannot
			// override it.
			if (!foreColor.IsEmpty && (flags & AppearancePropFlags.ForeColor) != 0)
            {
				appData.ForeColor = foreColor;
                flags &= ~AppearancePropFlags.ForeColor;
            }
		}
		#endregion ResolveDefaultForeColor

		#region UIStateInfo

		internal FormattedTextUIStateInfo UIStateInfo
		{
			get { return uiStateInfo; }
		}

		#endregion // UIStateInfo
        
		#region BaseFont

		internal Font BaseFont
		{
			get { return baseFont; }
		}

		#endregion // BaseFont

        #region Owner

        internal IFormattedLinkLabelOwner Owner
        {
            get { return owner; }
        }

        #endregion // Owner

	}
	#endregion ResolveAppearanceContext - internal struct
}

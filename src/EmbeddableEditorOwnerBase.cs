using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win
{
	/// <summary>
	/// What an embeddable editor asks of the object that hosts it (a control, a cell, a tool tip)
	/// about one of its values. The owner context tells the owner which value is meant. Every
	/// member answers "not provided" by default; owners override what they provide.
	/// </summary>
	public abstract class EmbeddableEditorOwnerBase
	{
		#region Constructor

		/// <summary>
		/// Creates an owner.
		/// </summary>
		protected EmbeddableEditorOwnerBase()
		{
		}

		#endregion //Constructor

		#region Values

		/// <summary>Returns true while the owner is in design mode; false by default.</summary>
		public virtual bool DesignMode
		{
			get { return false; }
		}

		/// <summary>Returns the value to show; null by default.</summary>
		public virtual object GetValue( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns the type of the value: that of the value, else string.</summary>
		public virtual Type GetDataType( object ownerContext )
		{
			object value = this.GetValue( ownerContext );
			return null != value ? value.GetType() : typeof( string );
		}

		/// <summary>Returns the editor of the value; none by default.</summary>
		public virtual EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns the element that shows the value; none by default.</summary>
		public virtual EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns the control the value is shown in; none by default.</summary>
		public virtual Control GetControl( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns an object of the caller's that the owner context stands for; none by default.</summary>
		public virtual object GetExternalContext( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns the list the value's text is taken from; none by default.</summary>
		public virtual IValueList GetValueList( object ownerContext )
		{
			return null;
		}

		/// <summary>Gives the format string and provider of the value; none by default.</summary>
		public virtual void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
		{
			format = null;
			provider = null;
		}

		/// <summary>Gives the input mask of the value; returns false when there is none.</summary>
		public virtual bool GetMaskInfo( object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode )
		{
			mask = null;
			dataMode = displayMode = clipMode = MaskMode.Raw;
			return false;
		}

		/// <summary>Gives the maximum length of the text; returns false when there is none.</summary>
		public virtual bool GetMaxLength( object ownerContext, out int maxLength )
		{
			maxLength = 0;
			return false;
		}

		/// <summary>Returns the largest value allowed; none by default.</summary>
		public virtual object GetMaxValue( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns the smallest value allowed; none by default.</summary>
		public virtual object GetMinValue( object ownerContext )
		{
			return null;
		}

		/// <summary>Returns the constraint values must meet; none by default.</summary>
		public virtual ValueConstraint GetConstraints( object ownerContext )
		{
			return null;
		}

		#endregion //Values

		#region Look

		/// <summary>Gives the style of the editor's buttons; returns false when the owner has none.</summary>
		public virtual bool GetButtonStyle( object ownerContext, out UIElementButtonStyle buttonStyle )
		{
			buttonStyle = UIElementButtonStyle.Default;
			return false;
		}

		/// <summary>Returns the display style of the editor's elements; Default by default.</summary>
		public virtual EmbeddableElementDisplayStyle GetDisplayStyle( object ownerContext )
		{
			return EmbeddableElementDisplayStyle.Default;
		}

		/// <summary>Returns the color made transparent in images; Transparent (none) by default.</summary>
		public virtual Color GetImageTransparentColor( object ownerContext )
		{
			return Color.Transparent;
		}

		/// <summary>Returns the scroll bars of a multi-line text; none by default.</summary>
		public virtual ScrollBars GetTextBoxScrollBars( object ownerContext )
		{
			return ScrollBars.None;
		}

		/// <summary>
		/// Supplies appearance values for an area of the editor's element, clearing their flags;
		/// returns true if it supplied any. Supplies none by default.
		/// </summary>
		public virtual bool ResolveAppearance( object ownerContext, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			return false;
		}

		/// <summary>Returns true if editor button events are raised outside edit mode too; false by default.</summary>
		public virtual bool AlwaysRaiseEditorButtonEvents( object ownerContext )
		{
			return false;
		}

		#endregion //Look

		#region Graphics

		/// <summary>
		/// Returns a graphics to measure with: the control's when there is one, else a screen-compatible one.
		/// It must be given back to <see cref="ReleaseCachedGraphics"/>.
		/// </summary>
		public virtual Graphics GetCachedGraphics( object ownerContext )
		{
			return DrawUtility.GetCachedGraphics( this.GetControl( ownerContext ) );
		}

		/// <summary>Returns the spell checker of the value; none by default.</summary>
		public virtual Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker GetSpellChecker( object ownerContext )
		{
			return null;
		}

		/// <summary>Releases a graphics from <see cref="GetCachedGraphics"/>.</summary>
		public virtual void ReleaseCachedGraphics( Graphics graphics )
		{
			DrawUtility.ReleaseCachedGraphics( graphics );
		}

		#endregion //Graphics
	}
}

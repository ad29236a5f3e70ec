using System;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The element of a run of text of a text node: it draws the run in the font and color of
	/// the node.
	/// </summary>
	public class TextSectionUIElement : SectionUIElement
	{
		#region Private Members

		private string text = string.Empty;

		/// <summary>
		/// The distance from the top of the text to its baseline.
		/// </summary>
		internal int textBaseLine = 0;

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Creates a text element.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public TextSectionUIElement( UIElement parent ) : base( parent )
		{
		}

		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Sets the node and the run of text the element shows.
		/// </summary>
		internal void Initialize( NodeText node, string text )
		{
			this.Initialize( node );
			this.text = null != text ? text : string.Empty;
		}

		#endregion // Initialize

		#region Text

		/// <summary>
		/// The run of text the element shows.
		/// </summary>
		internal string Text
		{
			get
			{
				return this.text;
			}
		}

		#endregion // Text

		#region DrawForeground

		/// <summary>
		/// Draws the text in the resolved font and fore color (grayed while the owner is
		/// disabled), with the text smoothing of its node.
		/// </summary>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			FormattedTextUIElement formattedTextElem = this.FormattedTextElem;
			FormattedTextUIStateInfo stateInfo = this.UIStateInfo;
			NodeText node = this.Node as NodeText;

			if ( this.text.Length == 0 || null == formattedTextElem || null == stateInfo )
				return;

			// Each element draws in a graphics state of its own, so the smoothing is set afresh.
			formattedTextElem.InitializeTextSmoothingModeSetter( drawParams.Graphics );
			if ( null != node )
				stateInfo.InitializeTextSmoothingMode( node );

			Font baseFont = stateInfo.Owner.BaseFont;
			Font font = drawParams.AppearanceData.CreateFont( baseFont );
			bool disposeFont = null != font;
			if ( null == font )
				font = baseFont;

			try
			{
				Color color = drawParams.AppearanceData.ForeColor;

				if ( ! stateInfo.Owner.IsEnabled )
					color = drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled ) ? drawParams.AppearanceData.ForeColorDisabled : SystemColors.GrayText;
				else if ( color.IsEmpty )
					color = SystemColors.ControlText;

				Rectangle rect = this.RectInsideBorders;
				using ( SolidBrush brush = new SolidBrush( color ) )
					drawParams.Graphics.DrawString( this.text, font, brush, new RectangleF( rect.X, rect.Y, rect.Width, rect.Height ), stateInfo.GetCachedStringFormat( ref drawParams ) );
			}
			finally
			{
				if ( disposeFont )
					font.Dispose( );
			}
		}

		#endregion // DrawForeground

		#region GetSelectionRect

		/// <summary>
		/// Returns the rectangle, relative to the element, of the characters of the range
		/// (relative to the node) that the element shows, as tall as the element.
		/// </summary>
		internal override Rectangle GetSelectionRect( PositionElementsCache cache, FormattedTextEditInfo.Range range )
		{
			FormattedTextEditInfo.Range caretRange = this.CaretRange;
			if ( null == caretRange || null == this.Node )
				return base.GetSelectionRect( cache, range );

			int start = Math.Max( 0, Math.Min( this.text.Length, range.Start - caretRange.Start ) );
			int end = Math.Max( start, Math.Min( this.text.Length, range.End - caretRange.Start ) );

			bool disposeFont;
			Font font = cache.GetFont( this.Node, out disposeFont );

			try
			{
				int left = cache.MeasureCaretLocation( this.text, start, font );
				int right = cache.MeasureCaretLocation( this.text, end, font );
				return new Rectangle( left, 0, right - left, this.Rect.Height );
			}
			finally
			{
				if ( disposeFont )
					font.Dispose( );
			}
		}

		#endregion // GetSelectionRect
	}
}

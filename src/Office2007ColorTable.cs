using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// The colors of the Office 2007 look in the current <see cref="Office2007ColorScheme"/>.
	/// </summary>
	public static class Office2007ColorTable
	{
		#region Member Variables

		private static Office2007ColorScheme colorScheme = Office2007ColorScheme.Blue;

		private static readonly SchemeColors[] schemeColors = new SchemeColors[]
		{
			new SchemeColors( Office2007ColorScheme.Blue ),
			new SchemeColors( Office2007ColorScheme.Black ),
			new SchemeColors( Office2007ColorScheme.Silver ),
		};

		#endregion //Member Variables

		#region Properties

		/// <summary>
		/// The current color scheme; <see cref="Office2007ColorScheme.Blue"/> by default.
		/// </summary>
		public static Office2007ColorScheme ColorScheme
		{
			get { return colorScheme; }
			set
			{
				if ( value < Office2007ColorScheme.Blue || value > Office2007ColorScheme.Silver )
					throw new InvalidEnumArgumentException( "value", (int)value, typeof( Office2007ColorScheme ) );

				colorScheme = value;
			}
		}

		/// <summary>
		/// The colors of the current color scheme.
		/// </summary>
		public static SchemeColors Colors
		{
			get { return schemeColors[ (int)colorScheme ]; }
		}

		#endregion //Properties

		#region SchemeColors

		/// <summary>
		/// The colors of one color scheme.
		/// </summary>
		public sealed class SchemeColors
		{
			private readonly Office2007ColorScheme scheme;

			internal SchemeColors( Office2007ColorScheme scheme )
			{
				this.scheme = scheme;
			}

			private Color Pick( uint blue, uint black, uint silver )
			{
				switch ( this.scheme )
				{
					case Office2007ColorScheme.Black:
						return Color.FromArgb( unchecked( (int)black ) );
					case Office2007ColorScheme.Silver:
						return Color.FromArgb( unchecked( (int)silver ) );
					default:
						return Color.FromArgb( unchecked( (int)blue ) );
				}
			}

			#region Office 2007 scroll bars

			/// <summary>The border of an Office 2007 scroll bar.</summary>
			public Color ScrollBarBorderColor { get { return this.Pick( 0xFF9EBBDD, 0xFF6F6F6F, 0xFFA7ABB0 ); } }

			/// <summary>The arrow of an Office 2007 scroll bar button.</summary>
			public Color ScrollBarButtonForeColor { get { return this.Pick( 0xFF4D6185, 0xFF3C3C3C, 0xFF4E545C ); } }

			/// <summary>The back color of a horizontal thumb.</summary>
			public Color ScrollBarThumbHorizontalBackColor { get { return this.Pick( 0xFFDDEBFB, 0xFFE4E4E4, 0xFFEEF0F3 ); } }

			/// <summary>The second back color of a horizontal thumb.</summary>
			public Color ScrollBarThumbHorizontalBackColor2 { get { return this.Pick( 0xFFB6CFEF, 0xFFBFBFBF, 0xFFCDD2D8 ); } }

			/// <summary>The back color of a hot-tracked horizontal thumb.</summary>
			public Color ScrollBarThumbHorizontalHighlightBackColor { get { return this.Pick( 0xFFEAF4FF, 0xFFF0F0F0, 0xFFF6F7F9 ); } }

			/// <summary>The second back color of a hot-tracked horizontal thumb.</summary>
			public Color ScrollBarThumbHorizontalHighlightBackColor2 { get { return this.Pick( 0xFFC5DBF7, 0xFFCECECE, 0xFFDADEE3 ); } }

			/// <summary>The back color of a pressed horizontal thumb.</summary>
			public Color ScrollBarThumbHorizontalPressedBackColor { get { return this.Pick( 0xFFC2D8F4, 0xFFC8C8C8, 0xFFD5D9DE ); } }

			/// <summary>The second back color of a pressed horizontal thumb.</summary>
			public Color ScrollBarThumbHorizontalPressedBackColor2 { get { return this.Pick( 0xFF9DBCE6, 0xFFA5A5A5, 0xFFB4BAC2 ); } }

			/// <summary>The back color of a vertical thumb.</summary>
			public Color ScrollBarThumbVerticalBackColor { get { return this.Pick( 0xFFDDEBFB, 0xFFE4E4E4, 0xFFEEF0F3 ); } }

			/// <summary>The second back color of a vertical thumb.</summary>
			public Color ScrollBarThumbVerticalBackColor2 { get { return this.Pick( 0xFFB6CFEF, 0xFFBFBFBF, 0xFFCDD2D8 ); } }

			/// <summary>The back color of a hot-tracked vertical thumb.</summary>
			public Color ScrollBarThumbVerticalHighlightBackColor { get { return this.Pick( 0xFFEAF4FF, 0xFFF0F0F0, 0xFFF6F7F9 ); } }

			/// <summary>The second back color of a hot-tracked vertical thumb.</summary>
			public Color ScrollBarThumbVerticalHighlightBackColor2 { get { return this.Pick( 0xFFC5DBF7, 0xFFCECECE, 0xFFDADEE3 ); } }

			/// <summary>The back color of a pressed vertical thumb.</summary>
			public Color ScrollBarThumbVerticalPressedBackColor { get { return this.Pick( 0xFFC2D8F4, 0xFFC8C8C8, 0xFFD5D9DE ); } }

			/// <summary>The second back color of a pressed vertical thumb.</summary>
			public Color ScrollBarThumbVerticalPressedBackColor2 { get { return this.Pick( 0xFF9DBCE6, 0xFFA5A5A5, 0xFFB4BAC2 ); } }

			/// <summary>The back color of a horizontal track.</summary>
			public Color ScrollBarTrackHorizontalBackColor { get { return this.Pick( 0xFFF1F6FD, 0xFFF0F0F0, 0xFFF5F6F8 ); } }

			/// <summary>The second back color of a horizontal track.</summary>
			public Color ScrollBarTrackHorizontalBackColor2 { get { return this.Pick( 0xFFDCE7F6, 0xFFDADADA, 0xFFE4E6EA ); } }

			/// <summary>The back color of a vertical track.</summary>
			public Color ScrollBarTrackVerticalBackColor { get { return this.Pick( 0xFFF1F6FD, 0xFFF0F0F0, 0xFFF5F6F8 ); } }

			/// <summary>The second back color of a vertical track.</summary>
			public Color ScrollBarTrackVerticalBackColor2 { get { return this.Pick( 0xFFDCE7F6, 0xFFDADADA, 0xFFE4E6EA ); } }

			/// <summary>The dark end of a pressed track section.</summary>
			public Color ScrollBarTrackSectionGradientDark { get { return this.Pick( 0xFFB3CBEB, 0xFFB8B8B8, 0xFFC6CBD1 ); } }

			/// <summary>The light end of a pressed track section.</summary>
			public Color ScrollBarTrackSectionGradientLight { get { return this.Pick( 0xFFE6EFFB, 0xFFE8E8E8, 0xFFEDEFF2 ); } }

			/// <summary>The border of a thumb.</summary>
			public Color ScrollbarThumbBorderColor { get { return this.Pick( 0xFF8DAEDB, 0xFF8A8A8A, 0xFF9BA1A9 ); } }

			/// <summary>The border of a hot-tracked thumb.</summary>
			public Color ScrollbarThumbHotTrackBorderColor { get { return this.Pick( 0xFF7A9FD3, 0xFF6E6E6E, 0xFF838A93 ); } }

			#endregion //Office 2007 scroll bars

			#region Outlook 2007 scroll bars

			/// <summary>The border of an Outlook 2007 scroll bar.</summary>
			public Color OutlookScrollbarBorderColor { get { return this.Pick( 0xFF8BA0BC, 0xFF5C5C5C, 0xFF9FA4AA ); } }

			/// <summary>The arrow of an Outlook 2007 scroll bar button.</summary>
			public Color OutlookScrollbarButtonForeColor { get { return this.Pick( 0xFF15428B, 0xFF1F1F1F, 0xFF3B4048 ); } }

			/// <summary>The dark end of a hot-tracked button.</summary>
			public Color OutlookScrollbarButtonHighlightGradientDark { get { return this.Pick( 0xFFFFD66B, 0xFFFFD66B, 0xFFFFD66B ); } }

			/// <summary>The light end of a hot-tracked button.</summary>
			public Color OutlookScrollbarButtonHighlightGradientLight { get { return this.Pick( 0xFFFFF4CC, 0xFFFFF4CC, 0xFFFFF4CC ); } }

			/// <summary>The border of a hot-tracked button.</summary>
			public Color OutlookScrollbarButtonHotTrackBorderColor { get { return this.Pick( 0xFFE3C26E, 0xFFE3C26E, 0xFFE3C26E ); } }

			/// <summary>The dark end of a pressed button.</summary>
			public Color OutlookScrollbarButtonPressedGradientDark { get { return this.Pick( 0xFFF8A23C, 0xFFF8A23C, 0xFFF8A23C ); } }

			/// <summary>The light end of a pressed button.</summary>
			public Color OutlookScrollbarButtonPressedGradientLight { get { return this.Pick( 0xFFFCD9A6, 0xFFFCD9A6, 0xFFFCD9A6 ); } }

			/// <summary>The dark end of a button while the mouse is over its scroll bar.</summary>
			public Color OutlookScrollbarButtonSemiHighlightGradientDark { get { return this.Pick( 0xFFBFD6F2, 0xFFC8C8C8, 0xFFD0D4DA ); } }

			/// <summary>The light end of a button while the mouse is over its scroll bar.</summary>
			public Color OutlookScrollbarButtonSemiHighlightGradientLight { get { return this.Pick( 0xFFEAF2FC, 0xFFEFEFEF, 0xFFF1F2F4 ); } }

			/// <summary>The border of a thumb.</summary>
			public Color OutlookScrollbarThumbBorderColor { get { return this.Pick( 0xFF8BA4C5, 0xFF7C7C7C, 0xFF9AA0A8 ); } }

			/// <summary>The border of a hot-tracked thumb.</summary>
			public Color OutlookScrollbarThumbHotTrackBorderColor { get { return this.Pick( 0xFFD9B65F, 0xFFD9B65F, 0xFFD9B65F ); } }

			/// <summary>The dark end of a horizontal thumb.</summary>
			public Color OutlookScrollbarThumbHorizontalGradientDark { get { return this.Pick( 0xFFC4D8F2, 0xFFC9C9C9, 0xFFD3D7DD ); } }

			/// <summary>The light end of a horizontal thumb.</summary>
			public Color OutlookScrollbarThumbHorizontalGradientLight { get { return this.Pick( 0xFFE9F1FC, 0xFFEDEDED, 0xFFF2F3F5 ); } }

			/// <summary>The dark end of a hot-tracked horizontal thumb.</summary>
			public Color OutlookScrollbarThumbHorizontalHotTrackGradientDark { get { return this.Pick( 0xFFFFDF8A, 0xFFFFDF8A, 0xFFFFDF8A ); } }

			/// <summary>The light end of a hot-tracked horizontal thumb.</summary>
			public Color OutlookScrollbarThumbHorizontalHotTrackGradientLight { get { return this.Pick( 0xFFFFF6D6, 0xFFFFF6D6, 0xFFFFF6D6 ); } }

			/// <summary>The dark end of a pressed horizontal thumb.</summary>
			public Color OutlookScrollbarThumbHorizontalPressedGradientDark { get { return this.Pick( 0xFFFBB35C, 0xFFFBB35C, 0xFFFBB35C ); } }

			/// <summary>The light end of a pressed horizontal thumb.</summary>
			public Color OutlookScrollbarThumbHorizontalPressedGradientLight { get { return this.Pick( 0xFFFEDDB0, 0xFFFEDDB0, 0xFFFEDDB0 ); } }

			/// <summary>The dark end of a vertical thumb.</summary>
			public Color OutlookScrollbarThumbVerticalGradientDark { get { return this.Pick( 0xFFC4D8F2, 0xFFC9C9C9, 0xFFD3D7DD ); } }

			/// <summary>The light end of a vertical thumb.</summary>
			public Color OutlookScrollbarThumbVerticalGradientLight { get { return this.Pick( 0xFFE9F1FC, 0xFFEDEDED, 0xFFF2F3F5 ); } }

			/// <summary>The dark end of a hot-tracked vertical thumb.</summary>
			public Color OutlookScrollbarThumbVerticalHotTrackGradientDark { get { return this.Pick( 0xFFFFDF8A, 0xFFFFDF8A, 0xFFFFDF8A ); } }

			/// <summary>The light end of a hot-tracked vertical thumb.</summary>
			public Color OutlookScrollbarThumbVerticalHotTrackGradientLight { get { return this.Pick( 0xFFFFF6D6, 0xFFFFF6D6, 0xFFFFF6D6 ); } }

			/// <summary>The dark end of a pressed vertical thumb.</summary>
			public Color OutlookScrollbarThumbVerticalPressedGradientDark { get { return this.Pick( 0xFFFBB35C, 0xFFFBB35C, 0xFFFBB35C ); } }

			/// <summary>The light end of a pressed vertical thumb.</summary>
			public Color OutlookScrollbarThumbVerticalPressedGradientLight { get { return this.Pick( 0xFFFEDDB0, 0xFFFEDDB0, 0xFFFEDDB0 ); } }

			/// <summary>The dark end of the track.</summary>
			public Color OutlookScrollbarTrackGradientDark { get { return this.Pick( 0xFFD5E3F4, 0xFFD4D4D4, 0xFFDDE0E4 ); } }

			/// <summary>The light end of the track.</summary>
			public Color OutlookScrollbarTrackGradientLight { get { return this.Pick( 0xFFF2F7FD, 0xFFF3F3F3, 0xFFF6F7F8 ); } }

			/// <summary>The dark end of a pressed track section.</summary>
			public Color OutlookScrollbarTrackPressedGradientDark { get { return this.Pick( 0xFFA9C3E6, 0xFFA8A8A8, 0xFFB6BCC4 ); } }

			/// <summary>The light end of a pressed track section.</summary>
			public Color OutlookScrollbarTrackPressedGradientLight { get { return this.Pick( 0xFFC9DAF1, 0xFFC9C9C9, 0xFFD2D6DB ); } }

			#endregion //Outlook 2007 scroll bars

			#region Tabs

			/// <summary>The glow of a hot-tracked tab.</summary>
			public Color TabNonSelectedHotTrackedGlowColor { get { return this.Pick( 0xFFFFD56A, 0xFFFFE08C, 0xFFFFD56A ); } }

			/// <summary>The strong, translucent end of the glow of a hot-tracked unselected tab.</summary>
			public Color TabNonSelectedOuterGlowBorderColorStart { get { return this.Pick( 0xC8FFC441, 0xC8FFD66E, 0xC8FFC441 ); } }

			/// <summary>The faint end of the glow of a hot-tracked unselected tab.</summary>
			public Color TabNonSelectedOuterGlowBorderColorEnd { get { return this.Pick( 0x28FFC441, 0x28FFD66E, 0x28FFC441 ); } }

			#endregion //Tabs
		}

		#endregion //SchemeColors
	}
}

using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// What a formatted text value asks of whoever shows it: the base font and appearance, the
	/// state of links, images and the wrapping of lines.
	/// </summary>
	internal interface IFormattedLinkLabelOwner
	{
		/// <summary>
		/// Supplies the appearance values the owner has for the context of the info (the default
		/// appearance, or that of a link state), clearing their flags.
		/// </summary>
		void ResolveAppearance( ref AppearanceData appData, ref ResolveAppearanceContext info );

		/// <summary>
		/// Called when a link is clicked.
		/// </summary>
		void OnLinkClicked( NodeAnchor node );

		/// <summary>
		/// Returns true if the link has been visited.
		/// </summary>
		bool IsLinkVisited( NodeAnchor node );

		/// <summary>
		/// The font the fonts of the nodes are based on.
		/// </summary>
		Font BaseFont { get; }

		/// <summary>
		/// Returns true while the value is shown enabled.
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Returns true if links are shown as links and can be clicked.
		/// </summary>
		bool AreLinksSupported { get; }

		/// <summary>
		/// The cache in which recently used images are kept; null for none.
		/// </summary>
		ImageCache ImageCache { get; }

		/// <summary>
		/// Whether lines wrap at the width of the value; Default leaves it to the value.
		/// </summary>
		DefaultableBoolean WrapText { get; }

		/// <summary>
		/// The base URL that relative URLs are resolved against; null for none.
		/// </summary>
		string BaseURL { get; }
	}
}

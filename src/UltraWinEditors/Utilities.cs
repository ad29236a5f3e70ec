namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Helpers for the elements of the editors.
	/// </summary>
	internal static class Utilities
	{
		/// <summary>
		/// Returns the display style that the editor element's owner gives, Standard where it gives
		/// none. It takes precedence over the button style the button asks for.
		/// </summary>
		/// <param name="element">The editor element the button is in.</param>
		/// <param name="requestedStyle">The style the button asks for.</param>
		internal static EmbeddableElementDisplayStyle GetButtonDisplayStyle( EmbeddableUIElementBase element, UIElementButtonStyle requestedStyle )
		{
			EmbeddableElementDisplayStyle displayStyle = element.Owner.GetDisplayStyle( element.OwnerContext );
			return EmbeddableElementDisplayStyle.Default == displayStyle ? EmbeddableElementDisplayStyle.Standard : displayStyle;
		}

		/// <summary>
		/// Returns true if the editor shows its ink button: only with an ink provider, and only
		/// where the setting asks for it always (the provider gives no default).
		/// </summary>
		internal static bool ResolveShowInkButton( ShowInkButton showInkButton, IInkProvider inkProvider, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			return null != inkProvider && ShowInkButton.Always == showInkButton;
		}
	}
}

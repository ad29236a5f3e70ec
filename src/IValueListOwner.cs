using System.Windows.Forms;

using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win
{
	/// <summary>
	/// The control a value list drops down from: it gives the list its control, look and images,
	/// and is told when the list closes up.
	/// </summary>
	public interface IValueListOwner
	{
		/// <summary>The control the list drops down from.</summary>
		Control Control { get; }

		/// <summary>The control whose filters and style the list's elements take; may be null.</summary>
		IUltraControl UltraControl { get; }

		/// <summary>The display style of the owner.</summary>
		EmbeddableElementDisplayStyle DisplayStyle { get; }

		/// <summary>The images that items name by index or key; may be null.</summary>
		ImageList ImageList { get; }

		/// <summary>The look of the list's scroll bar; may be null.</summary>
		ScrollBarLook ScrollBarLook { get; }

		/// <summary>The view style of the list's scroll bar.</summary>
		ScrollBarViewStyle ScrollBarViewStyle { get; }

		/// <summary>Sets the requested values of the list's appearance that are not set yet.</summary>
		void ResolveValueListAppearance( ref AppearanceData appearance, AppearancePropFlags requestedProps );

		/// <summary>Called when the list has closed up.</summary>
		void OnCloseUp();
	}
}

using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// The settings and notifications that a control's element tree asks its owner for.
	/// </summary>
	public interface IUltraControl
	{
		/// <summary>The draw filter, or null.</summary>
		IUIElementDrawFilter DrawFilter { get; }

		/// <summary>The creation filter, or null.</summary>
		IUIElementCreationFilter CreationFilter { get; }

		/// <summary>The cursor filter, or null.</summary>
		IUIElementCursorFilter CursorFilter { get; }

		/// <summary>The selection manager, or null.</summary>
		ISelectionManager SelectionManager { get; }

		/// <summary>True if the control draws flat.</summary>
		bool IsFlatMode { get; }

		/// <summary>True if the control draws with the operating system's themes.</summary>
		bool SupportThemes { get; }

		/// <summary>The cursor shown where no element sets one.</summary>
		Cursor DefaultCursor { get; }

		/// <summary>The component role that styles the control, or null.</summary>
		ComponentRole ComponentRole { get; }

		/// <summary>Raises the control's MouseEnterElement event.</summary>
		void FireMouseEnterElement( UIElementEventArgs e );

		/// <summary>Raises the control's MouseLeaveElement event.</summary>
		void FireMouseLeaveElement( UIElementEventArgs e );
	}
}

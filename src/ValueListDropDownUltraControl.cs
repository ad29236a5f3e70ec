/*
 * Adapts a value list drop-down to IUltraControl for its elements. Filters, flat mode, theme
 * support and component role come from the owner control when one is given. The drop-down has no
 * selection manager and always uses the default cursor. Mouse enter and leave notifications go to
 * the drop-down in every case.
 */
using System.Windows.Forms;

using Infragistics.Win.AppStyling;

namespace Infragistics.Win
{
	/// <summary>
	/// What a value list's drop-down elements ask of their control: the owner's filters, mode
	/// and style where the owner gives them, and the drop-down itself for the element
	/// notifications.
	/// </summary>
	internal class ValueListDropDownUltraControl : IUltraControl
	{
		private ValueListDropDown dropDown;
		private IUltraControl ownerControl;

		internal ValueListDropDownUltraControl( ValueListDropDown dropDown, IUltraControl ownerControl )
		{
			this.dropDown = dropDown;
			this.ownerControl = ownerControl;
		}

		public IUIElementDrawFilter DrawFilter
		{
			get { return null != this.ownerControl ? this.ownerControl.DrawFilter : null; }
		}

		public IUIElementCreationFilter CreationFilter
		{
			get { return null != this.ownerControl ? this.ownerControl.CreationFilter : null; }
		}

		public IUIElementCursorFilter CursorFilter
		{
			get { return null != this.ownerControl ? this.ownerControl.CursorFilter : null; }
		}

		public ISelectionManager SelectionManager
		{
			get { return null; }
		}

		public bool IsFlatMode
		{
			get { return null != this.ownerControl && this.ownerControl.IsFlatMode; }
		}

		public bool SupportThemes
		{
			// Only theme support falls back to the drop-down itself when there is no owner. The
			// other owner-based members fall back to null or false.
			get { return null != this.ownerControl ? this.ownerControl.SupportThemes : ( (IUltraControl)this.dropDown ).SupportThemes; }
		}

		public Cursor DefaultCursor
		{
			get { return Cursors.Default; }
		}

		public ComponentRole ComponentRole
		{
			get { return null != this.ownerControl ? this.ownerControl.ComponentRole : null; }
		}

		public void FireMouseEnterElement( UIElementEventArgs e )
		{
			( (IUltraControl)this.dropDown ).FireMouseEnterElement( e );
		}

		public void FireMouseLeaveElement( UIElementEventArgs e )
		{
			( (IUltraControl)this.dropDown ).FireMouseLeaveElement( e );
		}
	}
}

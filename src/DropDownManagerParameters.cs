using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// What <see cref="DropDownManager.DropDown"/> drops down, for which owner, where and how.
	/// </summary>
	public class DropDownManagerParameters
	{
		private Control owner;
		private Control dropDownControl;
		private EventHandler droppedDownHandler;
		private EventHandler closeUpHandler;
		private Rectangle exclusionRect;
		private Size size;
		private Point location;
		private bool takeFocus;
		private Corners roundedCorners = Corners.None;

		/// <summary>
		/// Creates the parameters of a drop-down.
		/// </summary>
		/// <param name="owner">The control the drop-down belongs to.</param>
		/// <param name="dropDownControl">The control dropped down.</param>
		/// <param name="droppedDownHandler">Called once the control is dropped down; may be null.</param>
		/// <param name="closeUpHandler">Called when the drop-down closes up; may be null.</param>
		/// <param name="exclusionRect">The rectangle of the owner, in its coordinates, that the drop-down leaves clear.</param>
		/// <param name="size">The size of the drop-down.</param>
		/// <param name="location">Where the drop-down goes, in the owner's coordinates.</param>
		/// <param name="takeFocus">True to give the dropped down control the focus.</param>
		public DropDownManagerParameters( Control owner, Control dropDownControl, EventHandler droppedDownHandler, EventHandler closeUpHandler, Rectangle exclusionRect, Size size, Point location, bool takeFocus )
		{
			this.owner = owner;
			this.dropDownControl = dropDownControl;
			this.droppedDownHandler = droppedDownHandler;
			this.closeUpHandler = closeUpHandler;
			this.exclusionRect = exclusionRect;
			this.size = size;
			this.location = location;
			this.takeFocus = takeFocus;
		}

		/// <summary>The control the drop-down belongs to.</summary>
		public Control Owner
		{
			get { return this.owner; }
		}

		/// <summary>The control dropped down.</summary>
		public Control DropDownControl
		{
			get { return this.dropDownControl; }
		}

		/// <summary>Called once the control is dropped down; may be null.</summary>
		public EventHandler DroppedDownHandler
		{
			get { return this.droppedDownHandler; }
		}

		/// <summary>Called when the drop-down closes up; may be null.</summary>
		public EventHandler CloseUpHandler
		{
			get { return this.closeUpHandler; }
		}

		/// <summary>The rectangle of the owner, in its coordinates, that the drop-down leaves clear.</summary>
		public Rectangle ExclusionRect
		{
			get { return this.exclusionRect; }
		}

		/// <summary>The size of the drop-down.</summary>
		public Size Size
		{
			get { return this.size; }
		}

		/// <summary>Where the drop-down goes, in the owner's coordinates.</summary>
		public Point Location
		{
			get { return this.location; }
		}

		/// <summary>True to give the dropped down control the focus.</summary>
		public bool TakeFocus
		{
			get { return this.takeFocus; }
		}

		/// <summary>The corners of the drop-down form that are rounded.</summary>
		public Corners RoundedCorners
		{
			get { return this.roundedCorners; }
			set { this.roundedCorners = value; }
		}
	}
}

/*
 * A custom control whose root element lays out fixed-position children: an information icon, three
 * check box glyph cells, vertical spin buttons, an embedded colour picker editor and a fruit combo
 * backed by a ValueList the control owns. The children call back into the host: the cells call
 * OnCellClicked, the spin buttons call Spin and the combo calls DropDownFruits, which raise
 * CellClicked and NumberChanged or toggle the list. The host acts as the list's IValueListOwner,
 * and HostEditorOwner hands PickedColor to the colour editor. The root element and the component
 * role are each created on first access and reused; the area's appearance comes from the
 * "HostArea" role.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Example
{
	/// <summary>
	/// The host control: its root element holds an image and check box glyph cells; clicking a
	/// cell toggles it.
	/// </summary>
	public class HostControl : UltraControlBase, IValueListOwner
	{
		private HostRootElement root;
		private UltraControlRole role;

		public HostControl()
		{
			this.BackColor = Color.White;
			// CreateGlyphStrip draws the images; each cell draws through this object by passing
			// its button state.
			this.Glyphs = new CheckBoxGlyphInfo( CreateGlyphStrip() );
			this.ColorEditor = new ColorPickerEditor();
			this.EditorOwner = new HostEditorOwner( this );
			// The control passes itself as the IValueListOwner; the explicit interface members
			// below answer the list's queries.
			this.Fruits = new ValueList( this );

			string[] names = { "Apple", "Banana", "Cherry", "Grape", "Lemon", "Lime", "Orange", "Peach", "Pear", "Plum" };
			Color[] colors = { Color.Red, Color.Yellow, Color.DarkRed, Color.Purple, Color.Gold, Color.LimeGreen, Color.Orange, Color.PeachPuff, Color.YellowGreen, Color.Plum };

			// Index i is both the item's data value and the position in colors, so colors must
			// have at least as many entries as names.
			for ( int i = 0; i < names.Length; i++ )
			{
				Bitmap image = new Bitmap( 12, 12 );

				using ( Graphics g = Graphics.FromImage( image ) )
					g.Clear( colors[ i ] );

				// Each item gets a 12 by 12 swatch filled with its colour as its image; for
				// example, item 2 is "Cherry" with a DarkRed swatch.
				this.Fruits.ValueListItems.Add( i, names[ i ] ).Appearance.Image = image;
			}

			this.Fruits.MaxDropDownItems = 6;
			// Committing a selection invalidates the control so FruitComboElement redraws the new
			// SelectedItem text.
			this.Fruits.SelectionChangeCommitted += ( sender, e ) => this.Invalidate();
		}

		public ValueList Fruits { get; private set; }

		internal void DropDownFruits( Rectangle editRect )
		{
			// Focus is taken first so that keys reach this control, whose IsInputKey claims every
			// key while the list is dropped down.
			this.Focus();

			// The arrow toggles the list; the drop-down manager leaves a press on it to the owner.
			if ( this.Fruits.IsDroppedDown )
				this.Fruits.CloseUp();
			else
				this.Fruits.ShowDropDown( editRect, this.Fruits.SelectedIndex );
		}

		protected override bool IsInputKey( Keys keyData )
		{
			// While the list is dropped down every key counts as an input key, so arrows, Enter
			// and Escape reach the control instead of being taken as dialog keys.
			return this.Fruits.IsDroppedDown || base.IsInputKey( keyData );
		}

		Control IValueListOwner.Control
		{
			get { return this; }
		}

		IUltraControl IValueListOwner.UltraControl
		{
			get { return this; }
		}

		EmbeddableElementDisplayStyle IValueListOwner.DisplayStyle
		{
			get { return EmbeddableElementDisplayStyle.Standard; }
		}

		ImageList IValueListOwner.ImageList
		{
			get { return null; }
		}

		Infragistics.Win.UltraWinScrollBar.ScrollBarLook IValueListOwner.ScrollBarLook
		{
			get { return null; }
		}

		Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle IValueListOwner.ScrollBarViewStyle
		{
			get { return Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Standard; }
		}

		/// <summary>
		/// Adds nothing to the requested appearance; the owner leaves the list's appearance as it
		/// is.
		/// </summary>
		void IValueListOwner.ResolveValueListAppearance( ref AppearanceData appearance, AppearancePropFlags requestedProps )
		{
		}

		void IValueListOwner.OnCloseUp()
		{
			// Invalidates so the combo is repainted once the list closes.
			this.Invalidate();
		}

		/// <summary>
		/// Starts as SteelBlue; HostEditorOwner.GetValue returns this value to the colour editor.
		/// </summary>
		public Color PickedColor { get; set; } = Color.SteelBlue;

		internal ColorPickerEditor ColorEditor { get; private set; }

		internal HostEditorOwner EditorOwner { get; private set; }

		/// <summary>The glyphs the cells draw.</summary>
		public CheckBoxGlyphInfo Glyphs { get; private set; }

		/// <summary>Raised when a cell is clicked.</summary>
		public event EventHandler CellClicked;

		/// <summary>The number the spin buttons change.</summary>
		public int Number { get; private set; }

		/// <summary>Raised when the spin buttons change the number.</summary>
		public event EventHandler NumberChanged;

		internal void Spin( int delta )
		{
			// No bounds are applied; NumberSpinElement passes +1 or -1, so each click changes
			// Number and raises NumberChanged.
			this.Number += delta;

			if ( null != this.NumberChanged )
				this.NumberChanged( this, EventArgs.Empty );
		}

		internal void OnCellClicked()
		{
			if ( null != this.CellClicked )
				this.CellClicked( this, EventArgs.Empty );
		}

		/// <summary>
		/// The component role "HostControl"; its role "HostArea" gives the back color.
		/// </summary>
		protected override ComponentRole ComponentRole
		{
			get
			{
				// Created once with the name "HostControl" and reused; AreaRole looks up roles
				// from it.
				if ( null == this.role )
					this.role = new UltraControlRole( this, "HostControl" );

				return this.role;
			}
		}

		internal UIRole AreaRole
		{
			// Looked up by name on each access; the root element uses it both as its UIRole and to
			// resolve its Normal appearance.
			get { return this.ComponentRole.GetRole( "HostArea" ); }
		}

		protected override ControlUIElementBase ControlUIElement
		{
			get
			{
				if ( null == this.root )
					this.root = new HostRootElement( this );

				return this.root;
			}
		}

		/// <summary>
		/// Draws a glyph strip with the check box look of each state (5 columns, 3 rows).
		/// </summary>
		private static Bitmap CreateGlyphStrip()
		{
			// The strip holds 5 columns by 3 rows of 16-pixel cells; each check box is drawn 14 by
			// 14 at a 1-pixel inset, so row 1, column 3 is drawn at (49, 17).
			Bitmap strip = new Bitmap( 80, 48 );

			using ( Graphics g = Graphics.FromImage( strip ) )
			{
				g.Clear( SystemColors.Window );
				// The flags of a glyph combine its column's state with its row's state: Inactive,
				// Normal, Normal, Pushed, Pushed across, then no flag, Checked and Checked|Flat
				// down.
				ButtonState[] columns = { ButtonState.Inactive, ButtonState.Normal, ButtonState.Normal, ButtonState.Pushed, ButtonState.Pushed };
				ButtonState[] rows = { ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Flat };

				for ( int row = 0; row < 3; row++ )
					for ( int col = 0; col < 5; col++ )
						ControlPaint.DrawCheckBox( g, col * 16 + 1, row * 16 + 1, 14, 14, columns[ col ] | rows[ row ] );
			}

			return strip;
		}
	}

	/// <summary>
	/// The root element of the host control.
	/// </summary>
	internal class HostRootElement : ControlUIElementBase
	{
		private HostControl host;
		private ImageUIElement picture;
		private GlyphCellElement[] cells;
		private NumberSpinElement spin;
		private EmbeddableUIElementBase colorElement;
		private FruitComboElement fruitCombo;

		public HostRootElement( HostControl host ) : base( host, host )
		{
			this.host = host;
		}

		public override UIRole UIRole
		{
			get { return this.host.AreaRole; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.host.AreaRole.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
			base.InitAppearance( ref appearance, ref requestedProps );
		}

		protected override void PositionChildElements()
		{
			// A null picture marks the first layout; the children are created only then, and the
			// second cell starts checked.
			if ( null == this.picture )
			{
				this.picture = new ImageUIElement( this, SystemIcons.Information.ToBitmap() );
				this.picture.BorderStyle = UIElementBorderStyle.Solid;
				this.cells = new GlyphCellElement[] { new GlyphCellElement( this, this.host, 1 ), new GlyphCellElement( this, this.host, 2 ), new GlyphCellElement( this, this.host, 3 ) };
				this.cells[ 1 ].Checked = true;
				this.spin = new NumberSpinElement( this, this.host );
			}

			// The list is cleared and refilled on every layout, in the order picture, cells, spin,
			// colour editor, combo, so no child is added twice.
			this.ChildElements.Clear();
			this.picture.Rect = new Rectangle( 4, 4, 40, 40 );
			this.ChildElements.Add( this.picture );

			for ( int i = 0; i < this.cells.Length; i++ )
			{
				// The cells sit at x = 56, 80 and 104 (56 + i * 24), each 16 by 16 at y = 16.
				this.cells[ i ].Rect = new Rectangle( 56 + i * 24, 16, 16, 16 );
				this.ChildElements.Add( this.cells[ i ] );
			}

			this.spin.Rect = new Rectangle( 130, 4, 17, 40 );
			this.ChildElements.Add( this.spin );

			// The previous element is passed back as the last argument so the editor can reuse it;
			// the owner supplies PickedColor as the value.
			this.colorElement = this.host.ColorEditor.GetEmbeddableElement( this, this.host.EditorOwner, null, false, false, true, false, this.colorElement );
			this.colorElement.Rect = new Rectangle( 156, 14, 136, 20 );
			this.ChildElements.Add( this.colorElement );

			if ( null == this.fruitCombo )
				this.fruitCombo = new FruitComboElement( this, this.host );

			this.fruitCombo.Rect = new Rectangle( 300, 14, 112, 20 );
			this.ChildElements.Add( this.fruitCombo );
		}
	}

	/// <summary>
	/// Spin buttons that change the host's number.
	/// </summary>
	internal class NumberSpinElement : SpinButtonUIElement
	{
		private HostControl host;

		public NumberSpinElement( UIElement parent, HostControl host ) : base( Orientation.Vertical, parent, 100, 400 )
		{
			this.host = host;
		}

		protected override void SpinButtonClick( ScrollButton direction, SpinButtonTypes buttonType )
		{
			// Up adds 1; any other direction subtracts 1.
			this.host.Spin( ScrollButton.Up == direction ? 1 : -1 );
		}
	}

	/// <summary>
	/// A check box cell drawn by the host's glyphs.
	/// </summary>
	internal class GlyphCellElement : UIElement, IToolTipItem
	{
		private HostControl host;
		private int number;
		private bool hot;

		public GlyphCellElement( UIElement parent, HostControl host, int number ) : base( parent )
		{
			this.host = host;
			this.number = number;
			// The cell is its own tooltip item, so GetToolTipInfo supplies its text.
			this.ToolTipItem = this;
		}

		ToolTipInfo IToolTipItem.GetToolTipInfo( Point mousePosition, UIElement element, UIElement previousToolTipElement, ToolTipInfo toolTipInfoDefault )
		{
			// For example, the second cell shows "Cell 2: checked" until it is clicked.
			toolTipInfoDefault.ToolTipText = "Cell " + this.number + ( this.Checked ? ": checked" : ": not checked" );
			return toolTipInfoDefault;
		}

		public bool Checked { get; set; }

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Checked maps to StateButtonDown, and hovering adds MouseOver; the glyph info picks
			// the image from this combined state.
			UIElementButtonState state = this.Checked ? UIElementButtonState.StateButtonDown : UIElementButtonState.None;

			if ( this.hot )
				state |= UIElementButtonState.MouseOver;

			this.host.Glyphs.DrawGlyph( drawParams.Graphics, this.Rect, state );
		}

		protected override void OnMouseEnter()
		{
			// The hot flag changes only here and in OnMouseLeave; Invalidate repaints the glyph
			// with or without MouseOver.
			this.hot = true;
			this.Invalidate();
		}

		protected override void OnMouseLeave()
		{
			this.hot = false;
			this.Invalidate();
		}

		protected override void OnClick()
		{
			// The state is toggled and repainted before the host raises CellClicked, so handlers
			// see the new state.
			this.Checked = ! this.Checked;
			this.Invalidate();
			this.host.OnCellClicked();
		}
	}

	/// <summary>
	/// The host's part as the owner of the values its editors show: the picked colour.
	/// </summary>
	internal class HostEditorOwner : EmbeddableEditorOwnerBase
	{
		private HostControl host;

		public HostEditorOwner( HostControl host )
		{
			this.host = host;
		}

		public override object GetValue( object ownerContext )
		{
			return this.host.PickedColor;
		}

		public override Control GetControl( object ownerContext )
		{
			return this.host;
		}
	}

	/// <summary>
	/// Shows the picked fruit; a press drops the fruit list down under it.
	/// </summary>
	internal class FruitComboElement : UIElement
	{
		private HostControl host;

		public FruitComboElement( UIElement parent, HostControl host ) : base( parent )
		{
			this.host = host;
		}

		public override UIElementBorderStyle BorderStyle
		{
			get { return UIElementBorderStyle.Solid; }
			// Setting the border style is ignored; the border is always Solid.
			set { }
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// The button fills the rightmost 16 pixels inside the border; the text rectangle
			// starts 3 pixels in and stops 21 pixels short, so with a width of 112 the text gets
			// 91 pixels.
			Rectangle button = new Rectangle( this.Rect.Right - 17, this.Rect.Top + 1, 16, this.Rect.Height - 2 );
			ControlPaint.DrawComboButton( drawParams.Graphics, button, ButtonState.Normal );

			ValueListItem item = this.host.Fruits.SelectedItem;
			Rectangle text = new Rectangle( this.Rect.Left + 3, this.Rect.Top, this.Rect.Width - 21, this.Rect.Height );
			// With no selected item a placeholder text is drawn instead.
			TextRenderer.DrawText( drawParams.Graphics, null != item ? item.DisplayString : "(pick a fruit)", this.host.Font, text, Color.Black, TextFormatFlags.VerticalCenter );
		}

		protected override bool OnMouseDown( MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
		{
			// The mouse down is reported as handled without setting captureMouseForElement, so the
			// combo takes no mouse capture.
			this.host.DropDownFruits( this.Rect );
			return true;
		}
	}
}

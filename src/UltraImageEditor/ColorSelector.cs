#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;


using Infragistics.Shared;

using Infragistics.Win.UltraWinScrollBar;
using Infragistics.Win.AppStyling;
using System.Reflection;

#endregion Using directives

namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
    /// Control used for selecting <see cref="T:Color"/>s from a palette.
    /// </summary>
    /// <remarks>
    /// <p class="body">The <b>ColorSelector</b> allows the user to select a Color from a palette;
    /// Once a color is selected, the <see cref="P:Infragistics.Win.UltraImageEditor.ColorSelector.SelectedForeColor"/> property is populated with
    /// the selected foreground Color, and the <see cref="P:Infragistics.Win.UltraImageEditor.ColorSelector.SelectedBackColor"/> property is populated with
    /// the selected background Color.</p>
    /// </remarks>
    [DefaultProperty("SelectedForeColor"),
    DefaultEvent("Click"),
    ToolboxItem(false)]
    public class ColorSelector : System.Windows.Forms.Control
	{
		#region Constants

		private const int DEFAULT_COLOR_BOX_WIDTH = 16;

		#endregion //Constants

		#region Fields

		// Component members
		private Infragistics.Win.UltraWinScrollBar.UltraScrollBar ultraScrollBar1;

		// Membership members
		private System.ComponentModel.IContainer components;

		// Windows control members
		private ToolTip toolTip1;
		private System.Windows.Forms.Timer mouseLatencyTimer;

		// Palette members
		private Infragistics.Shared.ColorsCollectionBase customPalette;
		private ArrayList palette = null;

		// Custom Color Collection members
		private CustomColorCollection userDefinedColors = null;

		// Drawing properties members
		private int colorBoxWidth = DEFAULT_COLOR_BOX_WIDTH;

		// Metrics members
		private int currentRow = 0;

		// Cursor reference members
		private System.Windows.Forms.Cursor colorSelectorCursor = null;

		// Selection members
		private System.Drawing.Color selectedForeColor = System.Drawing.Color.Black;
		private System.Drawing.Color selectedBackColor = System.Drawing.Color.White;

		// ToolTip functionality members
		private bool showToolTips = true;

		// Miscellaneous members
		private bool includeKnownColors = true;
		private bool updatingUserDefinedColors = false;
		private bool autoSize = true;
		private bool acceptsFocus = true;
		private MouseButtons lastMouseDownButton = MouseButtons.None;

		// Single select members
		private ColorSelectorMode colorSelectorMode = ColorSelectorMode.Multi;
		private int activeColorIndex = -1;

		// Appearances metrics members
		private ColorSelectorMetrics metrics = null;

		// Appearances members
		private bool useAppStyling = true;

		#endregion Fields

		#region Events

		#region ColorSelected

		/// <summary>
		/// Occurs when a color is selected.
		/// </summary>
		public event ColorSelectedEventHandler ColorSelected;

		#endregion ColorSelected

		#region ColorClicked

		/// <summary>
		/// Occurs when a color is clicked.
		/// </summary>
		public event System.EventHandler ColorClicked;

		#endregion ColorClicked

		#endregion Events

		#region Constructor

        /// <summary>
        /// Constructor.  Initializes a new <see cref="ColorSelector"/>.
        /// </summary>
        public ColorSelector()
        {
            this.InitializeComponent();

            this.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlColors_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlColors_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlColors_MouseMove);
            this.MouseLeave += new System.EventHandler(this.pnlColors_MouseLeave);
            this.KeyDown += new KeyEventHandler(colorSelector_KeyDown);

			// Get a reference to the cursor and keep it around for performance
			Type type = typeof(UltraControlBase);
			// The cursor resource is looked up relative to the UltraControlBase type's namespace
			// in that type's assembly.
			Stream stream = type.Module.Assembly.GetManifestResourceStream(type, "UltraImageEditor.Cursors.ColorSelector.cur");
			this.colorSelectorCursor = new Cursor(stream);
			stream.Close();

			// Initial capacity 256 covers the default palette before any known colors are added.
			this.palette = new ArrayList(256);
			this.RefreshPalette();

			// Double buffering with all painting done in WM_PAINT avoids flicker when the grid
			// repaints while scrolling.
			this.SetStyle(ControlStyles.UserPaint |
				ControlStyles.UserMouse |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,
				true);

			// Specify a permanent arrow cursor for the scroll bar.
			this.ultraScrollBar1.Appearance.Cursor = Cursors.Arrow;
        }

        #endregion Constructor

        #region Implementation

		#region Dispose

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing">True to release managed resources</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
                // Dispose the cached Cursor
                if (this.colorSelectorCursor != null)
                {
                    this.colorSelectorCursor.Dispose();
                    this.colorSelectorCursor = null;
                }

				if (this.toolTip1 != null)
					this.toolTip1.Dispose();

				if (this.components != null)
					this.components.Dispose();
			}

			base.Dispose( disposing );
		}

		#endregion // Dispose
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ultraScrollBar1 = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
			this.mouseLatencyTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// ultraScrollBar1
			// 
			this.ultraScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.ultraScrollBar1.Location = new System.Drawing.Point(133, 0);
			this.ultraScrollBar1.Name = "ultraScrollBar1";
			this.ultraScrollBar1.NonAutoSize = new System.Drawing.Size(17, 320);
			this.ultraScrollBar1.ScrollBarInfo.Enabled = true;
			this.ultraScrollBar1.ScrollBarInfo.LargeChange = 1;
			this.ultraScrollBar1.ScrollBarInfo.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.ultraScrollBar1.Size = new System.Drawing.Size(17, 220);
			this.ultraScrollBar1.TabIndex = 0;
			this.ultraScrollBar1.ValueChanged += new System.EventHandler(this.ultraScrollBar1_ValueChanged);
			// 
			// mouseLatencyTimer
			// 
			this.mouseLatencyTimer.Interval = 250;
			this.mouseLatencyTimer.Tick += new System.EventHandler(this.mouseLatencyTimer_Tick);
			// 
			// ColorSelector
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ultraScrollBar1});
			this.Name = "ColorSelector";
			this.Size = new System.Drawing.Size(150, 220);
			this.ResumeLayout(false);

		}

		#endregion

		#region Private/Internal Methods

		private void InitializeDefaultPalette(bool includeKnownColors)
		{
			// make sure our palette is instantiated
			if (this.palette == null)
				return;

			// clear out the old palette
			this.palette.Clear();

			// populate palette with default colors
			if (this.ColorPalette == null)
			{
				// 256-color palette
				Color[] baseColors	= new Color[33];

				// Gray scale colors
				this.palette.Add(Color.FromArgb(255, 255, 255));
				this.palette.Add(Color.FromArgb(219, 219, 219));
				this.palette.Add(Color.FromArgb(182, 182, 182));
				this.palette.Add(Color.FromArgb(146, 146, 146));
				this.palette.Add(Color.FromArgb(109, 109, 109));
				this.palette.Add(Color.FromArgb(73, 73, 73));
				this.palette.Add(Color.FromArgb(36, 36, 36));
				this.palette.Add(Color.FromArgb(0, 0, 0));

				// Hue
				float hueIncrement = (float)256 / (float)baseColors.Length;
				for (int i = 0; i < baseColors.Length; i++)
					baseColors[i] = ColorHandler.HSVtoColor((int)(i*hueIncrement), 255, 255);

				// Value
				foreach (Color baseColor in baseColors)
				{
					Color	color = Color.FromArgb(baseColor.R, baseColor.G, baseColor.B);
					ColorHandler.RGB rgb = new ColorHandler.RGB(color.R, color.G, color.B);
					ColorHandler.HSV hsv = ColorHandler.RGBtoHSV(rgb);
					// Each base hue adds 8 shades: the first is the full-value color, then HSV
					// values 32*7 down to 32*1. The shade computed for v = 0 is never added, so 33
					// hues give 264 entries, plus the 8 grays above.
					for (int v = 7; v >= 0; v--)
					{
						this.palette.Add(color);
						hsv.value = 32 * v;
						color = ColorHandler.HSVtoColor(hsv);
					}
				}
			}
			else
			{
				// custom palette, so add colors to the list
				foreach (Color color in this.ColorPalette)
					this.palette.Add(color);
			}

			if (includeKnownColors)
			{
				// now add all the known system colors
				Array   knownColor = Enum.GetValues(typeof(KnownColor));
				// The loop stops one short of the enum length, so the last KnownColor value is
				// never added to the palette.
				for (int index = 0; index < knownColor.GetLength(0) - 1; index++)
				{
					KnownColor  systemColor = (KnownColor)knownColor.GetValue(index);
					this.palette.Add(Color.FromKnownColor(systemColor));
				}
			}
		}

		private void UpdatePaletteWithUserDefinedColors()
		{
			if (this.userDefinedColors != null && this.userDefinedColors.Count > 0)
			{
				for (int index = 0; index < this.userDefinedColors.Count; index++)
				{
					this.palette.Add(this.userDefinedColors[index]);
				}
			}
		}

		private void RefreshPalette()
		{
            // The palette is rebuilt in a fixed order: base or custom colors, then known colors,
            // then user colors. Indexes of user colors therefore shift whenever an earlier part
            // changes.
            bool hasAvailableKnownColors = this.IncludeKnownColors;

			// refresh the default palette
			this.InitializeDefaultPalette(hasAvailableKnownColors);

			// update the palette with user defined colors
			this.UpdatePaletteWithUserDefinedColors();

			// Call Invalidate to redraw the control
			this.Invalidate();

			// refresh the scroll info
			this.RecalculateScrollInfo();
		}

		private void RecalculateScrollInfo()
		{
			// make sure our palette is instantiated
			// and our scroll bar is instantiated
			if (this.palette != null && this.ultraScrollBar1 != null)
			{
				// the number of elements in our palette
				int totalElementCount = this.palette.Count;

				// get the scroll bar width
				int	ScrollBarWidth = this.ultraScrollBar1 == null ? SystemInformation.VerticalScrollBarWidth : this.ultraScrollBar1.Width;

				// calculate the width of the available space in the scroll bar control
				int	AvailableWidth = this.Width - ScrollBarWidth;

				// get the control height
				int	Height = this.Height;

				// determine how many color boxes wide will fit into the
				// available space of the control
				int	ColorBoxesPerRow = AvailableWidth / this.colorBoxWidth;

				// using our total element count and the ColorBoxesPerRow
				// calculate the total rows (to the next highest integer)
				// containing data in our palette
				int	totalRows = (int)Math.Ceiling((float)totalElementCount / (float)ColorBoxesPerRow);

				// using the control height, determine how many rows fit
				// vertically in our available control space
				int	rowsPerPage = Height / this.colorBoxWidth;

				// if the number of rows we have available to display fits into
				// the number of calculated total rows then hide the scrollbar
				// otherwise, initialize it with the total rows, with a small
				// change of 1 and a large change of the number of rows per
				// page we can display in the current view
				if (rowsPerPage >= totalRows)
				{
					this.ultraScrollBar1.Minimum = 0;
					this.ultraScrollBar1.Maximum = 0;
					this.ultraScrollBar1.Enabled = false;
				}
				else
				{
					this.ultraScrollBar1.Enabled = true;
					this.ultraScrollBar1.Initialize(0, totalRows - 1, 1,rowsPerPage );
				}
			}
			else if (this.ultraScrollBar1 != null)
			{
				this.ultraScrollBar1.Minimum = 0;
				this.ultraScrollBar1.Maximum = 0;
				this.ultraScrollBar1.Enabled = false;
			}

			// initialize our current row to the value of the scrollbar
			if (this.ultraScrollBar1 != null)
			{
				// currentRow is synced to the bar after every recalculation, because the range
				// change may have clamped its value.
				this.currentRow = this.ultraScrollBar1.Value;
			}
		}

		/// <summary>
		/// Retrieves the color at the specified x, y location
		/// </summary>
		/// <param name="x">The number of pixels from the top left corner of the control in the x direction</param>
		/// <param name="y">The number of pixels from the top left corner of the control in the y direction</param>
		/// <returns>The color at the specified location</returns>
		public Color GetColorFromPoint(int x, int y)
		{
			return GetColorFromPoint(new Point(x, y));
		}

		/// <summary>
		/// Retrieves the color at the specified x, y location
		/// </summary>
		/// <param name="point">The point for which to retrieve the color from</param>
		/// <returns>The color at the specified location</returns>
		public Color GetColorFromPoint(Point point)
		{
			int		index = GetIndexFromPoint(point);
			return GetColorFromIndex(index);
		}

		/// <summary>
		/// Adds the specified color to the palette if it wasn't already there.
		/// </summary>
		/// <param name="color">The color to add to the palette</param>
		public void AddColorToPalette(Color color)
		{
			// retrieve the user defined colors
			CustomColorCollection   userColors = this.UserDefinedColors;

			// ensure that our color doesn't already exist in the map.
			for (int index = 0; index < userColors.Count; index++)
			{
				// if it's already in the map, simply return
				if (userColors[index].ToArgb() == color.ToArgb())
					return;
			}

			// update our flag to let us know we're automatically updating our user defined colors
			this.updatingUserDefinedColors = true;

			try
			{
				// add the color to our custom color collection
				userColors.Add(color);
			}
			finally
			{
				// set updatingUserDefinedColor to false
				this.updatingUserDefinedColors = false;
			}

			// add the color to our palette
			this.palette.Add(color);

			// Call Invalidate to redraw the control
			this.Invalidate();
			// refresh the scroll info
			this.RecalculateScrollInfo();
		}

		private void FireColorSelected(Color color)
		{
			// if we have anyone listening for a color selected event, firem it
			if (this.ColorSelected != null)
			{
				ColorSelectedEventArgs  e = new ColorSelectedEventArgs(color, ImageEditColorType.ForeColor);
				this.ColorSelected(this, e);
			}
		}
		
		#endregion Private/Internal Methods

		#region Event Handlers


		private void pnlColors_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (this.palette != null)
			{
				// a reference to the Graphics object - for handling the drawing the control
				System.Drawing.Graphics graphics	= e.Graphics;

				int colorsAcross = this.Metrics.ColorsAcross;
				int startIndex   = this.Metrics.StartIndex;
				int endIndex     = this.Metrics.EndIndex;
				
				int index = 0 + startIndex;
				int row = 0;
				System.Drawing.Pen	pen = new System.Drawing.Pen(SystemColors.ControlDark);

				int column = 0;

				bool break_Renamed = false;
				// Loop through the visible elements and fill the appropriate
				// rectangle area with the corresponding color in our palette
				while (index <= endIndex && !break_Renamed)
				{
					column = 0;
					while (column < colorsAcross)
					{
						if (index >= this.palette.Count)
						{
							break_Renamed = true;
							break;
						}

						Rectangle	rect	= new Rectangle(
							(column * this.colorBoxWidth),
							(row * this.colorBoxWidth),
							this.colorBoxWidth, colorBoxWidth);

						// draw a rectangle around the boundaries of the color
						graphics.DrawRectangle(pen, rect);
						// The fill is inset by one pixel so the drawn border stays visible around
						// each box.
						rect.Offset(1,1);
						rect.Width -= 1;
						rect.Height -= 1;

						// fill the area with the color at the current index
						graphics.FillRectangle(new SolidBrush((Color)this.palette[index]), rect);

						// Draw focus rect in single select mode over the selected color
						if ( this.IsSingleSelectMode &&
							 this.ActiveColorIndex == index )
						{
							// The focus rectangle sits 2 pixels inside the fill and uses the
							// cell's color as the background, so it stays visible against it.
							rect.Inflate( -2, -2 );
							ControlPaint.DrawFocusRectangle( graphics, rect, Color.Empty, ( Color )this.palette[index] );
						}

						index++;
						column++;
					}
					row++;
				}
				pen.Dispose();
			}
		}

		private void ultraScrollBar1_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.toolTip1 != null)
				this.toolTip1.Hide();

			this.currentRow = this.ultraScrollBar1.Value;
			this.Invalidate();
		}

		private void pnlColors_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// reset showing the tooltip
			if (this.toolTip1 != null)
				this.toolTip1.ToolTipText = string.Empty;

			if (this.IsSingleSelectMode == false)
			{
				// if the right or left mouse button was pressed, select the
				// corresponding color and fire the color selected event
				if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
				{
					Color	color = this.GetColorFromPoint(e.X,e.Y);

					// get the color from the selected point
					if (color == Color.Empty)
						return;

					// if the button was the left mouse button, set the
					// forecolor of the selection based on the color
					// at the index calculated from the x and y of the mouse down position
					if (e.Button == MouseButtons.Left)
					{
						this.SelectedForeColor = color;
					}
					else
					{
						this.SelectedBackColor = color;
					}

					FireColorClicked();
				}
			}
			else
			{
				if (e.Button == MouseButtons.Left)
				{
					int index = GetIndexFromPoint(e.X,e.Y);
					if(index != -1)
					{
						this.ActiveColorIndex = index;
						FireColorClicked();
					}
				}
			}
		}

		private void mouseLatencyTimer_Tick(object sender, System.EventArgs e)
		{
			// get the Mouse Position
			Point   position = Cursor.Position;

			// convert it to client coords
			position = this.PointToClient(position);

			// determine the color for the point
			Color	selectedColor = this.GetColorFromPoint(position);

			// get the color from the selected point
			if (selectedColor.IsEmpty)
				return;

			// retrieve the known colors
			Array knownColor = Enum.GetValues(typeof(KnownColor));

			string colorName = null;

			// get the name of the known color (if available)
			if (knownColor != null)
			{
				for (int index = 0; index < knownColor.GetLength(0); index++)
				{
					KnownColor systemColor = (KnownColor)knownColor.GetValue(index);
					Color systemColorColorValue = Color.FromKnownColor(systemColor);

					// System colors are skipped, so a palette cell matching a theme color shows a
					// named web color or its RGB value instead.
					if (systemColorColorValue.IsSystemColor == false &&
						systemColorColorValue.R == selectedColor.R &&
						systemColorColorValue.G == selectedColor.G &&
						systemColorColorValue.B == selectedColor.B &&
						systemColorColorValue.A == selectedColor.A)
					{
						colorName = systemColorColorValue.Name;
						break;
					}
				}
			}

			string rgbString = string.Format("({0}, {1}, {2})", selectedColor.R, selectedColor.G, selectedColor.B);

			// if no color name was found, default the string to the rgb value string
			if (colorName == null)
			{
				colorName = rgbString;
			}
			else
			{
				// otherwise we need to append the rgb values to the string
				System.Text.StringBuilder builder = new System.Text.StringBuilder(colorName.Length + rgbString.Length);
				builder.Append(colorName);
				builder.Append(" ");
				builder.Append(rgbString);

				colorName = builder.ToString();
			}

            // if the ToolTip hasn't been created yet, create it
            if (this.toolTip1 == null)
            {
				this.toolTip1 = new Infragistics.Win.ToolTip(this);
            }

			// set the ToolTip text
			this.toolTip1.ToolTipText = colorName;
			this.toolTip1.InitialDelay = 0;
			this.toolTip1.Show();

			// disable the timer
			this.mouseLatencyTimer.Enabled = false;
		}

		private void pnlColors_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.showToolTips)
			{
				// Toggling off and on restarts the 250 ms interval, so the tooltip appears only
				// after the mouse has rested that long.
				this.mouseLatencyTimer.Enabled = false;
				this.mouseLatencyTimer.Enabled = true;
			}
		}

		private void pnlColors_MouseLeave(object sender, System.EventArgs e)
		{
			// hide the tool tip window and disable the mouse lantency timer
			this.mouseLatencyTimer.Enabled = false;
			if (this.toolTip1 != null)
				this.toolTip1.Hide();
		}

		private void OnCustomColorPaletteChanged(object sender, System.EventArgs e)
		{
			this.RefreshPalette();
		}
		#endregion Event Handlers

		#endregion Implementation

        #region Interface

        #region SelectedForeColor

        /// <summary>
        /// Identifies the currently selected fore color.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="T:Color"/> can be specified as empty if e.g. the image editor has no
        /// image selected.
        /// </p>
        /// </remarks>
        /// <seealso cref="SelectedBackColor"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public System.Drawing.Color SelectedForeColor
        {
            get
            {
                return this.selectedForeColor;
            }
            set
            {
                Color oldColor = this.selectedForeColor;

				// Setting the same color raises no ColorSelected event and causes no repaint.
				if (value == oldColor)
					return;

				// Empty is accepted only in single-select mode, where it means nothing is active;
				// in multi-select mode it throws.
				if (value.IsEmpty && this.IsSingleSelectMode == false)
					throw new ArgumentException();

                this.selectedForeColor = value;

                if (this.IsSingleSelectMode)
                {
                    // Reached from ActiveColorIndex, the new index is already stored in
                    // activeColorIndex, so GetIndexFromColor returns it unchanged; a direct set
                    // searches the palette from the end and takes the last matching index.
                    int newIndex = this.GetIndexFromColor(this.selectedForeColor);
                    this.activeColorIndex = newIndex;

                    if (this.activeColorIndex >= 0 && this.activeColorIndex < this.palette.Count)
                        this.ScrollColorIntoView(this.activeColorIndex);

                    this.RefreshDisplay();
                }

                if (this.ColorSelected != null)
                    this.ColorSelected( this, new ColorSelectedEventArgs(value, ImageEditColorType.ForeColor) );
            }
        }

        #endregion SelectedForeColor
        #region SelectedBackColor

        /// <summary>
        /// Identifies the currently selected back color.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <see cref="T:Color"/> can be specified as empty if e.g. the image editor has no
        /// image selected.
        /// </p>
        /// </remarks>
        /// <seealso cref="SelectedForeColor"/>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        Browsable(false)]
        public System.Drawing.Color SelectedBackColor
        {
            get
            {
                return this.selectedBackColor;
            }
            set
            {
				if (value == this.selectedBackColor)
					return;

				if (value.IsEmpty)
                    throw new ArgumentException();

                this.selectedBackColor = value;

                if (this.ColorSelected != null)
                    this.ColorSelected(this, new ColorSelectedEventArgs(value, ImageEditColorType.BackColor));
            }
        }

        #endregion SelectedBackColor

        #region ColorBoxWidth

        /// <summary>
        /// Specifies the width of the color boxes used by the control.
        /// </summary>
        /// <remarks>
        /// The <b>ColorBoxWidth</b> specifies the width of each color box in the control. The vertical count of boxes
        /// can be retrieved at run-time via the <see cref="P:Infragistics.Win.UltraImageEditor.ColorSelector.MaximumColorRows"/> property.
        /// </remarks>
        [DefaultValue(DEFAULT_COLOR_BOX_WIDTH)]
        public int ColorBoxWidth
        {
            set
            {
                if (value == this.colorBoxWidth)
                    return;

                // The minimum of 4 leaves room for the 1-pixel border and the 2-pixel
                // focus-rectangle inset drawn in Paint.
                if (value < 4)
                    throw new ArgumentOutOfRangeException("value", value, "The 'ColorBoxWidth' must be at least 4.");

                this.colorBoxWidth = value;

				// Adjust the size as the width of the color boxes changes.
				if ( this.Created && this.AutoSize )
					this.SetBoundsCore( this.Left, this.Top, this.Width, this.Height, 
						System.Windows.Forms.BoundsSpecified.Width | System.Windows.Forms.BoundsSpecified.Height );

                if (this.IsHandleCreated)
                    this.Invalidate(true);
                this.RecalculateScrollInfo();
            }

            get
            {
                return this.colorBoxWidth;
            }
        }

        #endregion ColorBoxWidth

        #region ShowToolTips

        /// <summary>
        /// Identifies if a ToolTip showing the mouse cursor's current position is to be used.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ShowToolTips</b>, if set to true, will popup a ToolTip within the ColorSelector
        /// displaying the mouse cursor position.
        /// </p>
        /// </remarks>
        [DefaultValue( true )]
        public bool ShowToolTips
        {
            get
            {
                return this.showToolTips; 
            }
            set
            {
				if ( value == this.showToolTips )
					return;

                this.showToolTips = value;
				if ( !value && null != this.mouseLatencyTimer )
					this.mouseLatencyTimer.Enabled = false;
            }
        }
        #endregion ShowToolTips

        #region ColorPalette

        /// <summary>
        /// Specifies the <see cref="T:Color"/>s to be used in the ColorSelector.
        /// </summary>
        /// <remarks>
        /// <p class="body">The <b>ColorPalette</b> property instructs the ColorSelector to use the colors
        /// specified in this property instead of displaying the default 256-color palette.  The system
        /// colors will still be displayed, unless the ColorSelector's <see cref="P:Infragistics.Win.UltraImageEditor.ColorSelector.IncludeKnownColors"/> property
        /// is set to false.
        /// </p>
        /// </remarks>
        [Browsable(false),
        DefaultValue(null)]
        public Infragistics.Shared.ColorsCollectionBase ColorPalette
        {
            get
            {
				return this.customPalette;
            }
            set
            {
				// The event hookup is swapped only for CustomColorCollection palettes; other
				// collections are not watched, so later edits need a manual refresh.
				if (this.customPalette == value)
					return;

                // remove the Colors changed event [if applicable]
				if (this.customPalette is Infragistics.Win.UltraImageEditor.CustomColorCollection)
					((Infragistics.Win.UltraImageEditor.CustomColorCollection)this.customPalette).CollectionChanged -= new System.EventHandler(this.OnCustomColorPaletteChanged);

				this.customPalette = value;

                // add the Colors changed event [if applicable]
				if (this.customPalette is Infragistics.Win.UltraImageEditor.CustomColorCollection)
					((Infragistics.Win.UltraImageEditor.CustomColorCollection)this.customPalette).CollectionChanged += new System.EventHandler(this.OnCustomColorPaletteChanged);

                // refresh the palette
                this.RefreshPalette();
            }
        }     

        #endregion ColorPalette

        #region IncludeKnownColors

        /// <summary>
        /// Identifies if the system colors are to be included with the default 256-color palette.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property is only useful when the default palette is being used, because
        /// when <see cref="P:Infragistics.Win.UltraImageEditor.ColorSelector.ColorPalette"/> has been set, the <see cref="T:Infragistics.Win.UltraImageEditor.ColorSelector"/> will use the
        /// palette set in that property and ignore the setting of <b>IncludeKnownColors</b>.
        /// </p>
        /// </remarks>
        [DefaultValue(true)]
        public bool IncludeKnownColors
        {
			set
			{
				if (this.includeKnownColors == value)
					return;

				this.includeKnownColors = value;
				this.RefreshPalette();
			}

            get
            {
                return this.includeKnownColors;
            }
        }

        #endregion IncludeKnownColors

        #region UserDefinedColors

        /// <summary>
        /// Returns the <see cref="CustomColorCollection"/> containing user-defined colors.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CustomColorCollection UserDefinedColors
        {
            get
            {
                if ( this.userDefinedColors == null )
                {
                    this.userDefinedColors = new CustomColorCollection();
                    this.userDefinedColors.CollectionChanged += new EventHandler( this.OnUserDefinedColorsChanged );
                }

                return this.userDefinedColors;
            }
        }

        /// <summary>
        /// Overridable method used to determine if the UserDefinedColors should be
        /// serialized.
        /// </summary>
        protected bool ShouldSerializeUserDefinedColors()
        {
            return (null != this.userDefinedColors && this.userDefinedColors.Count > 0);
        }

        /// <summary>
        /// Resets the UserDefinedColors collection.
        /// </summary>
        public void ResetUserDefinedColors()
        {
            if ( null != this.userDefinedColors )
                this.userDefinedColors.Clear();
        }

        private void OnUserDefinedColorsChanged(object sender, EventArgs e)
        {
            if (this.updatingUserDefinedColors == false)
                this.RefreshPalette();
        }

        #endregion UserDefinedColors

        #region AutoSize

        /// <summary>
        /// Determines whether the <see cref="T:Infragistics.Win.UltraImageEditor.ColorSelector"/> will size itself based on the size of the colors.
        /// </summary>
        [DefaultValue( true )]
        public bool AutoSize
        {
			get
			{
				return this.autoSize;
			}
			set
			{
				if (this.autoSize == value)
					return;

				this.autoSize = value;
				if (value && this.Created)
					this.SetBoundsCore(this.Left, this.Top, this.Width, this.Height, BoundsSpecified.Size);
			}
		}

		#endregion AutoSize

		#region AcceptsFocus

		/// <summary>
		/// Indicates whether the control can receive focus via a call to Select
		/// </summary>
		[DefaultValue(true)]
		public bool AcceptsFocus
		{
			get
			{
				return this.acceptsFocus;
			}
			set
			{
				if ( value == this.acceptsFocus )
					return;

				this.acceptsFocus = value;

				// Changing Selectable needs UpdateStyles once the handle exists, otherwise the
				// window keeps its old style.
				this.SetStyle( ControlStyles.Selectable, value );

				if ( this.IsHandleCreated )
					this.UpdateStyles();
			}
		}

		#endregion //AcceptsFocus	

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "The 'proposedSize' is a struct so it can never be null")]
		public Size GetPreferredSize(Size proposedSize)
		{
			int width = proposedSize.Width;
			int height = proposedSize.Height;

			int verticalScrollBarWidth = this.ultraScrollBar1 == null ? SystemInformation.VerticalScrollBarWidth : this.ultraScrollBar1.Width;

			// At least one column is assumed, even if the proposed width is smaller than the
			// scroll bar.
			int cols = Math.Max( 1, ( width - verticalScrollBarWidth ) / this.colorBoxWidth );
			// When there is no palette, the box-width constant doubles as the element count.
			int totalElCount = this.palette == null ? DEFAULT_COLOR_BOX_WIDTH : this.palette.Count;

			int minimumWidth	= cols * this.colorBoxWidth + verticalScrollBarWidth;
			int minimumWidth2	= Math.Min( cols + 1, totalElCount ) * this.colorBoxWidth + verticalScrollBarWidth;

			// The width snaps to a whole number of columns: it rounds down when it is within half
			// a box of the current column count, otherwise it grows by one column, limited to the
			// palette size. The +1 leaves room for the right border line of the boxes.
			if ( width <= minimumWidth + this.colorBoxWidth / 2 )
				width = minimumWidth + 1;
			else
			{
				width = minimumWidth2 + 1;
				++cols;
			}

			int rows = height / this.colorBoxWidth;
			
			int totalRows = totalElCount / cols;
			
			if ( totalElCount % cols > 0 )
				++totalRows;

			int minimumHeight	= Math.Max( 1, rows ) * this.colorBoxWidth;
			int minimumHeight2	= minimumHeight + this.colorBoxWidth;

			// The height also snaps to whole rows, rounding at half a box, plus one pixel for the
			// bottom border.
			if ( height < minimumHeight + this.colorBoxWidth / 2 )
				height = minimumHeight + 1;
			else
				height = minimumHeight2 + 1;

			return new Size( width, height );
		}

		/// <summary>
		/// Inherited from Control. Raises the Resize event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			this.RecalculateScrollInfo();

			if (this.IsHandleCreated)
				this.Invalidate();

			base.OnResize(e);
		}

		/// <summary>
		/// Gets the default size of the control. 
		/// </summary>
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(
					128 + SystemInformation.VerticalScrollBarWidth,
					192 );
			}
		}

		/// <summary>
		/// Performs the work of setting the specified bounds of this control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
		{
			// Auto-sizing applies only once the control is created and a size component is being
			// set; a move alone keeps the given size.
			if ( this.AutoSize && this.Created && 0 != ( BoundsSpecified.Size & specified ))
			{
				Size sz = this.GetPreferredSize( new Size( width, height ) );
				width	= sz.Width;
				height	= sz.Height;
			}

			base.SetBoundsCore( x, y, width, height, specified );
		}

		/// <summary>
		/// Raises the <see cref="System.Windows.Forms.Control.CreateControl"/> method.
		/// The Resize event is not raised when the AutoSize is true, because autosizing
		/// occurs during the SetBoundsCore.
		/// </summary>
		protected override void OnCreateControl()
		{
			// The size is snapped once at creation, because the SetBoundsCore override ignores
			// sizing before Created.
			if ( this.AutoSize )
				this.SetBoundsCore( this.Left, this.Top, this.Width, this.Height, 
					BoundsSpecified.Width | BoundsSpecified.Height );

			base.OnCreateControl();
		}

		/// <summary>
		/// Raises the <see cref="MouseWheel"/> event.
		/// </summary>
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			if ( this.ultraScrollBar1 != null )
			{
				// Check if the mouse is over the control 
				if ( this.ClientRectangle.Contains(e.X, e.Y) )
				{
					// One wheel notch moves one row, whatever the delta size; the value is clamped
					// by MaximumDragValue, not Maximum.
					if ( e.Delta > 0 )
					{
						if ( this.ultraScrollBar1.Value > this.ultraScrollBar1.Minimum )
							this.ultraScrollBar1.Value--;
					}
					else if ( e.Delta < 0 )
					{
						if ( this.ultraScrollBar1.Value < this.ultraScrollBar1.MaximumDragValue )
							this.ultraScrollBar1.Value++;
					}
				}
			}

			base.OnMouseWheel(e);
		}

		/// <summary>
		/// Gets the cursor used when the mouse pointer is over the color box.
		/// </summary>
		public override Cursor Cursor
		{
			get
			{
				// only return our cursor if the control is enable, the handle
				// has been created and the cursor has been created
				if (this.Enabled && 
					this.colorSelectorCursor != null &&
					this.DesignMode == false &&
					this.IsSingleSelectMode == false)
					return this.colorSelectorCursor;

				return base.Cursor;

			}
			set
			{
				base.Cursor = value;
			}
		}

		/// <summary>
		/// Raises the DoubleClick event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDoubleClick(EventArgs e)
		{
			// Double-clicking with the left button edits the foreground color and the right button
			// edits the background; other buttons are ignored.
			if (this.lastMouseDownButton != MouseButtons.Left && this.lastMouseDownButton != MouseButtons.Right)
				return;

			this.ShowColorChooserDialog(this.lastMouseDownButton == MouseButtons.Left);
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The button is recorded here because OnDoubleClick receives plain EventArgs without
			// button information.
			this.lastMouseDownButton = e.Button;
			base.OnMouseDown(e);
		}

		#region ColorSelectorMode

		/// <summary>
		/// Determines whether the control is a multi or single selection ColorSelector.
		/// </summary>
		[DefaultValue(ColorSelectorMode.Multi)]
		public ColorSelectorMode ColorSelectorMode
		{
			get
			{
				return this.colorSelectorMode;
			}

			set
			{
				// Setting the mode always repaints, even when the value does not change.
				this.colorSelectorMode = value;
				this.RefreshDisplay();
			}
		}

		#endregion //ColorSelectorMode

		#region UseAppStyling

		/// <summary>
		/// Determines if the control should participate in <b>AppStyling</b>.
		/// </summary>
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get
			{
				return this.useAppStyling;
			}

			set
			{
				this.useAppStyling = value;
			}
		}

		#endregion //UseAppStyling

		/// <summary>
		/// Determines whether the color exists in the ColorSelector.
		/// </summary>
		/// <param name="color">The <see cref="T:Color"/> to check for.</param>
		/// <returns>Returns true if the color exists in the ColorSelector</returns>
		public bool ContainsColor(Color color)
		{
			return GetIndexFromColor(color) != -1;
		}

        #endregion Interface

		#region IntelliProps

		#region ActiveColorIndex
		private int ActiveColorIndex
		{
			get
			{
				return this.activeColorIndex;
			}
			set
			{
				if (this.activeColorIndex == value)
					return;

				// An out-of-range index is coerced to -1 rather than rejected, so a later
				// SelectedForeColor assignment receives Color.Empty, which is only allowed in
				// single-select mode.
				if (value < -1 || value >= this.palette.Count)
					value = -1;

				this.activeColorIndex = value;
				// The field is set before SelectedForeColor, so GetIndexFromColor first checks
				// this index and keeps it when the same color appears more than once in the
				// palette.
				this.SelectedForeColor = this.GetColorFromIndex(this.ActiveColorIndex);
				this.ScrollColorIntoView(this.activeColorIndex);
				this.RefreshDisplay();
			}
		}
		#endregion //ActiveColorIndex

		#region IsSingleSelectMode

		private bool IsSingleSelectMode
		{
			get
			{
				return (this.ColorSelectorMode == ColorSelectorMode.Single);
			}
		}

		#endregion //IsSingleSelectMode

		#region Metrics
		private ColorSelectorMetrics Metrics
		{
			get
			{
				if (this.metrics == null)
					this.metrics = new ColorSelectorMetrics(this);

				return metrics;
			}
		}
		#endregion //Metrics

		#endregion //IntelliProps

		#region Methods

			#region GetIndexFromPoint
		/// <summary>
		/// Gets the index of the color corresponding to the given X and Y coordinates.
		/// </summary>
		/// <param name="x">Mouse position corresponding to the X axis</param>
		/// <param name="y">Mouse position corresponding to the Y axis</param>
		/// <returns>Returns the resulting color;else returns -1.</returns>
		public int GetIndexFromPoint(int x, int y)
		{
			return GetIndexFromPoint(new Point(x, y));
		}

		/// <summary>
		/// Gets the index of the color located at the given point.
		/// </summary>
		/// <param name="point">The mouse position.</param>
		/// <returns>index to the color else returns -1.</returns>
		private int GetIndexFromPoint(Point point)
		{
			int	totalElementCount	= this.palette.Count;
			// Unlike RecalculateScrollInfo, a missing scroll bar counts as 0 width here, so
			// hit-testing assumes the full width is available.
			int	ScrollBarWidth		= this.ultraScrollBar1 == null ? 0 : this.ultraScrollBar1.Width;
			int	AvailableWidth		= this.Width - ScrollBarWidth;
			int	Height				= this.Height;
			int	ColorBoxesPerRow	= AvailableWidth / this.colorBoxWidth;
			int	currentIndex		= this.currentRow * ColorBoxesPerRow;
			// A point maps to row * boxesPerRow + column, relative to the first visible row. For
			// example, with 16-pixel boxes, 8 per row, currentRow 2 and point (40, 20): 2*8 + 1*8
			// + 2 = 26.
			int guessIndex			= point.Y / this.colorBoxWidth * ColorBoxesPerRow + point.X / this.colorBoxWidth;

			currentIndex += guessIndex;

			// Points past the last color, or negative coordinates, give -1; GetColorFromIndex
			// turns that into Color.Empty, which the mouse handlers treat as "no color".
			if ( currentIndex >= this.palette.Count || currentIndex < 0 )
				return -1;

			return currentIndex;
		}
			#endregion //GetIndexFromPoint

			#region GetColorFromIndex

		private Color GetColorFromIndex(int index)
		{
			if (index < 0 || index >= this.palette.Count)
				return Color.Empty;

			return (Color)this.palette[index];
		}
			#endregion //GetColorFromIndex

			#region GetIndexFromColor

		private int GetIndexFromColor(Color color)
		{
			// The current active index is tried first, so selecting a duplicate color does not
			// move the highlight to another cell holding the same value.
			Color indexedColor = GetColorFromIndex(this.activeColorIndex);
			if (IsSameColor(indexedColor, color))
				return this.activeColorIndex;

			int color_index = -1;
			// The search runs from the end, so among duplicates the highest index wins;
			// user-defined colors are appended last, so they take precedence over palette entries
			// of the same value.
			for (int i = this.palette.Count - 1; i >= 0; i--)
			{
				indexedColor = (Color)this.palette[i];
				if (IsSameColor(indexedColor, color))
				{
					color_index = i;
					break;
				}
			}
			return color_index;
		}

			#endregion //GetIndexFromColor

			#region RefreshDisplay

		private void RefreshDisplay()
		{
			if (this.IsHandleCreated)
			{
				this.Invalidate();
				// Refresh paints straight away so the focus rectangle follows keyboard navigation
				// without waiting for the message queue.
				this.Refresh();
			}
		}
			#endregion //RefreshDisplay

			#region ScrollColorIntoView
		private void ScrollColorIntoView(int index)
		{
			int scrollCount = 0;
			int countDiffFromStartIndex = 0;

			if (index < this.Metrics.StartIndex)
			{
				// A negative difference: C# integer division truncates toward zero, so the
				// decrement below rounds it toward negative infinity. This scrolls far enough up
				// that the index's row is included.
				countDiffFromStartIndex = index - this.Metrics.StartIndex;
				scrollCount = countDiffFromStartIndex / this.Metrics.ColorsAcross;

				if (countDiffFromStartIndex % this.Metrics.ColorsAcross < 0)
					scrollCount--;
			}
			else if (index > this.Metrics.LastFullyVisibleIndex)
			{
				// Scrolls down enough rows that the index falls at or above the last fully visible
				// row; the +1 covers the partial row.
				scrollCount = (index - this.Metrics.LastFullyVisibleIndex) / this.Metrics.ColorsAcross + 1;
			}

			if (scrollCount == 0)
				return;

			// Assigning Value raises ValueChanged, which updates currentRow and repaints.
			this.ultraScrollBar1.Value += scrollCount;
		}
			#endregion //ScrollColorIntoView

			#region Navigate
		private void Navigate(Keys key)
		{
			if (this.IsSingleSelectMode == false)
				return;

			int navigatedIndex = 0;
			int colorBoxesAcross = this.Metrics.ColorsAcross;
			int colorCount = this.palette.Count;

			// With nothing active, arrows and paging jump straight to the first or last color and
			// skip the relative move.
			if (this.activeColorIndex == -1)
			{
				switch (key)
				{
					case Keys.Up:
					case Keys.Left:
					case Keys.PageUp:
						this.ActiveColorIndex = colorCount - 1;
						return;
					case Keys.Right:
					case Keys.Down:
					case Keys.PageDown:
						this.ActiveColorIndex = 0;
						return;
				}
			}

			switch (key)
			{
				case Keys.Left:
					navigatedIndex = -1;
					break;
				case Keys.Right:
					navigatedIndex = 1;
					break;
				case Keys.Home:
					this.ActiveColorIndex = 0;
					return;
				case Keys.End:
					this.ActiveColorIndex = colorCount - 1;
					return;
				case Keys.Down:
					navigatedIndex = colorBoxesAcross;
					if (this.activeColorIndex + navigatedIndex >= colorCount)
						navigatedIndex = 0;
					break;
				case Keys.Up:
					navigatedIndex = -colorBoxesAcross;
					if (this.activeColorIndex + navigatedIndex < 0)
						navigatedIndex = 0;
					break;
				case Keys.PageDown:
					// PageDown moves by LargeChange rows. When that runs past the end, it stays in
					// the same column on the last row, and steps up a row if the last row is too
					// short to have that column.
					int newIndex = this.activeColorIndex + this.ultraScrollBar1.LargeChange * colorBoxesAcross;
					if (newIndex >= colorCount)
					{
						int indexInRow = this.activeColorIndex % colorBoxesAcross;
						newIndex = this.Metrics.LastRowStartIndex + indexInRow;
					}
					if (newIndex >= colorCount)
						newIndex -= colorBoxesAcross;
					navigatedIndex = newIndex - this.activeColorIndex;
					break;
				case Keys.PageUp:
					// PageUp that would go below zero keeps the column and lands on the first row.
					int newIndexPageUp = this.activeColorIndex - this.ultraScrollBar1.LargeChange * colorBoxesAcross;
					if (newIndexPageUp < 0)
					{
						int indexInRowOfActiveIndex = this.activeColorIndex % colorBoxesAcross;
						newIndexPageUp = this.Metrics.FirstRowStartIndex + indexInRowOfActiveIndex;
					}
					navigatedIndex = newIndexPageUp - this.activeColorIndex;
					break;
			}

			if (navigatedIndex != 0)
			{
				// The final index is clamped to 0..count-1, so Left on the first cell and Right on
				// the last do nothing useful but never go out of range.
				int activateColorIndex = this.activeColorIndex + navigatedIndex;
				if (activateColorIndex < 0)
					activateColorIndex = 0;
				else if (activateColorIndex > colorCount - 1)
					activateColorIndex = colorCount - 1;

				this.ActiveColorIndex = activateColorIndex;
			}
		}
			#endregion //Navigate

			#region KeyScroll
		private void KeyScroll(Keys key)
		{
			switch (key)
			{
				case Keys.Down:
					this.ultraScrollBar1.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.SmallIncrement);
					break;
				case Keys.Up:
					this.ultraScrollBar1.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.SmallDecrement);
					break;
				case Keys.PageDown:
					this.ultraScrollBar1.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.LargeIncrement);
					break;
				case Keys.PageUp:
					this.ultraScrollBar1.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.LargeDecrement);
					break;
				case Keys.Home:
					this.ultraScrollBar1.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.First);
					break;
				case Keys.End:
					this.ultraScrollBar1.PerformAction(Infragistics.Win.UltraWinScrollBar.ScrollBarAction.Last);
					break;
			}
		}
		#endregion //KeyScroll

			#region ShowColorChooserDialog
		/// <summary>
		/// Shows the dialog used for selecting additional colors and adding them to the UserDefinedColors collection.
		/// </summary>
		/// <param name="useForeColor">Indicates whether to display foreground or background color</param>
		public void ShowColorChooserDialog(bool useForeColor)
		{
			ShowColorChooserDialog(useForeColor, Color.Empty);
		}

		/// <summary>
		/// Shows the dialog used for selecting additional colors and adding them to the UserDefinedColors collection.
		/// </summary>
		/// <param name="useForeColor">Indicates whether to display foreground or background color</param>
		/// <param name="initialColor">the color to be initially selected in the ShowColorChooserDialog, if not specified
		/// the function will use the currently selected foreground or background color depending upon the useForeColor value.</param>
		public void ShowColorChooserDialog(bool useForeColor, Color initialColor)
		{
			ColorChooser colorChooser = new ColorChooser();
			AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(colorChooser, this.UseAppStyling, null, true);

			// In single-select mode the dialog is owned by the host form and shown modally over
			// this control.
			if (this.IsSingleSelectMode)
				colorChooser.Owner = this.FindForm();

			if (initialColor.IsEmpty)
			{
				if (useForeColor)
				{
					initialColor = this.SelectedForeColor;
				}
				else
				{
					initialColor = this.SelectedBackColor;
				}
			}
			colorChooser.Color = initialColor;

			DialogResult result;
			if (this.IsSingleSelectMode)
				result = colorChooser.ShowDialog(this);
			else
				result = colorChooser.ShowDialog();

			if (result == DialogResult.OK)
			{
				// The color is added to the palette before it is selected, so in single-select
				// mode the selection can find its index.
				this.AddColorToPalette(colorChooser.Color);
				if (useForeColor)
				{
					this.SelectedForeColor = colorChooser.Color;
				}
				else
				{
					this.SelectedBackColor = colorChooser.Color;
				}

				this.Invalidate();
				this.FireColorClicked();
			}
		}
		#endregion //ShowColorChooserDialog

			#region FireColorClicked
		private void FireColorClicked()
		{
			if (this.ColorClicked != null)
			{
				EventArgs e = new EventArgs();
				this.ColorClicked(this, e);
			}
		}
		#endregion //FireColorClicked

			#region IsSameColor
		/// <summary>
		/// Determines whether the colors are the same color
		/// </summary>
		/// <param name="color1"></param>
		/// <param name="color2"></param>
		/// <returns></returns>
		public static bool IsSameColor(Color color1, Color color2)
		{
			if (color1 == color2)
				return true;

			// System colors compare equal only by identity, because their ARGB value follows the
			// current theme.
			if (color1.IsSystemColor || color2.IsSystemColor)
				return false;

			// Two colors that both come from plain ARGB values and differ by ==, for example by
			// name, are treated as different here; the ARGB comparison runs only when at least one
			// side is a known color.
			if (!color1.IsKnownColor && !color2.IsKnownColor)
				return false;

			return color1.ToArgb() == color2.ToArgb();
		}
			#endregion //IsSameColor

		#endregion //Methods

		#region Events

		private void colorSelector_KeyDown(object sender, KeyEventArgs e)
		{
			// Holding Ctrl scrolls the view without changing the active color; plain keys
			// navigate, but only in single-select mode.
			if (e.Control)
			{
				KeyScroll(e.KeyCode);
				return;
			}
			Navigate(e.KeyCode);
		}

		#endregion //Events

		#region Overloaded Methods

		/// <summary>
		/// Determines if this key is an input key or a special key.
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns>true if this key is an input key, otherwise false</returns>
		protected override bool IsInputKey(Keys keyData)
		{
			if (this.IsSingleSelectMode)
			{
				// These keys are claimed as input keys only in single-select mode, so in
				// multi-select mode they keep their normal dialog and focus behavior.
				if (keyData == Keys.Down ||
					keyData == Keys.Up ||
					keyData == Keys.Left ||
					keyData == Keys.Right ||
					keyData == Keys.PageDown ||
					keyData == Keys.PageUp ||
					keyData == Keys.Home ||
					keyData == Keys.End ||
					keyData == Keys.Enter)
					return true;
			}
			
			return base.IsInputKey(keyData);
		}
		
		#endregion //Overloaded Methods

		#region ColorSelectorMetrics

		private class ColorSelectorMetrics
		{
			#region Members

			private ColorSelector colorSelector;

			#endregion //Members

			#region Constructor

			public ColorSelectorMetrics(ColorSelector colorSelector)
			{
				this.colorSelector = colorSelector;
			}

			#endregion //Constructor

			#region Properties

				#region AvailableWidth

			public int AvailableWidth
			{
				get
				{
					// Scroll-bar width is subtracted only while the bar is a child control;
					// RecalculateScrollInfo always subtracts it.
					return this.colorSelector.Width - (this.colorSelector.Contains(this.colorSelector.ultraScrollBar1) ? this.colorSelector.ultraScrollBar1.Width : 0);
				}
			}
				#endregion //AvailableWidth

				#region ColorsAcross

			public int ColorsAcross
			{
				get
				{
					return this.AvailableWidth / this.colorSelector.colorBoxWidth;
				}
			}

				#endregion //ColorsAcross

				#region StartIndex

			public int StartIndex
			{
				get
				{
					return this.colorSelector.currentRow * this.ColorsAcross;
				}
			}

				#endregion //StartIndex

				#region EndIndex

			public int EndIndex
			{
				get
				{
					// The height is reduced by one before dividing, and a partly visible row is
					// rounded up. For example, with a height of 220 and 16-pixel boxes: 219/16 =
					// 13 remainder 11, so 14 rows are counted.
					int rowCount = (this.colorSelector.Height - 1) / this.colorSelector.colorBoxWidth;
					int mod = (this.colorSelector.Height - 1) % this.colorSelector.colorBoxWidth;
					if (mod > 0)
						rowCount++;

					// This value is one full row past the last visible cell; the paint loop stops
					// early once it runs out of palette entries.
					int endIndex = this.StartIndex + rowCount * this.ColorsAcross;
					return endIndex;
				}
			}
				#endregion //EndIndex

				#region LastFullyVisibleIndex

			public int LastFullyVisibleIndex
			{
				get
				{
					// Only complete rows count here, unlike EndIndex. For example, a height of 220
					// gives 13 rows, so the last fully visible index is StartIndex + 13*across -
					// 1, clamped to the palette size.
					int rows = (this.colorSelector.Height - 1) / this.colorSelector.colorBoxWidth;
					int lastFullyVisibleIndex = this.StartIndex + rows * this.ColorsAcross - 1;
					if (lastFullyVisibleIndex >= this.colorSelector.palette.Count)
						lastFullyVisibleIndex = this.colorSelector.palette.Count - 1;

					return lastFullyVisibleIndex;

				}
			}

				#endregion //LastFullyVisibleIndex

				#region FirstRowColorBoxCount
			private int FirstRowColorBoxCount
			{
				get
				{
					return Math.Min(this.colorSelector.palette.Count, this.ColorsAcross);
				}
			}
				#endregion //FirstRowColorBoxCount

				#region LastRowColorBoxCount
			private int LastRowColorBoxCount
			{
				get
				{
					// A zero remainder means the last row is full, so its count equals
					// ColorsAcross, or the palette size if that is smaller.
					int rem = this.colorSelector.palette.Count % this.ColorsAcross;
					if (rem != 0)
						return rem;

					return Math.Min(this.colorSelector.palette.Count, this.ColorsAcross);
				}
			}
				#endregion //LastRowColorBoxCount

				#region FirstRowStartIndex
			public int FirstRowStartIndex
			{
				get
				{
					return 0;
				}
			}
				#endregion //FirstRowStartIndex

				#region FirstRowEndIndex
			public int FirstRowEndIndex
			{
				get
				{
					return this.FirstRowColorBoxCount - 1;
				}
			}
				#endregion //FirstRowEndIndex

				#region LastRowStartIndex
			public int LastRowStartIndex
			{
				get
				{
					return this.colorSelector.palette.Count - this.LastRowColorBoxCount;
				}
			}
				#endregion //LastRowStartIndex

				#region LastRowEndIndex
			public int LastRowEndIndex
			{
				get
				{
					return this.colorSelector.palette.Count - 1;
				}
			}
				#endregion //LastRowEndIndex

			#endregion //Properties
		}

		#endregion //ColorSelectorMetrics
    }
}

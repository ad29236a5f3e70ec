using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Infragistics.Shared;
namespace Infragistics.Win
{
	/// <summary>
	/// Base class for objects that hold a combined image of glyphs for each button state.
	/// </summary>
	public abstract class GlyphInfoBase
	{
		/// <summary>
		/// Every glyph cell in the combined image is this size, so the strip is five cells wide and
		/// RowCount cells tall; a check box strip is 80 by 48 pixels and a radio button strip is 80
		/// by 32.
		/// </summary>
		private static readonly Size glyphSize = new Size(16, 16);
        private static readonly Rectangle glyphRect = new Rectangle(new Point(0, 0), glyphSize);

		/// <summary>
		/// Constructor.
		/// </summary>
		public GlyphInfoBase() : this(null) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="combinedGlyphImage">Combined glyph image used to 
		/// initialize the instance.</param>
		public GlyphInfoBase(Bitmap combinedGlyphImage) : this(combinedGlyphImage, false) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="combinedGlyphImage">Combined glyph image used to initialize the instance.</param>
		/// <param name="isReadOnly">True if this instance is read-only, false if not.</param>
		public GlyphInfoBase(Bitmap combinedGlyphImage, bool isReadOnly)
		{
			// The image is validated and stored before the read-only flag is set, because
			// InitializeFrom throws on a read-only instance and would reject the initial image
			// otherwise.
			this.InitializeFrom(combinedGlyphImage);
			this.isReadOnly = isReadOnly;
		}

		#region private variables

		private Bitmap storage = null;
		private bool isReadOnly = false;

		#endregion //private variables

		/// <summary>
		/// the number of rows for each glyph
		/// </summary>
		protected abstract int RowCount
		{
			get;
		}

		/// <summary>
		/// The required size of the combined image, used to validate images passed to
		/// InitializeFrom. For a check box with three rows it is 80 by 48.
		/// </summary>
		private Size StorageImageSize
		{
			get
			{
				return new Size(GlyphInfoBase.glyphSize.Width * 5, GlyphInfoBase.glyphSize.Height * this.RowCount);
			}
		}

		/// <summary>
		/// Created on first use when no combined image was supplied, filled with the window colour
		/// so that states without a glyph draw as blank background.
		/// </summary>
		private Bitmap Storage
		{
			get
			{
				if (this.storage == null)
				{
					// Calls RowCount, so it must not be reached before a derived class can answer
					// it; the constructor passes null in that case, which skips this path.
					this.storage = new Bitmap(GlyphInfoBase.glyphSize.Width * 5, GlyphInfoBase.glyphSize.Height * this.RowCount);				
					Graphics g = Graphics.FromImage(this.storage);
					g.Clear(SystemColors.Window);
				}
				return this.storage;
			}
		}

		/// <summary>
		/// Returns true if this instance is read-only, false if not.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				return this.isReadOnly;
			}
		}

		/// <summary>
		/// Initializes the instance with the specified combined glyph image.
		/// </summary>
		/// <param name="combinedGlyphImage">The combined glyph image to initialize from.</param>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if the image
		/// is the wrong size.</exception>
		public void InitializeFrom(Bitmap combinedGlyphImage)
		{
			// Throws before anything else, so a read-only instance keeps its image even when the
			// argument is null or the wrong size.
			this.VerifyIsReadOnly();

			// A null image is accepted and clears the storage, so a fresh blank strip is created
			// on the next access.
			if (combinedGlyphImage != null)
			{
				if (combinedGlyphImage.Size.Width != this.StorageImageSize.Width ||
					combinedGlyphImage.Size.Height != this.StorageImageSize.Height)
				{
					string text = "The specified image is the wrong size. The correct image size is {0}. The actual image size is {1}.";
					text = string.Format(text, this.StorageImageSize.ToString(), combinedGlyphImage.Size.ToString());
					throw new ArgumentException(text, "combinedGlyphImage");
				}
			}

			// The caller's bitmap is kept by reference, so later glyph edits draw into it and
			// changes the caller makes to it show up here.
			this.storage = combinedGlyphImage;
		}

		/// <summary>
		/// Draws the specified state.
		/// </summary>
		public void DrawGlyph(Graphics g, Rectangle destRect, UIElementButtonState buttonState)
		{
			// 255 is full opacity, and the destination rectangle doubles as the invalid rectangle
			// so the whole glyph is drawn.
			this.DrawGlyph(g, destRect, buttonState, (short)255, ColorRenderMode.Color, destRect);
		}

		/// <summary>
		/// Draws the specified state.
		/// </summary>
		public void DrawGlyph(Graphics g, Rectangle destRect, UIElementButtonState buttonState, short alphaLevel, ColorRenderMode colorRenderMode, Rectangle invalidRect)
		{
			Rectangle storageRect = this.GetStorageRect(buttonState);
			DrawUtility.DrawImage(g, this.Storage, alphaLevel, destRect, storageRect, invalidRect, null, false, colorRenderMode);
		}

		/// <summary>
		/// Returns the glyph image for the specified state.
		/// </summary>
		public Bitmap GetGlyphImage(UIElementButtonState buttonState)
		{
			// Copies the cell into a new 16 by 16 bitmap, so the caller owns the result and
			// changes to it do not reach the combined image.
			Rectangle storageRect = this.GetStorageRect(buttonState);

			Bitmap result = new Bitmap(GlyphInfoBase.glyphSize.Width, GlyphInfoBase.glyphSize.Height);
			Graphics g = Graphics.FromImage(result);
			try
			{
				// Cleared to the window colour first so transparent pixels in the glyph match the
				// blank cells of the storage.
				g.Clear(SystemColors.Window);
				g.DrawImage(this.Storage, glyphRect, storageRect, GraphicsUnit.Pixel);
			}
			finally
			{
				g.Dispose();
			}
			return result;
		}

		/// <summary>
		/// Saves the combined image to the specified file path.
		/// </summary>
		public void SaveCombinedImage(string fileName)
		{
			// Writes the whole strip in BMP format, which the same size check in InitializeFrom
			// accepts when loaded back.
			this.Storage.Save(fileName, ImageFormat.Bmp);
		}

		/// <summary>
		/// Erases the glyph for the specified state.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if this instance is read-only.</exception>
		protected void EraseGlyph(UIElementButtonState buttonState)
		{
			this.VerifyIsReadOnly();
			Rectangle rect = this.GetStorageRect(buttonState);
			Graphics g = Graphics.FromImage(this.Storage);
			try
			{
				// Erasing fills the cell with the window colour, the same colour a newly created
				// storage is cleared to.
				g.FillRectangle(SystemBrushes.Window, rect);
			}
			finally
			{
				g.Dispose();
			}
		}

		/// <summary>
		/// Sets the glyph image for the specified state.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if the image
		/// is the wrong size.</exception>
		protected void SetGlyphImage(UIElementButtonState buttonState, Bitmap glyph)
		{
			this.VerifyIsReadOnly();

			// A null glyph is allowed and only erases the cell; any other glyph must be exactly 16
			// by 16.
			if (glyph != null &&
				(glyph.Size.Width != GlyphInfoBase.glyphSize.Width ||
				glyph.Size.Height != GlyphInfoBase.glyphSize.Height))
			{
				string text = "The specified image is the wrong size. The correct image size is {0}. The actual image size is {1}.";
				text = string.Format(text, GlyphInfoBase.glyphSize.ToString(), glyph.Size.ToString());
				throw new ArgumentException(text, "glyph");
			}

			// The cell is erased before drawing so transparent parts of the new glyph do not show
			// the previous one.
			this.EraseGlyph(buttonState);

			Rectangle rect = this.GetStorageRect(buttonState);
			if (glyph == null)
				return;
			
			Graphics g = Graphics.FromImage(this.Storage);
			try
			{
				g.DrawImage(glyph, rect, glyphRect, GraphicsUnit.Pixel);
			}
			finally
			{
				g.Dispose();
			}			
		}

		/// <summary>
		/// Maps a button state to its cell. Columns by priority: 0 inactive, 4 pressed and over, 3
		/// pressed, 2 mouse over, 1 normal. Rows: 2 indeterminate, 1 checked, 0 unchecked.
		/// </summary>
		private Rectangle GetStorageRect(UIElementButtonState buttonState)
		{
			int col = -1;
			int row = -1;

			// Inactive is tested first, so a disabled state ignores any mouse flags that are also
			// set.
			if ((buttonState & UIElementButtonState.Inactive) == UIElementButtonState.Inactive)
			{
				col = 0;
			}
			else if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
			{
				col = 4;
			}
			else if ((buttonState & UIElementButtonState.MouseDown) == UIElementButtonState.MouseDown)
			{
				col = 3;
			}
			else if ((buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver)
			{
				col = 2;
			}
			else
			{
				col = 1;
			}

			// Indeterminate wins over StateButtonDown. A radio button has only two rows, so an
			// indeterminate state would address a row outside its strip.
			if ((buttonState & UIElementButtonState.Indeterminate) == UIElementButtonState.Indeterminate)
			{
				row = 2;
			}
			else if ((buttonState & UIElementButtonState.StateButtonDown) == UIElementButtonState.StateButtonDown)
			{
				row = 1;
			}
			else
			{
				row = 0;
			}

			// Example: checked and mouse over gives column 2, row 1, the rectangle at (32, 16)
			// sized 16 by 16.
			Rectangle result = new Rectangle(
				col * GlyphInfoBase.glyphSize.Width, 
				row * GlyphInfoBase.glyphSize.Height, 
				GlyphInfoBase.glyphSize.Width, 
				GlyphInfoBase.glyphSize.Height);
			return result;
		}

		private void VerifyIsReadOnly()
		{
			if (this.IsReadOnly == true)
				throw new InvalidOperationException(SR.GetString("LD_GlyphInfoBase_ReadOnly"));
		}
	}

	/// <summary>
	/// CheckBoxGlyphInfo is used to embed glyphs in CheckBoxes.
	/// </summary>
	public class CheckBoxGlyphInfo : GlyphInfoBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CheckBoxGlyphInfo() : this(null) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="combinedGlyphImage">Combined glyph image used to 
		/// initialize the instance.</param>
		public CheckBoxGlyphInfo(Bitmap combinedGlyphImage) : base(combinedGlyphImage) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="combinedGlyphImage">Combined glyph image used to initialize the instance.</param>
		/// <param name="isReadOnly">True if this instance is read-only, false if not.</param>
		public CheckBoxGlyphInfo(Bitmap combinedGlyphImage, bool isReadOnly) : base(combinedGlyphImage, isReadOnly) {}

		/// <summary>
		/// The number of glyph rows.
		/// </summary>
		protected override int RowCount
		{
			get
			{
				// Unchecked, checked and indeterminate rows.
				return 3;
			}
		}

		#region CheckedDisabled

		/// <summary>
		/// Returns the checked, disabled glyph image, or sets the checked, disabled glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap CheckedDisabled
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.Inactive | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.Inactive | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //CheckedDisabled

		#region CheckedNormal

		/// <summary>
		/// Returns the checked, normal glyph image, or sets the checked, normal glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap CheckedNormal
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //CheckedNormal

		#region CheckedMouseOver

		/// <summary>
		/// Returns the checked, mouse over glyph image, or sets the checked, mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap CheckedMouseOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //CheckedMouseOver

		#region CheckedPressed

		/// <summary>
		/// Returns the checked, presssed glyph image, or sets the checked, pressed glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap CheckedPressed
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //CheckedPressed

		#region CheckedPressedAndOver

		/// <summary>
		/// Returns the checked, pressed and mouse over glyph image, or sets the checked, pressed and mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap CheckedPressedAndOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //CheckedPressedAndOver

		#region UncheckedDisabled

		/// <summary>
		/// Returns the unchecked, disabled glyph image, or sets the unchecked, disabled glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap UncheckedDisabled
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.Inactive);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.Inactive, value);
			}
		}

		#endregion //UncheckedDisabled

		#region UncheckedNormal

		/// <summary>
		/// Returns the unchecked, normal glyph image, or sets the unchecked, normal glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap UncheckedNormal
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.None);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.None, value);
			}
		}

		#endregion //UncheckedNormal

		#region UncheckedMouseOver

		/// <summary>
		/// Returns the unchecked, mouse over glyph image, or sets the unchecked, mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap UncheckedMouseOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseOver);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseOver, value);
			}
		}

		#endregion //UncheckedMouseOver

		#region UncheckedPressed

		/// <summary>
		/// Returns the unchecked, pressed glyph image, or sets the unchecked, pressed glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap UncheckedPressed
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown, value);
			}
		}

		#endregion //UncheckedPressed

		#region UncheckedPressedAndOver

		/// <summary>
		/// Returns the unchecked, pressed and mouse over glyph image, or sets the unchecked, pressed and mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap UncheckedPressedAndOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDownAndOver);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDownAndOver, value);
			}
		}

		#endregion //UncheckedPressedAndOver

		#region IndeterminateDisabled

		/// <summary>
		/// Returns the indeterminate, disabled glyph image, or sets the indeterminate, disabled glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap IndeterminateDisabled
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.Inactive | UIElementButtonState.Indeterminate);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.Inactive | UIElementButtonState.Indeterminate, value);
			}
		}

		#endregion //IndeterminateDisabled

		#region IndeterminateNormal

		/// <summary>
		/// Returns the indeterminate, normal glyph image, or sets the indeterminate, normal glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap IndeterminateNormal
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.Indeterminate);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.Indeterminate, value);
			}
		}

		#endregion //IndeterminateNormal

		#region IndeterminateMouseOver

		/// <summary>
		/// Returns the indeterminate, mouse over glyph image, or sets the indeterminate, mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap IndeterminateMouseOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseOver | UIElementButtonState.Indeterminate);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseOver | UIElementButtonState.Indeterminate, value);
			}
		}

		#endregion //IndeterminateMouseOver

		#region IndeterminatePressed

		/// <summary>
		/// Returns the indeterminate, pressed glyph image, or sets the indeterminate, pressed glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap IndeterminatePressed
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.Indeterminate);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.Indeterminate, value);
			}
		}

		#endregion //IndeterminatePressed

		#region IndeterminatePressedAndOver

		/// <summary>
		/// Returns the indeterminate, pressed and mouse over glyph image, or sets the indeterminate, pressed and mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap IndeterminatePressedAndOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.MouseOver | UIElementButtonState.Indeterminate);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.MouseOver | UIElementButtonState.Indeterminate, value);
			}
		}

		#endregion //IndeterminatePressedAndOver
	}

    /// <summary>
    /// RadioButtonGlyphInfo is used to embed glyphs in RadioButtons.
    /// </summary>
    public class RadioButtonGlyphInfo : GlyphInfoBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public RadioButtonGlyphInfo() : this(null) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="combinedGlyphImage">Combined glyph image used to 
		/// initialize the instance.</param>
		public RadioButtonGlyphInfo(Bitmap combinedGlyphImage) : base(combinedGlyphImage) {}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="combinedGlyphImage">Combined glyph image used to initialize the instance.</param>
		/// <param name="isReadOnly">True if this instance is read-only, false if not.</param>
		public RadioButtonGlyphInfo(Bitmap combinedGlyphImage, bool isReadOnly) : base(combinedGlyphImage, isReadOnly) {}

		/// <summary>
		/// The number of glyph rows.
		/// </summary>
		protected override int RowCount
		{
			get
			{
				// Not selected and selected rows only.
				return 2;
			}
		}

		#region SelectedDisabled

		/// <summary>
		/// Returns the selected, disabled glyph image, or sets the selected, disabled glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap SelectedDisabled
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.Inactive | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.Inactive | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //SelectedDisabled

		#region SelectedNormal

		/// <summary>
		/// Returns the selected, normal glyph image, or sets the selected, normal glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap SelectedNormal
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //SelectedNormal

		#region SelectedMouseOver

		/// <summary>
		/// Returns the selected, mouse over glyph image, or sets the selected, mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap SelectedMouseOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //SelectedMouseOver

		#region SelectedPressed

		/// <summary>
		/// Returns the selected, presssed glyph image, or sets the selected, pressed glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap SelectedPressed
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //SelectedPressed

		#region SelectedPressedAndOver

		/// <summary>
		/// Returns the selected, pressed and mouse over glyph image, or sets the selected, pressed and mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap SelectedPressedAndOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown | UIElementButtonState.MouseOver | UIElementButtonState.StateButtonDown, value);
			}
		}

		#endregion //SelectedPressedAndOver

		#region NotSelectedDisabled

		/// <summary>
		/// Returns the not selected, disabled glyph image, or sets the not selected, disabled glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap NotSelectedDisabled
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.Inactive);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.Inactive, value);
			}
		}

		#endregion //NotSelectedDisabled

		#region NotSelectedNormal

		/// <summary>
		/// Returns the not selected, normal glyph image, or sets the not selected, normal glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap NotSelectedNormal
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.None);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.None, value);
			}
		}

		#endregion //NotSelectedNormal

		#region NotSelectedMouseOver

		/// <summary>
		/// Returns the not selected, mouse over glyph image, or sets the not selected, mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap NotSelectedMouseOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseOver);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseOver, value);
			}
		}

		#endregion //NotSelectedMouseOver

		#region NotSelectedPressed

		/// <summary>
		/// Returns the not selected, pressed glyph image, or sets the not selected, pressed glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap NotSelectedPressed
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDown);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDown, value);
			}
		}

		#endregion //NotSelectedPressed

		#region NotSelectedPressedAndOver

		/// <summary>
		/// Returns the not selected, pressed and mouse over glyph image, or sets the not selected, pressed and mouse over glyph image to the specified image.
		/// </summary>
		/// <exception cref="InvalidOperationException">Throws <see
		/// cref="InvalidOperationException"/> if set and this instance is read-only.</exception>
		/// <exception cref="ArgumentException"> Throws <see cref="ArgumentException"/> if set
		/// and the image is the wrong size.</exception>
		public Bitmap NotSelectedPressedAndOver
		{
			get
			{
				return this.GetGlyphImage(UIElementButtonState.MouseDownAndOver);
			}
			set
			{
				this.SetGlyphImage(UIElementButtonState.MouseDownAndOver, value);
			}
		}

		#endregion //NotSelectedPressedAndOver
    }

}

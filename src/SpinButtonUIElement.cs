#region Using directives

using Infragistics.Win.AppStyling;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Infragistics.Win;
using System.Windows.Forms;

	#endregion Using directives

namespace Infragistics.Win
{
	/// <summary>
	/// UIElement for an up-down button.
	/// </summary>
    public class SpinButtonUIElement : UIElement
    {
		private Orientation			    orientation;
        private int						autoRepeatDelay;
        private int						initialDelay;
		private Infragistics.Win.AppStyling.UIRoleCache roleCache;

		/// <summary>
		/// Creates an instance of the SpinButtonUIElement class with the specified Orientation, parent element, and auto repeat and initial delays.
		/// </summary>
		/// <param name="orientation">The orientation of the control (feedback).</param>
		/// <param name="parent">The parent element.</param>
		/// <param name="autoRepeatDelay">The value used to determine the speed of button repetition.</param>
		/// <param name="initialDelay">The value used to determine the initial delay.</param>
		public SpinButtonUIElement(Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay)
			: this(orientation, parent, autoRepeatDelay, initialDelay, SpinButtonTypes.NextOrPreviousItem)
		{
		}

        private SpinScrollButtonUIElement buttonInc = null;
        private SpinScrollButtonUIElement buttonDec = null;
        private UIElementEventHandler    uiElementEventHandler = null;
		private SpinScrollButtonUIElement buttonPageInc = null;
		private SpinScrollButtonUIElement buttonPageDec = null;
		private SpinScrollButtonUIElement buttonMin = null;
		private SpinScrollButtonUIElement buttonMax = null;
		private SpinButtonTypes spinButtons = SpinButtonTypes.NextOrPreviousItem;

		/// <summary>
		/// Creates a new instance of the SpinButtonUIElement class with the specified Orientation, parent element, auto repeat and initial delays, and SpinButtonTypes flags.
		/// </summary>
		/// <param name="orientation">One of the <see cref="System.Windows.Forms.Orientation"/> enumeration values.</param>
		/// <param name="parent"><see cref="UIElement"/> that is the parent of the spin button element.</param>
		/// <param name="autoRepeatDelay">Used to determine the speed of button repetition.</param>
		/// <param name="initialDelay">The duration of time, in milliseconds, that the button should be
		/// pressed before the first automatic repeat.</param>
		/// <param name="spinButtons">One of the <see cref="SpinButtonTypes"/> enumeration values.</param>
		/// <example title="Determining Orientation">
		/// <code lang="CS" description="This example shows how to determine that the orientation of a vertical
		/// slider is Orientation.Vertical, and that the orientation of a horizontal slider is 
		/// Orientation.Horizontal." title="Usage of Orientation">
		/// bool vert = orientation == Orientation.Vertical ? true : false;
		/// </code>
		/// </example>
		public SpinButtonUIElement(Orientation orientation, UIElement parent, int autoRepeatDelay, int initialDelay, SpinButtonTypes spinButtons)
			: base(parent)
		{
			this.spinButtons = spinButtons;
			this.orientation			= orientation;
			
			this.initialDelay		= initialDelay;
			this.autoRepeatDelay	= autoRepeatDelay;
			this.ResetSpinButtons();
		}


		#region Button Element Properties
		/// <summary>
		/// Returns the increment button element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the increment button element. Returns null if the element is not created or has 
		/// been destroyed.</p>
		/// </remarks>
		protected SpinScrollButtonUIElement IncrementSpinButton
        {
            get
            {
                return buttonInc;
            }
        }

		/// <summary>
		/// Returns the decrement button element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the decrement button element. Returns null if the element is not created or has 
		/// been destroyed.</p>
		/// </remarks>
		protected SpinScrollButtonUIElement DecrementSpinButton
        {
            get
            {
                return buttonDec;
            }
        }

		/// <summary>
		/// Returns the increment page button element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the increment page button element. Returns null if the element is not created or has 
		/// been destroyed.</p>
		/// </remarks>
		protected SpinScrollButtonUIElement IncrementPageSpinButton
        {
            get
            {
                return buttonPageInc;
            }
        }

		/// <summary>
		/// Returns the decrement page button element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the decrement page button element. Returns null if the element is not created or has 
		/// been destroyed.</p>
		/// </remarks>
		protected SpinScrollButtonUIElement DecrementPageSpinButton
        {
            get
            {
                return buttonPageDec;
            }
        }

		/// <summary>
		/// Returns the decrement value to min-value button element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the decrement value to min-value button element. Returns null if the element is not created or has 
		/// been destroyed.</p>
		/// </remarks>
		protected SpinScrollButtonUIElement MinSpinButton
		{
			get
			{
				return buttonMin;
			}
		}

		/// <summary>
		/// Returns the increment value to max-value button element.
		/// </summary>
		/// <remarks>
		/// <p class="body">Returns the increment value to max-value button element. Returns null if the element is not created or has 
		/// been destroyed.</p>
		/// </remarks>
		protected SpinScrollButtonUIElement MaxSpinButton
		{
			get
			{
				return buttonMax;
			}
		}
		#endregion Button Element Properties


		#region Orientation

		/// <summary>
		/// Gets or sets the orientation for the resulting visual element.
		/// </summary>
        public Orientation Orientation
        {
            get { return this.orientation; }
            set
            {
                if (this.orientation == value)
                    return;

				this.orientation = value;

				this.ResetSpinButtons();
            }
        }

		#endregion Orientation

		#region SpinButtonTypes

		/// <summary>
		/// Gets or sets the <see cref="SpinButtonTypes"/> of this element.
		/// </summary>
		public SpinButtonTypes SpinButtonTypes
		{
			get { return this.spinButtons; }
			set
			{
				if (this.spinButtons == value)
					return;

				this.spinButtons = value;

				this.ResetSpinButtons();

				this.DirtyChildElements(!this.IsDrawing);
			}
		}

		#endregion SpinButtonTypes

		#region ResetSpinButtons

		/// <summary>
		/// Resets the buttons based on the value of the SpinButtonType and <see cref="Orientation"/>.
		/// </summary>
        protected void ResetSpinButtons()
        {
			bool vertical = this.Orientation == Orientation.Vertical;

			// Up or Right is treated as the increasing direction and Down or Left as the
			// decreasing one; SpinButtonClick and CanSpin in derived classes rely on this same
			// split.
			ScrollButton firstDirection = vertical ? ScrollButton.Up : ScrollButton.Right;
			ScrollButton lastDirection = vertical ? ScrollButton.Down : ScrollButton.Left;

			// Each flag is handled on its own, so any combination of the three button pairs can
			// exist at once. Buttons whose flag is cleared are released rather than kept hidden.
			if ((this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousItem) != 0)
			{
				this.CreateSpinButtonElement(ref this.buttonInc, firstDirection, SpinButtonTypes.NextOrPreviousItem);
				this.CreateSpinButtonElement(ref this.buttonDec, lastDirection, SpinButtonTypes.NextOrPreviousItem);
			}
			else
			{
				this.DestroySpinButtonElement(ref this.buttonInc);
				this.DestroySpinButtonElement(ref this.buttonDec);
			}

			if ((this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousPage) != 0)
			{
				this.CreateSpinButtonElement(ref this.buttonPageInc, firstDirection, SpinButtonTypes.NextOrPreviousPage);
				this.CreateSpinButtonElement(ref this.buttonPageDec, lastDirection, SpinButtonTypes.NextOrPreviousPage);
			}
			else
			{
				this.DestroySpinButtonElement(ref this.buttonPageInc);
				this.DestroySpinButtonElement(ref this.buttonPageDec);
			}

			if ((this.SpinButtonTypes & SpinButtonTypes.FirstOrLast) != 0)
			{
				// The max button takes the increasing direction and the min button the decreasing
				// one, matching the item and page pairs.
				this.CreateSpinButtonElement(ref this.buttonMax, firstDirection, SpinButtonTypes.FirstOrLast);
				this.CreateSpinButtonElement(ref this.buttonMin, lastDirection, SpinButtonTypes.FirstOrLast);

				// Jumping to the first or last value does not repeat while the button is held,
				// because a second jump would change nothing.
				this.buttonMax.AutoScrollEnabled = false;
				this.buttonMin.AutoScrollEnabled = false;
			}
			else
			{
				this.DestroySpinButtonElement(ref this.buttonMax);
				this.DestroySpinButtonElement(ref this.buttonMin);
			}
        }

		/// <summary>
		/// Creates a new instance of a <see cref="SpinScrollButtonUIElement"/>.
		/// </summary>
		/// <param name="direction">The <see cref="ScrollButton"/> direction of the <see cref="SpinScrollButtonUIElement"/>.</param>
		/// <param name="autoRepeatDelay">The auto repeat delay, in milliseconds.</param>
		/// <param name="initialDelay">The initial repeat delay, in milliseconds.</param>
		/// <param name="buttonType">One of the <see cref="SpinButtonTypes"/> values identifying the type of the button.</param>
		/// <returns>A newly created instance of <see cref="SpinScrollButtonUIElement"/>.</returns>
		protected virtual SpinScrollButtonUIElement CreateSpinScrollButton(ScrollButton direction, int autoRepeatDelay, int initialDelay, SpinButtonTypes buttonType)
		{
			return new SpinScrollButtonUIElement(this, direction, autoRepeatDelay, initialDelay, buttonType);
		}

		#region CreateSpinButtonElement
		/// <summary>
		/// An existing element is reinitialized rather than replaced, so the click handler is
		/// attached only once, when the element is first created.
		/// </summary>
		private void CreateSpinButtonElement(ref SpinScrollButtonUIElement spinButton, ScrollButton direction, SpinButtonTypes spinButtonType)
		{
			if (null == spinButton)
			{
				// Creation goes through the virtual factory so derived elements can supply their
				// own button type.
				spinButton = this.CreateSpinScrollButton(direction, this.autoRepeatDelay, this.initialDelay, spinButtonType);
				spinButton.ElementClick += this.ElementClickHandler;
			}
			else
			{
				spinButton.Initialize(direction, this.autoRepeatDelay, this.initialDelay);
				spinButton.SpinButtonType = spinButtonType;
			}

			// The enabled state is recomputed on every reset because the new direction or type may
			// change what the owner allows.
			spinButton.Enabled = CanSpin(direction, spinButtonType);
		}
		#endregion //CreateSpinButtonElement

		#region DestroySpinButtonElement
		/// <summary>
		/// Detaching uses the same cached delegate that was attached; otherwise the removal would
		/// not match. A released element is also disabled, in case it is still referenced
		/// elsewhere.
		/// </summary>
		private void DestroySpinButtonElement(ref SpinScrollButtonUIElement spinButton)
		{
			if (null == spinButton)
				return;

			spinButton.ElementClick -= this.ElementClickHandler;
			spinButton.Enabled = false;
			spinButton = null;
		}
		#endregion //DestroySpinButtonElement

		#endregion ResetSpinButtons

		#region InitAppearance

		/// <summary>
		/// Initializes the appearance based on a resolution order.
		/// </summary>
		/// <param name="appearance">An instance of <see cref="AppearanceData"/> to have its properties set.</param>
		/// <param name="requestedPropFlags">An <see cref="AppearancePropFlags"/> enum, of the requested props to initialize.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor) &&
				((requestedPropFlags & AppearancePropFlags.BackColor) != 0))
			{
				appearance.BackColor		= SystemColors.Control;
				requestedPropFlags			= requestedPropFlags & ~AppearancePropFlags.BackColor;
			}

			if (!appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor) &&
				((requestedPropFlags & AppearancePropFlags.ForeColor) != 0))
			{
				appearance.ForeColor		= SystemColors.ControlText;
				requestedPropFlags			= requestedPropFlags & ~AppearancePropFlags.ForeColor;
			}

		}

		#endregion InitAppearance

		#region PositionChildElements
		/// <summary>
		/// Positions the up-down buttons and the contained element.
		/// </summary>
		protected override void PositionChildElements()
        {
			// Children are rebuilt from scratch on each layout, so buttons whose flag was cleared
			// simply are not re-added.
			this.ChildElements.Clear();

			Rectangle rect = this.RectInsideBorders;

			// A collapsed area gets no children at all, which leaves both the buttons and the
			// contained element unpositioned.
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			bool showItemArrows = (this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousItem) != 0;
			bool showPageArrows = (this.SpinButtonTypes & SpinButtonTypes.NextOrPreviousPage) != 0;
			bool showMinMaxArrows = (this.SpinButtonTypes & SpinButtonTypes.FirstOrLast) != 0;
			// Buttons always come in pairs, so the count is 0, 2, 4 or 6.
			int arrowCount = 0;

			if (showItemArrows)
				arrowCount += 2;

			if (showPageArrows)
				arrowCount += 2;

			if (showMinMaxArrows)
				arrowCount += 2;

			UIElement element = this.ContainedElement;
			if (arrowCount == 0 && null == element)
				return;

			bool isVertical = this.orientation == Orientation.Vertical;
			// The buttons share the extent along the orientation; across it, each button fills the
			// whole rectangle.
			int buttonExtent = isVertical ? rect.Height : rect.Width;

			int containedElementExtent = 0;
			if (null != element)
			{
				// The contained element is sized first, and the buttons split whatever is left.
				containedElementExtent = this.GetContainedElementExtent(arrowCount, buttonExtent);
			}

			if (arrowCount > 0)
			{
				int extraExtent = buttonExtent - containedElementExtent;
				// Integer division can leave pixels unused by the buttons. For example, 70 pixels
				// across 6 buttons gives 11 each, and the spare 4 pixels stay in the work
				// rectangle for the contained element.
				int elementExtent = extraExtent / arrowCount;
				int remainder = 0;

				Size buttonSize = isVertical
					? new Size(rect.Width, elementExtent)
					: new Size(elementExtent, rect.Height);

				// Pairs are placed from the outside in: min/max outermost, then page, then item,
				// so the contained element ends up in the middle. Vertically the decreasing button
				// of each pair goes to the bottom and the increasing one to the top. Horizontally
				// the decreasing button goes on the left.
				if (showMinMaxArrows)
				{
					this.AddButton(this.buttonMin, isVertical, isVertical == false, ref rect, buttonSize, ref remainder);
					this.AddButton(this.buttonMax, isVertical, isVertical == true, ref rect, buttonSize, ref remainder);
				}

				if (showPageArrows)
				{
					this.AddButton(this.buttonPageDec, isVertical, isVertical == false, ref rect, buttonSize, ref remainder);
					this.AddButton(this.buttonPageInc, isVertical, isVertical == true, ref rect, buttonSize, ref remainder);
				}

				if (showItemArrows)
				{
					this.AddButton(this.buttonDec, isVertical, isVertical == false, ref rect, buttonSize, ref remainder);
					this.AddButton(this.buttonInc, isVertical, isVertical == true, ref rect, buttonSize, ref remainder);
				}
			}

			// The contained element gets whatever rectangle remains after the buttons have taken
			// their share, and is skipped if nothing remains.
			if (element != null && rect.Width > 0 && rect.Height > 0)
			{
				element.Rect = rect;
				this.ChildElements.Add(element);
			}

        }

		#region AddButton
		/// <summary>
		/// Each call carves the button from one end of workRect and shrinks workRect by the same
		/// amount, so the order of calls decides the order on screen.
		/// </summary>
		private void AddButton(SpinScrollButtonUIElement element, bool vertical, bool near, ref Rectangle workRect, Size size, ref int extraExtent)
		{
			if (null == element)
				return;

			Rectangle rect;			
			if (vertical)
			{
				// A button takes one extra pixel while extraExtent is positive, which spreads a
				// remainder across the first buttons placed.
				if (extraExtent > 0)
				{
					size.Height += 1;
					extraExtent--;
				}

				if (near)
				{
					rect = new Rectangle(workRect.Left, workRect.Top, size.Width, size.Height);
					workRect.Y += size.Height;
				}
				else
				{
					// A button at the far end leaves the origin of workRect alone; only the size
					// shrinks.
					rect = new Rectangle(workRect.Left, workRect.Bottom - (size.Height), size.Width, size.Height);
				}
                
				workRect.Height -= size.Height;

            }
			else
			{
				if (extraExtent > 0)
				{
					size.Width += 1;
					extraExtent--;
				}

				if (near)
				{
					rect = new Rectangle(workRect.Left, workRect.Top, size.Width, size.Height);
					workRect.X += size.Width;
				}
				else
					rect = new Rectangle(workRect.Right - (size.Width), workRect.Top, size.Width, size.Height);

				workRect.Width -= size.Width;
			}

			// Enabled state is refreshed on each layout so it follows changes in the owner made
			// since the last click.
			element.Enabled = CanSpin(element.Direction, element.SpinButtonType);
			element.Rect = rect;
			this.ChildElements.Add(element);
		}
		#endregion AddButton

		#endregion PositionChildElements

		#region ElementClickHandler

		/// <summary>
		/// The delegate is created once and cached so that attaching and detaching always use the
		/// same instance.
		/// </summary>
		private UIElementEventHandler ElementClickHandler
		{
			get
			{
				if (null == this.uiElementEventHandler)
					this.uiElementEventHandler = new UIElementEventHandler(this.OnElementClick);

				return this.uiElementEventHandler;
			}
		}

		#endregion ElementClickHandler

		#region OnElementClick
		private void OnElementClick(object sender, UIElementEventArgs e)
		{
			// The click may come from any element, so anything that is not a spin scroll button is
			// ignored.
			SpinScrollButtonUIElement element = e.Element as SpinScrollButtonUIElement;
			if (null == element)
				return;
			
			// Item clicks go through the one-argument overload so overrides of that overload still
			// see them.
			if (element.SpinButtonType == SpinButtonTypes.NextOrPreviousItem)
				this.SpinButtonClick(element.Direction);
			else
				this.SpinButtonClick(element.Direction, element.SpinButtonType);
			
			// When one of the buttons is clicked, update the enabled state of all the buttons.
			if (null != this.buttonDec)
				this.buttonDec.Enabled = CanSpin(this.buttonDec.Direction);
			
			if (null != this.buttonInc)
				this.buttonInc.Enabled = CanSpin(this.buttonInc.Direction);
			
			if (null != this.buttonMax )
				this.buttonMax.Enabled = CanSpin(this.buttonMax.Direction, this.buttonMax.SpinButtonType);
			
			if (null != this.buttonMin)
				this.buttonMin.Enabled = CanSpin(this.buttonMin.Direction, this.buttonMin.SpinButtonType);
			
			if (null != this.buttonPageDec)
				this.buttonPageDec.Enabled = CanSpin(this.buttonPageDec.Direction, this.buttonPageDec.SpinButtonType);
			
			if (null != this.buttonPageInc)
				this.buttonPageInc.Enabled = CanSpin(this.buttonPageInc.Direction, this.buttonPageInc.SpinButtonType);
		}

		/// <summary>
		/// Called when a button element is clicked.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		protected virtual void SpinButtonClick(ScrollButton direction)
		{
			this.SpinButtonClick(direction, SpinButtonTypes.NextOrPreviousItem);
		}

		/// <summary>
		/// Called to determine if a button element can be spun.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		protected virtual bool CanSpin(ScrollButton direction)
		{
			return this.CanSpin(direction, SpinButtonTypes.NextOrPreviousItem);
		}

		/// <summary>
		/// Called when a button element is clicked.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		/// <param name="buttonType">The type of the button.</param>
		protected virtual void SpinButtonClick(ScrollButton direction, SpinButtonTypes buttonType)
		{
		}

		/// <summary>
		/// Called to determine if a button element can be spun.
		/// </summary>
		/// <param name="direction">The direction of the button.</param>
		/// <param name="buttonType">The type of the button.</param>
		protected virtual bool CanSpin(ScrollButton direction, SpinButtonTypes buttonType)
		{
			// By default every button is enabled; derived elements restrict this.
			return true;
		}
		#endregion OnElementClick

		#region ButtonStyle
		/// <summary>
		/// Determines the UI element's button style.
		/// </summary>
		protected internal virtual UIElementButtonStyle ButtonStyle
		{
			get
			{
				return Infragistics.Win.AppStyling.StyleUtilities.GetResolvedButtonStyle(this, UIElementButtonStyle.Default, UIElementButtonStyle.Button);
			}
		}
		#endregion ButtonStyle

		#region DrawThemedSpinButton

		/// <summary>
		/// Draws a themed spin button.
		/// </summary>
		/// <param name="drawParams">Draw parameters used to draw the spin button.</param>
		/// <returns>True if overridden.</returns>
		protected internal virtual bool DrawThemedSpinButton(ref UIElementDrawParams drawParams)
		{
			return this.DrawSpinButton(ref drawParams, true);
		}

		#endregion // DrawThemedSpinButton

		#region DrawSpinButtonForeground

		/// <summary>
		/// Draws the foreground of a spin button.
		/// </summary>
		/// <param name="drawParams">Draw parameters used to draw the spin button foreground.</param>
		/// <returns>True if overridden.</returns>
		protected internal virtual bool DrawSpinButtonForeground(ref UIElementDrawParams drawParams)
		{
			return this.DrawSpinButton(ref drawParams, false);
		}

		#endregion // DrawSpinButtonForeground

		#region DrawSpinButton

		private bool DrawSpinButton(ref UIElementDrawParams drawParams, bool themed)
		{
			SpinScrollButtonUIElement element = drawParams.Element as SpinScrollButtonUIElement;

			if (element == null)
				return false;

			// This offset shifts the arrow image according to the button state, such as pressed.
			Size	   offsetSize  = DrawCache.GetButtonImageOffset( element.ButtonState, this.ButtonStyle, element.ButtonType );
			Point	offset	   = new Point(offsetSize.Width, offsetSize.Height); 			

			Rectangle buttonImgRect	= Rectangle.Empty;

			// The image sheet holds 11 by 11 cells in a single row: item, page, then first/last.
			// The themed set follows after these three cells.
			switch (element.SpinButtonType)
			{
				case SpinButtonTypes.FirstOrLast:	buttonImgRect = new Rectangle( 22, 0, 11, 11 ); break;
				case SpinButtonTypes.NextOrPreviousItem:	buttonImgRect = new Rectangle( 0, 0, 11, 11 ); break;
				case SpinButtonTypes.NextOrPreviousPage:	buttonImgRect = new Rectangle( 11, 0, 11, 11 ); break;
			}

			if ( themed )
				buttonImgRect.X += 33;


			// The images on the sheet face left. Compute the rotation angle.
			float angle = 0;

			// The sheet images point left, so the angle rotates them toward the button's
			// direction.
			switch ( element.Direction )
			{
				case ScrollButton.Up :			angle = 90; break;
				case ScrollButton.Right :   angle = 180; break;
				case ScrollButton.Down :  angle = 270; break;
				case ScrollButton.Left :	angle = 0; break;
			}

			// draw the foreground stuff using the appropriate transform color matrix
			//
			ImageAttributes	imageAttributes	= new ImageAttributes();

			// The sheet's magenta background becomes transparent. Black and lime both map to the
			// arrow color, so a disabled button draws in gray.
			ColorMap backgroundColorMap		= new ColorMap();
			backgroundColorMap.OldColor		= Color.Magenta;
			backgroundColorMap.NewColor		= Color.Transparent;
			ColorMap foreColorMap			= new ColorMap();
			foreColorMap.OldColor			= Color.Black;
			// Use the GrayText color from system if the element is not enabled.
			//
			foreColorMap.NewColor			= element.Enabled ? SystemColors.ControlText : SystemColors.GrayText;
			
			ColorMap thirdColorMap		= new ColorMap();
			thirdColorMap.OldColor		= Color.Lime;
			thirdColorMap.NewColor		= foreColorMap.NewColor;
			
			imageAttributes.SetRemapTable(new ColorMap[] { foreColorMap, backgroundColorMap, thirdColorMap });

			Rectangle rectCenterText = element.Rect;
			Rectangle rectImage = buttonImgRect;
			
			// A button smaller than the 11 pixel image in either dimension returns false, so the
			// caller falls back to its default drawing.
			if (rectImage.Width > rectCenterText.Height)
				return false;

			if (rectImage.Width > rectCenterText.Width)
				return false;

			// If theme drawing fails, this method returns false, so the caller uses its own themed
			// drawing.
			if ( themed )
			{
				bool vertical = element.Direction == ScrollButton.Right || element.Direction == ScrollButton.Left;
				if ( !XPThemes.ScrollBar.DrawScrollThumb( vertical ? Orientation.Horizontal : Orientation.Vertical, 
					ref drawParams, element.Rect, drawParams.InvalidRect, element.ButtonState, false ) )
					return false;
			}

			DrawUtility.AdjustHAlign(HAlign.Center, ref rectImage, rectCenterText);

			DrawUtility.AdjustVAlign(VAlign.Middle, ref rectImage, rectCenterText);

			// Offset the image by the offset computed above for the button state.
			//
			if ( ! offset.IsEmpty )
				rectImage.Offset( offset );

			// The graphics transform is replaced during drawing, and the original is restored in
			// the finally block so later drawing is not rotated.
			Matrix origState = null, state = null;

			try
			{
				// Check if the element's Appearance.Image is set, and if so use that instead.
				//
				Image customImage = drawParams.AppearanceData.Image as Image;
				// An appearance image replaces the sheet image and is drawn without rotation.
				if ( null != customImage )
				{
					drawParams.DrawImage( customImage, rectImage, true, imageAttributes, true );
					return true;
				}

				PointF centerPt;
				// At 180 degrees the center uses float division. Elsewhere, integer division
				// rounds the center down. For an 11 pixel image the center offset is 5.5 at 180
				// degrees and 5 otherwise.
				if ( angle == 180 )
				{
					centerPt = new PointF( rectImage.Left + rectImage.Width / 2f, rectImage.Top + rectImage.Height / 2f );
				}
				else
				{
					centerPt = new PointF( rectImage.Left  + rectImage.Width / 2, rectImage.Top + rectImage.Height / 2 );
				}

				if ( angle != 0 )
				{
					origState		= drawParams.Graphics.Transform;
					state			= new Matrix();

					state.RotateAt( angle, centerPt );
					drawParams.Graphics.Transform = state;
					
				}

				// Now draw the image.
				//
				drawParams.DrawImageResource( "Infragistics.Win.Tabs.ButtonsImages.bmp",
					typeof(SpinButtonUIElement), 
					buttonImgRect, rectImage, imageAttributes );
			}
			finally
			{
				if (null != origState)
					drawParams.Graphics.Transform = origState;

				if (null != origState)
					origState.Dispose();

				if ( null != state )
					state.Dispose();

				if (null != imageAttributes)
					imageAttributes.Dispose();
			}

			return true;
		}

		#endregion // DrawSpinButton

		#region ContainedElement
		/// <summary>
		/// Called to get the element to display in the area that is not taken by the spin buttons.
		/// </summary>
		protected virtual UIElement ContainedElement
		{
			// With no contained element, the buttons take the whole area.
			get { return null; }
		}
		#endregion ContainedElement

		#region GetContainedElementExtent

		/// <summary>
		/// Returns the extent of the contained element. The spin buttons will be evenly shared by the remaining 
		/// area.
		/// </summary>
		/// <param name="buttonCount">The number of spin buttons.</param>
		/// <param name="totalExtent">The total extent available.</param>
		/// <returns>The extent of the contained element.</returns>
		protected virtual int GetContainedElementExtent(int buttonCount, int totalExtent)
		{
			// Zero lets the buttons share the whole extent.
			return 0;
		}

		#endregion // GetContainedElementExtent
    }
}

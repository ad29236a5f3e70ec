using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinToolTip;

namespace Infragistics.Win
{
	/// <summary>
	/// A tool-tip window over a control. It shows its text, or the element an embeddable editor
	/// makes of an owner's value, in the colours of the appearance callback, the application
	/// style and the system's tool-tip colours, in that order.
	/// </summary>
	public class ToolTip : IDisposable
	{
		#region Private Members

		private Control owningControl;
		private ToolTipForm form;
		private string toolTipText = string.Empty;
		private ToolTipDisplayStyle displayStyle = ToolTipDisplayStyle.Default;
		private int leftMargin = 2;
		private int topMargin = 2;
		private int rightMargin = 2;
		private int bottomMargin = 2;
		private int autoPopDelay = 5000;
		private int initialDelay = 500;
		private StringFormat stringFormat = new StringFormat();
		private bool useAppStyling = true;
		private ResolveToolTipAppearanceCallback appearanceResolutionCallback;
		private Timer initialTimer;
		private Timer autoPopTimer;
		private bool applyAutoPopDelay;
		private EmbeddableEditorBase editor;
		private EmbeddableEditorOwnerBase owner;
		private object ownerContext;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Creates a tool tip over the control.
		/// </summary>
		/// <param name="owningControl">The control the tool tip tells about.</param>
		public ToolTip( Control owningControl )
		{
			this.owningControl = owningControl;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// The control the tool tip tells about.
		/// </summary>
		public Control OwningControl
		{
			get { return this.owningControl; }
		}

		/// <summary>
		/// The tool-tip window; null until it is first shown.
		/// </summary>
		public Control Control
		{
			get { return this.form; }
		}

		/// <summary>
		/// The text shown when no editor is given.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set
			{
				this.toolTipText = null != value ? value : string.Empty;

				if ( null != this.form )
					this.form.Invalidate();
			}
		}

		/// <summary>
		/// The style of the window: a balloon tip takes the balloon role of the application style.
		/// </summary>
		public ToolTipDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.displayStyle = value; }
		}

		/// <summary>
		/// The room left of the text, in pixels.
		/// </summary>
		public int LeftMargin
		{
			get { return this.leftMargin; }
			set { this.leftMargin = value; }
		}

		/// <summary>
		/// The room above the text, in pixels.
		/// </summary>
		public int TopMargin
		{
			get { return this.topMargin; }
			set { this.topMargin = value; }
		}

		/// <summary>
		/// The room right of the text, in pixels.
		/// </summary>
		public int RightMargin
		{
			get { return this.rightMargin; }
			set { this.rightMargin = value; }
		}

		/// <summary>
		/// The room below the text, in pixels.
		/// </summary>
		public int BottomMargin
		{
			get { return this.bottomMargin; }
			set { this.bottomMargin = value; }
		}

		/// <summary>
		/// The time the tool tip stays up, in milliseconds; 0 keeps it up until hidden.
		/// </summary>
		public int AutoPopDelay
		{
			get { return this.autoPopDelay; }
			set { this.autoPopDelay = value; }
		}

		/// <summary>
		/// The time from Show to the tool tip appearing, in milliseconds.
		/// </summary>
		public int InitialDelay
		{
			get { return this.initialDelay; }
			set { this.initialDelay = value; }
		}

		/// <summary>
		/// The format the text is measured and drawn with.
		/// </summary>
		public StringFormat StringFormat
		{
			get { return this.stringFormat; }
		}

		/// <summary>
		/// Gets or sets whether the application style's tool-tip role colours the window.
		/// </summary>
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			set { this.useAppStyling = value; }
		}

		/// <summary>
		/// Called first to resolve the appearance of the window.
		/// </summary>
		public ResolveToolTipAppearanceCallback AppearanceResolutionCallback
		{
			get { return this.appearanceResolutionCallback; }
			set { this.appearanceResolutionCallback = value; }
		}

		/// <summary>
		/// Returns true while the window is shown.
		/// </summary>
		public bool IsVisible
		{
			get { return null != this.form && this.form.Visible; }
		}

		#endregion //Properties

		#region Show

		/// <summary>
		/// Shows the text below the mouse pointer, after the initial delay.
		/// </summary>
		public void Show()
		{
			Point location = Cursor.Position;
			location.Y += SystemInformation.CursorSize.Height;
			this.Show( new Rectangle( location, Size.Empty ), true, true, true, Rectangle.Empty, false, true, null, null, null );
		}

		/// <summary>
		/// Shows the text, or the editor's element for the owner's value, in the rectangle (in
		/// screen coordinates), after the initial delay.
		/// </summary>
		/// <param name="toolTipRect">Where the window goes; its size is used where not sized to the content.</param>
		/// <param name="autoSizeWidth">True to size the width to the content.</param>
		/// <param name="autoSizeHeight">True to size the height to the content.</param>
		/// <param name="keepOnScreen">True to move the window inside the screen's working area.</param>
		/// <param name="exclusionRect">A rectangle, in screen coordinates, that the window is to leave clear.</param>
		/// <param name="avoidExclusionRect">True to move the window below the exclusion rectangle where it would cover it.</param>
		/// <param name="applyAutoPopDelay">True to hide the window after <see cref="AutoPopDelay"/>.</param>
		/// <param name="editor">The editor that shows the value; null to show the text.</param>
		/// <param name="owner">The owner of the value.</param>
		/// <param name="ownerContext">Tells the owner which value is meant.</param>
		public void Show( Rectangle toolTipRect, bool autoSizeWidth, bool autoSizeHeight, bool keepOnScreen, Rectangle exclusionRect, bool avoidExclusionRect, bool applyAutoPopDelay, EmbeddableEditorBase editor, EmbeddableEditorOwnerBase owner, object ownerContext )
		{
			this.Hide();

			if ( null == this.form )
				this.form = new ToolTipForm( this );

			this.editor = editor;
			this.owner = owner;
			this.ownerContext = ownerContext;
			this.applyAutoPopDelay = applyAutoPopDelay;

			Size content = this.MeasureContent( autoSizeWidth ? 0 : toolTipRect.Width - this.leftMargin - this.rightMargin - 2 );
			content.Width += this.leftMargin + this.rightMargin + 2;
			content.Height += this.topMargin + this.bottomMargin + 2;

			if ( autoSizeWidth )
				toolTipRect.Width = content.Width;

			if ( autoSizeHeight )
				toolTipRect.Height = content.Height;

			if ( avoidExclusionRect && toolTipRect.IntersectsWith( exclusionRect ) )
				toolTipRect.Y = exclusionRect.Bottom;

			if ( keepOnScreen )
			{
				Rectangle screen = Screen.FromPoint( toolTipRect.Location ).WorkingArea;
				toolTipRect.X = Math.Max( screen.Left, Math.Min( toolTipRect.X, screen.Right - toolTipRect.Width ) );
				toolTipRect.Y = Math.Max( screen.Top, Math.Min( toolTipRect.Y, screen.Bottom - toolTipRect.Height ) );
			}

			this.form.Bounds = toolTipRect;
			this.form.Root.DirtyChildElements();

			if ( this.initialDelay > 0 )
			{
				if ( null == this.initialTimer )
				{
					this.initialTimer = new Timer();
					this.initialTimer.Tick += new EventHandler( this.OnInitialTimerTick );
				}

				this.initialTimer.Interval = this.initialDelay;
				this.initialTimer.Start();
			}
			else
				this.ShowWindow();
		}

		private Size MeasureContent( int maxWidth )
		{
			if ( null != this.editor )
				return this.editor.GetSize( this.owner, this.ownerContext, true, true, false, maxWidth > 0 ? maxWidth : Screen.PrimaryScreen.WorkingArea.Width / 2 );

			using ( Graphics g = this.form.CreateGraphics() )
			using ( Font font = this.CreateFont() )
			{
				SizeF size = g.MeasureString( this.toolTipText, font, maxWidth > 0 ? maxWidth : int.MaxValue, this.stringFormat );
				return new Size( (int)Math.Ceiling( size.Width ), (int)Math.Ceiling( size.Height ) );
			}
		}

		private void OnInitialTimerTick( object sender, EventArgs e )
		{
			this.initialTimer.Stop();
			this.ShowWindow();
		}

		private void ShowWindow()
		{
			this.form.Show();
			this.form.Invalidate();

			if ( this.applyAutoPopDelay && this.autoPopDelay > 0 )
			{
				if ( null == this.autoPopTimer )
				{
					this.autoPopTimer = new Timer();
					this.autoPopTimer.Tick += new EventHandler( this.OnAutoPopTimerTick );
				}

				this.autoPopTimer.Interval = this.autoPopDelay;
				this.autoPopTimer.Start();
			}
		}

		private void OnAutoPopTimerTick( object sender, EventArgs e )
		{
			this.Hide();
		}

		#endregion //Show

		#region Hide

		/// <summary>
		/// Hides the window, and stops a pending show.
		/// </summary>
		public void Hide()
		{
			if ( null != this.initialTimer )
				this.initialTimer.Stop();

			if ( null != this.autoPopTimer )
				this.autoPopTimer.Stop();

			if ( null != this.form && this.form.Visible )
				this.form.Hide();
		}

		#endregion //Hide

		#region Appearance

		private void ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( null != this.appearanceResolutionCallback )
				this.appearanceResolutionCallback( ref appearance, ref requestedProps, this.owningControl );

			IUltraControl ultraControl = this.owningControl as IUltraControl;

			if ( this.useAppStyling && null != ultraControl && null != ultraControl.ComponentRole )
			{
				UIRole role = ultraControl.ComponentRole.GetRole( ToolTipDisplayStyle.BalloonTip == this.displayStyle ? "ToolTipBalloon" : "ToolTip" );

				if ( null != role )
					role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Info;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.ForeColor ) )
			{
				appearance.ForeColor = SystemColors.InfoText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}

			if ( Utilities.ShouldSetAppearanceProperty( ref appearance, ref requestedProps, AppearancePropFlags.BorderColor ) )
			{
				appearance.BorderColor = SystemColors.InfoText;
				requestedProps &= ~AppearancePropFlags.BorderColor;
			}
		}

		private Font CreateFont()
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;
			this.ResolveAppearance( ref appearance, ref requestedProps );

			return this.CreateFont( ref appearance );
		}

		// The font of the resolved appearance on the owning control's font.
		private Font CreateFont( ref AppearanceData appearance )
		{
			Font baseFont = null != this.owningControl ? this.owningControl.Font : SystemFonts.DefaultFont;
			Font font = appearance.CreateFont( baseFont );
			return null != font ? font : (Font)baseFont.Clone();
		}

		#endregion //Appearance

		#region Dispose

		/// <summary>
		/// Hides and releases the window and its timers.
		/// </summary>
		public void Dispose()
		{
			this.Hide();

			if ( null != this.initialTimer )
				this.initialTimer.Dispose();

			if ( null != this.autoPopTimer )
				this.autoPopTimer.Dispose();

			if ( null != this.form )
				this.form.Dispose();

			this.stringFormat.Dispose();
			this.initialTimer = null;
			this.autoPopTimer = null;
			this.form = null;
		}

		#endregion //Dispose

		#region ToolTipForm

		/// <summary>
		/// The borderless window that shows the tool tip without taking the focus.
		/// </summary>
		private class ToolTipForm : Form
		{
			private ToolTipUIElement root;

			internal ToolTipForm( ToolTip toolTip )
			{
				this.FormBorderStyle = FormBorderStyle.None;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.Manual;
				this.TopMost = true;
				this.SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true );
				this.root = new ToolTipUIElement( this, toolTip );
			}

			internal ToolTipUIElement Root
			{
				get { return this.root; }
			}

			protected override bool ShowWithoutActivation
			{
				get { return true; }
			}

			protected override void OnPaint( PaintEventArgs e )
			{
				this.root.Draw( e.Graphics, e.ClipRectangle, false, AlphaBlendMode.Disabled );
			}

			protected override void OnResize( EventArgs e )
			{
				base.OnResize( e );
				this.root.DirtyChildElements();
			}

			protected override void Dispose( bool disposing )
			{
				if ( disposing )
					this.root.Dispose();

				base.Dispose( disposing );
			}
		}

		#endregion //ToolTipForm

		#region ToolTipUIElement

		/// <summary>
		/// The root element of the window: it draws the text, or holds the editor's element.
		/// </summary>
		private class ToolTipUIElement : ControlUIElementBase
		{
			private ToolTip toolTip;
			private EmbeddableUIElementBase editorElement;

			internal ToolTipUIElement( Control control, ToolTip toolTip )
				: base( control, null )
			{
				this.toolTip = toolTip;
			}

			public override UIElementBorderStyle BorderStyle
			{
				get { return UIElementBorderStyle.Solid; }
				set { }
			}

			private Rectangle ContentRect
			{
				get
				{
					Rectangle rect = this.RectInsideBorders;
					rect.X += this.toolTip.leftMargin;
					rect.Y += this.toolTip.topMargin;
					rect.Width -= this.toolTip.leftMargin + this.toolTip.rightMargin;
					rect.Height -= this.toolTip.topMargin + this.toolTip.bottomMargin;
					return rect;
				}
			}

			protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				this.toolTip.ResolveAppearance( ref appearance, ref requestedProps );
				base.InitAppearance( ref appearance, ref requestedProps );
			}

			protected override void PositionChildElements()
			{
				this.ChildElements.Clear();

				if ( null == this.toolTip.editor )
					return;

				this.editorElement = this.toolTip.editor.GetEmbeddableElement( this, this.toolTip.owner, this.toolTip.ownerContext, false, false, false, true, this.editorElement );
				this.editorElement.Rect = this.ContentRect;
				this.ChildElements.Add( this.editorElement );
			}

			protected override void DrawForeground( ref UIElementDrawParams drawParams )
			{
				if ( null != this.toolTip.editor || 0 == this.toolTip.toolTipText.Length )
					return;

				using ( Font font = this.toolTip.CreateFont( ref drawParams.AppearanceData ) )
				using ( SolidBrush brush = new SolidBrush( drawParams.AppearanceData.ForeColor ) )
					drawParams.Graphics.DrawString( this.toolTip.toolTipText, font, brush, this.ContentRect, this.toolTip.stringFormat );
			}

			protected override void OnDispose()
			{
				if ( null != this.editorElement )
					this.editorElement.Dispose();
			}
		}

		#endregion //ToolTipUIElement
	}
}

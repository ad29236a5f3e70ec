/*
 * Main loads a style library when given one as its first argument, then runs one form. The form
 * places a HostControl, a scroll bar, a button that opens a ResizableDropDown, a colour selector,
 * a FormattedHost and a role inspector check box. Next to each of these it places labels or
 * swatches that lambdas, capturing these local controls, update from their events. It also tries
 * to create an InboxControlStyler and reports whether a LicenseException stopped it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Example
{
	/// <summary>
	/// Starts the example: the host's part, one Form that the library's controls are put on.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Starts the example; an optional argument names a style library to load.
		/// </summary>
		[STAThread]
		public static void Main( string[] args )
		{
			// The style library is loaded before the form and its controls are created.
			if ( args.Length > 0 )
				Infragistics.Win.AppStyling.StyleManager.Load( args[ 0 ] );

			Application.EnableVisualStyles();
			Application.Run( new MainForm() );
		}
	}

	/// <summary>
	/// The example's one window.
	/// </summary>
	public class MainForm : Form
	{
		/// <summary>
		/// Counts the CellClicked events raised by the host.
		/// </summary>
		private int clicks = 0;

		public MainForm()
		{
			this.Text = "Example";
			this.ClientSize = new Size( 640, 480 );

			HostControl host = new HostControl();
			host.Bounds = new Rectangle( 8, 8, 420, 48 );
			Label clicked = new Label();
			clicked.Bounds = new Rectangle( 436, 20, 200, 20 );
			clicked.Text = "Cells clicked: 0";
			// Prefix increment, so the first click shows "Cells clicked: 1".
			host.CellClicked += ( sender, e ) => clicked.Text = "Cells clicked: " + ( ++this.clicks );
			Label number = new Label();
			number.Bounds = new Rectangle( 436, 40, 200, 20 );
			number.Text = "Number: 0";
			// The number is read from the host when the event is raised, after Spin has updated
			// it.
			host.NumberChanged += ( sender, e ) => number.Text = "Number: " + host.Number;

			Infragistics.Win.UltraWinScrollBar.UltraScrollBar scrollBar = new Infragistics.Win.UltraWinScrollBar.UltraScrollBar();
			scrollBar.ScrollBarInfo.Orientation = Orientation.Horizontal;
			scrollBar.Bounds = new Rectangle( 8, 72, 300, 17 );
			scrollBar.Initialize( 0, 100, 1, 10 );
			Label scrolled = new Label();
			scrolled.Bounds = new Rectangle( 316, 72, 200, 20 );
			scrolled.Text = "Scroll value: 0";
			scrollBar.ValueChanged += ( sender, e ) => scrolled.Text = "Scroll value: " + scrollBar.Value;

			Button resizable = new Button();
			resizable.Bounds = new Rectangle( 8, 100, 200, 24 );
			resizable.Text = "Resizable drop-down";
			// The edit rectangle is the button's client area, so Open drops a 200 by 96 drop-down
			// under the button (its width is Math.Max( 160, 200 )).
			resizable.Click += ( sender, e ) => ResizableDropDown.Open( resizable, new Rectangle( Point.Empty, resizable.Size ) );

			Infragistics.Win.UltraImageEditor.ColorSelector selector = new Infragistics.Win.UltraImageEditor.ColorSelector();
			selector.Bounds = new Rectangle( 8, 136, 216, 160 );
			Label chosen = new Label();
			chosen.Bounds = new Rectangle( 232, 136, 300, 20 );
			Panel foreSwatch = new Panel();
			foreSwatch.Bounds = new Rectangle( 232, 160, 40, 20 );
			Panel backSwatch = new Panel();
			backSwatch.Bounds = new Rectangle( 280, 160, 40, 20 );
			EventHandler showChosen = ( sender, e ) =>
			{
				chosen.Text = "Fore: " + selector.SelectedForeColor.Name + ", back: " + selector.SelectedBackColor.Name;
				foreSwatch.BackColor = selector.SelectedForeColor;
				backSwatch.BackColor = selector.SelectedBackColor;
			};
			selector.ColorClicked += showChosen;
			// Called once directly so the label and swatches show the starting colours before any
			// click.
			showChosen( selector, EventArgs.Empty );

			FormattedHost formatted = new FormattedHost();
			formatted.Bounds = new Rectangle( 232, 200, 400, 90 );
			Label link = new Label();
			link.Bounds = new Rectangle( 232, 296, 400, 20 );
			link.Text = "Link clicked: none";
			formatted.LinkClicked += ( sender, e ) => link.Text = "Link clicked: " + e.LinkRef;

			CheckBox inspector = new CheckBox();
			inspector.Bounds = new Rectangle( 8, 330, 200, 24 );
			inspector.Text = "Role inspector";
			// Switches a static setting of the RoleSelectionUI, not a setting of this form.
			inspector.CheckedChanged += ( sender, e ) => Infragistics.Win.AppStyling.Runtime.RoleSelectionUI.Enabled = inspector.Checked;
			Label roleSelected = new Label();
			roleSelected.Bounds = new Rectangle( 216, 334, 400, 20 );
			Infragistics.Win.AppStyling.Runtime.RoleSelectionUI.RoleSelected += ( sender, e ) =>
				roleSelected.Text = e.Action + ": " + ( null != e.RoleName ? e.RoleName : e.ComponentRoleName );
			Label licence = new Label();
			licence.Bounds = new Rectangle( 8, 360, 620, 40 );

			try
			{
				// The styler is created and disposed at once to see whether construction throws a
				// LicenseException; no other exception is caught.
				new Infragistics.Win.AppStyling.Runtime.InboxControlStyler().Dispose();
				licence.Text = "InboxControlStyler: created";
			}
			catch ( System.ComponentModel.LicenseException e )
			{
				licence.Text = "InboxControlStyler refused: " + e.Message;
			}

			this.Controls.Add( inspector );
			this.Controls.Add( roleSelected );
			this.Controls.Add( licence );
			this.Controls.Add( host );
			this.Controls.Add( formatted );
			this.Controls.Add( link );
			this.Controls.Add( resizable );
			this.Controls.Add( selector );
			this.Controls.Add( chosen );
			this.Controls.Add( foreSwatch );
			this.Controls.Add( backSwatch );
			this.Controls.Add( clicked );
			this.Controls.Add( number );
			this.Controls.Add( scrollBar );
			this.Controls.Add( scrolled );
		}
	}
}

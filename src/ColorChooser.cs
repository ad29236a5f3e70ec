using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A dialog on which a colour is mixed from its red, green and blue parts, seen in a preview,
	/// and read back through <see cref="Color"/> after OK.
	/// </summary>
	public class ColorChooser : Form
	{
		private NumericUpDown[] parts = new NumericUpDown[ 3 ];
		private Panel preview = new Panel();

		/// <summary>
		/// Creates the dialog.
		/// </summary>
		public ColorChooser()
		{
			this.Text = "Color";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new Size( 220, 132 );

			string[] names = { "Red", "Green", "Blue" };

			for ( int i = 0; i < 3; i++ )
			{
				Label label = new Label();
				label.Text = names[ i ];
				label.Bounds = new Rectangle( 8, 10 + i * 28, 50, 20 );
				this.parts[ i ] = new NumericUpDown();
				this.parts[ i ].Maximum = 255;
				this.parts[ i ].Bounds = new Rectangle( 60, 8 + i * 28, 60, 20 );
				this.parts[ i ].ValueChanged += new EventHandler( this.OnPartChanged );
				this.Controls.Add( label );
				this.Controls.Add( this.parts[ i ] );
			}

			this.preview.Bounds = new Rectangle( 132, 8, 80, 76 );
			this.preview.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add( this.preview );

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Bounds = new Rectangle( 56, 100, 75, 24 );
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Bounds = new Rectangle( 137, 100, 75, 24 );
			this.Controls.Add( ok );
			this.Controls.Add( cancel );
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.OnPartChanged( this, EventArgs.Empty );
		}

		/// <summary>
		/// The colour mixed; setting it sets the three parts.
		/// </summary>
		public Color Color
		{
			get { return Color.FromArgb( (int)this.parts[ 0 ].Value, (int)this.parts[ 1 ].Value, (int)this.parts[ 2 ].Value ); }
			set
			{
				this.parts[ 0 ].Value = value.R;
				this.parts[ 1 ].Value = value.G;
				this.parts[ 2 ].Value = value.B;
			}
		}

		private void OnPartChanged( object sender, EventArgs e )
		{
			this.preview.BackColor = this.Color;
		}
	}
}

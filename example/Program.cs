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
		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run( new MainForm() );
		}
	}

	/// <summary>
	/// The example's one window.
	/// </summary>
	public class MainForm : Form
	{
		public MainForm()
		{
			this.Text = "Example";
			this.ClientSize = new Size( 640, 480 );
		}
	}
}

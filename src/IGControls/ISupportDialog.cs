using System;
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// A dialog that an editor opens by name: it takes its input data, shows, and gives its
	/// result back. The formatted-text dialogs live in another assembly.
	/// </summary>
	public interface ISupportDialog : IDisposable
	{
		/// <summary>Gives the dialog its input data and its settings.</summary>
		void Initialize( Hashtable inputData, object settings );

		/// <summary>Shows the dialog over the owner.</summary>
		DialogResult ShowDialog( IWin32Window owner );

		/// <summary>The data the dialog gives back.</summary>
		Hashtable Result { get; }
	}
}

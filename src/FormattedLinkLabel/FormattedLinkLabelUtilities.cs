#region Using directives

using System;
using System.ComponentModel; 
using Infragistics.Win.UltraWinSpellChecker;
using System.Windows.Forms;
using Infragistics.Shared;
using System.Reflection;
using Infragistics.Win.Design;
using Infragistics.Shared.Serialization;
using System.Reflection.Emit;

#endregion // Using directives

namespace Infragistics.Win.FormattedLinkLabel 
{
	/// <summary>
	/// Event handler delegate for the LinkClicked event of the UltraFormattedLinkLabel
	/// control.
	/// </summary>
	public delegate void LinkClickedEventHandler(
		object sender, 
		LinkClickedEventArgs e);

	/// <summary>
	/// Event handler delegate for the ParseError event of the UltraFormattedLinkLabel
	/// control.
	/// </summary>
	public delegate void ParseErrorEventHandler(
		object sender, 
		ParseErrorEventArgs e);

	#region LinkClickedEventArgs Class

	/// <summary>
	/// Provides data for the LinkClicked event of the UltraFormattedLinkLabel control.
	/// </summary>
	public class LinkClickedEventArgs : System.EventArgs
	{
		#region Private Variables

		/// <summary>
		/// Stays null when the constructor receives null; the event args never substitute a default
		/// for a missing link ref.
		/// </summary>
		string linkRef = null;
		string linkText = null;
		object context = null;
		/// <summary>
		/// Defaults to true so that, unless a handler clears it, a clicked link is recorded as
		/// visited.
		/// </summary>
		bool addToVisitedLinks = true;
		/// <summary>
		/// Defaults to true; a handler sets it to false to suppress opening the link while still
		/// getting the click.
		/// </summary>
		bool openLink = true;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the &lt;LinkClickedEventArgs&gt; class.
		/// </summary>
		public LinkClickedEventArgs(
			string linkRef,
			string linkText,
			object context)
		{
			// Link ref, text and context are fixed at construction; only the two flags are
			// writable by handlers.
			this.linkRef = linkRef;
			this.linkText = linkText;
			this.context = context;
		}

		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Returns the LinkRef portion of the hyperlink that was clicked.
		/// </summary>
		public string LinkRef
		{
			get { return this.linkRef; }
		}

		/// <summary>
		/// Returns the LinkText portion of the hyperlink that was clicked.
		/// </summary>
		public string LinkText
		{
			get { return this.linkText; }
		}

		/// <summary>
		/// Returns the context of the link. Usually this will be the value that
		/// was associated with the &lt;cv= ...&gt; portion of the link tag that
		/// was clicked.
		/// </summary>
		public object Context
		{
			get { return this.context; }
		}

		/// <summary>
		/// Gets / sets whether or not the link will be added to the control's
		/// internal collection of visited links. The default is true.
		/// </summary>
		public bool AddToVisitedLinks 
		{
			get { return this.addToVisitedLinks; }
			set { this.addToVisitedLinks = value; }
		}

		/// <summary>
		/// Gets / sets whether or not the link will be opened. The default is
		/// true. If set to true, and the &lt;ld= ...&gt; portion of the link tag
		/// contains something valid then it will be opened. For example, if the
		/// ld portion is a url, and OpenLink is set to true, then the
		/// url will be opened in the default browser.
		/// </summary>
		public bool OpenLink 
		{
			get { return this.openLink; }
			set { this.openLink = value;}
		} 

		#endregion // Public Properties
	}

	#endregion // LinkClickedEventArgs Class

	#region ParseErrorEventArgs Class

	/// <summary>
	/// Provides data for the ParseError event of the UltraFormattedLinkLabel control.
	/// </summary>
	public class ParseErrorEventArgs : System.EventArgs
	{
		#region Private Variables

		/// <summary>
		/// Value is writable so a handler can supply a corrected value for the parse to retry with.
		/// </summary>
		private object value = null;
		/// <summary>
		/// Starts at Auto even before the constructor runs; the constructor then overwrites it
		/// without the enum check done by the property setter.
		/// </summary>
		private TreatValueAs treatValueAs = TreatValueAs.Auto;
		/// <summary>
		/// May be null when the error was not caused by an exception.
		/// </summary>
		private System.Exception exception = null;
		private object context = null;

		#endregion // Private Variables

		#region Constructor

		/// <summary>
		/// Creates a new instance of the &lt;ParseErrorEventArgs&gt; class.
		/// </summary>
		public ParseErrorEventArgs(object value,
			TreatValueAs treatValueAs, System.Exception exception, object context)
		{
			// The constructor stores treatValueAs unchecked; only later assignments through the
			// property are validated.
			this.value = value;
			this.treatValueAs = treatValueAs;
			this.exception = exception;
			this.context = context;
		}

		#endregion // Constructor

		#region Public Properties

		/// <summary>
		/// Returns the underlying exception (if any) that led to the error being
		/// raised. May be null (Nothing in VB).
		/// </summary>
		public System.Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// Gets / sets the formatted text value value that either failed
		/// to be parsed or completed unsuccessfully (example, if you send in
		/// unformatted text, and the Parse method requests this event handler
		/// to retry the parse using TreatValeAs.FormattedText, that will be
		/// the resulting value).
		/// </summary>
		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Gets / sets how the parse operation should treat the Value property.
		/// The default is &lt;see cref="TreatValueAs.Auto"/&gt; but you can
		/// set it to &lt;see cref="TreatValueAs.FormattedText"/&gt; or &lt;see
		/// cref="TreatValueAs.UnformattedText"/&gt; to force the Parse method
		/// to parse the specified option.
		/// </summary>
		public TreatValueAs TreatValueAs
		{
			get { return this.treatValueAs; }
			set 
			{ 
				// Rejects integer casts that are not named members of TreatValueAs, so a handler
				// cannot request an undefined parse mode.
				if (!Enum.IsDefined(typeof(TreatValueAs), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("TreatValueAs", (int)value, typeof(TreatValueAs));
				this.treatValueAs = value; 
			}
		}

		/// <summary>
		/// Returns an optional context that is useful in the event handler. 
		/// For example, if the parse error came from setting a property, this
		/// could be the propery that threw the parse error.
		/// </summary>
		public object Context
		{
			get { return this.context; }
		}

		#endregion // Public Properties
	}

	#endregion // ParseErrorEventArgs Class

	#region EditStateChangedEventArgs

	/// <summary>
	/// Provides data for the EditStateChanged event of the
	/// UltraFormattedLinkLabel control.
	/// </summary>
	public class EditStateChangedEventArgs : System.EventArgs
	{
	}

	#endregion EditStateChangedEventArgs
}

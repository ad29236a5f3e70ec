using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The state of a style library being written.
	/// </summary>
	internal class StyleSaveInfo
	{
		private XmlTextWriter writer;
		private bool saveEmptyElements;
		private StyleLibraryCategories options;

		internal StyleSaveInfo( XmlTextWriter writer, bool saveEmptyElements, StyleLibraryCategories options )
		{
			this.writer = writer;
			this.saveEmptyElements = saveEmptyElements;
			this.options = options;
		}

		/// <summary>The writer.</summary>
		internal XmlWriter Writer
		{
			get { return this.writer; }
		}

		/// <summary>True to write items that hold nothing.</summary>
		internal bool SaveEmptyElements
		{
			get { return this.saveEmptyElements; }
		}

		/// <summary>The parts of the library written.</summary>
		internal StyleLibraryCategories Options
		{
			get { return this.options; }
		}

		/// <summary>Returns true if the given part of the library is written.</summary>
		internal bool ShouldSave( StyleLibraryCategories category )
		{
			return 0 != ( this.options & category );
		}
	}
}

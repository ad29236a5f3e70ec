using System.Collections;
using System.Drawing;

namespace Infragistics.Shared
{
	/// <summary>
	/// A list of colours, read by index or enumerated; the derived collections decide how it is
	/// filled.
	/// </summary>
	public abstract class ColorsCollectionBase : IEnumerable
	{
		private ArrayList colors = new ArrayList();

		/// <summary>
		/// The colours, for the derived collections to fill.
		/// </summary>
		protected ArrayList List
		{
			get { return this.colors; }
		}

		/// <summary>
		/// The number of colours.
		/// </summary>
		public int Count
		{
			get { return this.colors.Count; }
		}

		/// <summary>
		/// The colour at the index.
		/// </summary>
		public Color this[ int index ]
		{
			get { return (Color)this.colors[ index ]; }
		}

		/// <summary>
		/// Returns an enumerator of the colours.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.colors.GetEnumerator();
		}
	}
}

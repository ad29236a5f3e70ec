using System.Collections;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Caches the pens that elements draw with.
	/// </summary>
	public sealed class DrawCache
	{
		#region PenType

		/// <summary>
		/// The kinds of pen the cache hands out.
		/// </summary>
		public enum PenType
		{
			/// <summary>A solid one-pixel pen.</summary>
			Solid,
		}

		#endregion //PenType

		private static readonly Hashtable pens = new Hashtable();

		private DrawCache()
		{
		}

		/// <summary>
		/// Returns the cached pen of the given kind and color. The pen is shared: callers must not
		/// dispose or change it.
		/// </summary>
		internal static Pen GetPen( PenType penType, Color color )
		{
			lock ( pens )
			{
				string key = penType.ToString() + color.ToArgb().ToString();
				Pen pen = pens[ key ] as Pen;

				if ( null == pen )
				{
					pen = new Pen( color );
					pens[ key ] = pen;
				}

				return pen;
			}
		}
	}
}

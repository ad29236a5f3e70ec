/*
 * Records a floating block item together with its placement rectangle and its float side. It can
 * shift the rectangle and the item's element horizontally together. A nested comparer orders these
 * records by the bottom edge of their rectangles.
 */
namespace Infragistics.Win.FormattedLinkLabel 
{
	using System;
	using System.Collections;
	using System.Drawing;
	
	/// <summary>
	/// Helper class for the FormattedTextDocument
	/// </summary>
	internal class FloatingObjectInfo
	{
		private BlockItem item = null;
		internal Rectangle rect = Rectangle.Empty;
		private FloatType floatType = FloatType.Default;

		/// <summary>
		/// Creates a new FloatingObjectInfo
		/// </summary>
		internal FloatingObjectInfo(BlockItem item)
		{
			this.item = item;
			// An item without a style floats left, so the Default value is replaced here.
			this.floatType = item.Node.HasStyle ? item.Node.Style.FloatType : FloatType.Left;
		}

		internal FloatType FloatTyle 
		{
			get { return this.floatType; }
		}

		internal BlockItem Item 
		{
			get { return this.item; }
		}

		/// <summary>
		/// The element is moved by the same delta as the rectangle, so the two stay aligned.
		/// </summary>
		internal void OffsetHorizontally(int delta)
		{
			this.rect.X += delta;
			if(this.item.Elem != null)
			{
				this.item.Elem.Offset(delta, 0, true);
			}
		}

		internal class FloatingObjectBottomComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				FloatingObjectInfo fields = (FloatingObjectInfo)x;
				FloatingObjectInfo fields1 = (FloatingObjectInfo)y;
				// Sorts in ascending order of bottom edge, so bottoms of 40 and 25 sort as 25, 40.
				return fields.rect.Bottom.CompareTo(fields1.rect.Bottom);
			}
		}
	}
}

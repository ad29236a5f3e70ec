/*
 * Adapts a formatted text editor to the spell checker, which works on a plain string. In the
 * editor's caret-position space, formatting nodes can sit between characters and an image takes a
 * position. VerifyCache builds that string from the visible content, along with two arrays that
 * translate raw string indexes to caret positions and back. It rebuilds them only when the caret
 * cache version changes. Each index-based member maps through MapToRaw or MapToCaret and then
 * delegates to the edit info. The geometry queries all go through GetCharRect.
 */
using System;
using System.Drawing;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Target class for the spell checker.
	/// </summary>
	internal class SpellCheckerTarget : ISpellCheckTarget
	{
		private FormattedTextEditInfo editInfo;
		/// <summary>
		/// Backing delegates for the events below, whose add and remove accessors are synchronized
		/// on this instance.
		/// </summary>
		private System.EventHandler controlPaintHandler;
		private ScrolledEventHandler scrolledHandler;
		private System.EventHandler textChangedHandler;
		// The array index is the "caret" position. Its value is the corresponding
		// "raw" text position. The array's length is the count of caret positions
		// (the max caret position value + 1).
		int[] m_mapToRaw = null;
		// The array index is the "raw" text position. Its value is the corresponding
		// "caret" position. The array's length is the count of (raw text + 1).
		int[] m_mapToCaret = null;
		// This is the result of concatenating all the visible raw text chunks.
		string m_text = null;

		// Cached values that determine if the array and string cache needs to be
		// rebuilt.
		int verifiedVersion = -1;

		internal SpellCheckerTarget(FormattedTextEditInfo editInfo)
		{
			Utilities.VerifyNonNull(editInfo);
			this.editInfo = editInfo;
		}

		/// <summary>
		/// Replaces each gap entry with the nearest earlier non-gap value, or with initialFillValue
		/// for leading gaps; e.g. [-1, 3, -1, -1, 5] with gap -1 and initial 0 becomes [0, 3, 3, 3,
		/// 5].
		/// </summary>
		private void FillGaps(int[] arr, int gapIndicatorValue, int initialFillValue)
		{
			int lastValue = initialFillValue;
			for (int i = 0; i < arr.Length; i++)
			{
				int value = arr[i];
				if (value == gapIndicatorValue)
					arr[i] = lastValue;
				else
					lastValue = value;
			}
		}

		private void VerifyCache()
		{
			FormattedTextEditInfo editInfo = this.editInfo;
			// A matching version means the text and both maps still describe the current content,
			// so nothing is rebuilt.
			int editInfoVersion = editInfo.CaretInfoCache.VerifyCache();

			if (this.verifiedVersion == editInfoVersion)
				return;
			this.verifiedVersion = editInfoVersion;

			// One slot per caret position, with -1 marking positions not yet mapped to a raw
			// character.
			int[] rawArr = new int[1 + editInfo.MaxCaretPosition];
            FormattedTextUtils.Initialize(rawArr, -1);
			int currRawIndex = 0;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Text nodes add their text, line breaks add the newline string, and non-formatting
			// nodes with prefix caret positions add one space; formatting nodes add nothing to the
			// raw text.
			foreach (NodeBase node in editInfo.RootNode.TrivialDescendantNodes)
			{
				string chars = null;
				if (node is NodeText)
				{
					NodeText nodeText = node as NodeText;
					chars = nodeText.Text;
				}
				else if (node is NodeBreakLine)
					chars = Parser.NEW_LINE;
				else if (!node.IsFormattingNode && node.PrefixCaretPositionCount > 0)
					chars = " "; // eg. <img ...>

				if (chars != null)
				{
					sb.Append(chars);
					int nodeCaretStartPos = editInfo.GetNodeCaretStartPosition(node);
					for (int i = 0; i < chars.Length; i++)
					{
						// Characters get consecutive raw indexes starting at the node's caret
						// start; e.g. "ab" at caret 3 with currRawIndex 5 sets rawArr[3]=5 and
						// rawArr[4]=6.
						rawArr[nodeCaretStartPos + i] = currRawIndex++;
					}
				}
			}

			// Map the caret position that follows the last mapped character to
			// the end of the raw text, if there is room for it.
			{
				int raw_caretPosCount = rawArr.Length;
				// The last mapped caret position is found by scanning backwards, and the slot
				// after it gets the next raw index, so the caret after the final character maps to
				// the end of the text.
				for (int i = raw_caretPosCount - 1; i >= 0; i--)
				{
					if (rawArr[i] >= 0)
					{
						if (i + 1 >= raw_caretPosCount)
							break;
						rawArr[i + 1] = 1 + rawArr[i];
						break;
					}
				}
			}

			// Unmapped caret positions, such as those inside formatting nodes, take the raw index
			// of the previous mapped position, and leading ones take 0.
			FillGaps(rawArr, -1, 0);

			int maxMappedRawIdx = FormattedTextUtils.GetMinMax(rawArr, false, 1);
			int[] caretArr = new int[1 + maxMappedRawIdx];
            FormattedTextUtils.Initialize(caretArr, -1);
			int caretPosCount = rawArr.Length;
			// Caret positions are scanned in ascending order, so a raw index shared by several
			// caret positions after gap filling maps back to the earliest of them.
			for (int i = 0; i < caretPosCount; i++)
			{
				int rawIdx = rawArr[i];
				if (caretArr[rawIdx] < 0)
					caretArr[rawIdx] = i;
			}

			FillGaps(caretArr, -1, 0);

			this.m_text = sb.ToString();
			this.m_mapToCaret = caretArr;
			this.m_mapToRaw = rawArr;
		}

        /// <summary>
        /// Returns the smallest absolute caret position among elements passing the viewport filter,
        /// computed as each element's range start plus its node's caret start. It optionally counts
        /// only text elements, and returns 0 when none qualifies.
        /// </summary>
        internal int GetFirstVisibleCaretPosition( bool onlyTextCaretPositions )
		{
			System.Collections.IEnumerable visibleElems =
				new FormattedTextUtils.MeetsCriteriaEnumerable(
					this.editInfo.ElemsWithCaretRanges, 
					new FormattedTextEditInfo.FilterVerticallyConainedElements(this.editInfo.ViewPort, true)
					);

			PositionElementsCache cache = this.editInfo.CreatePositionElementsCache();
			try
			{
				int result = -1;
				foreach (SectionUIElement elem in visibleElems)
				{
					if (
						!onlyTextCaretPositions 
						||
						elem is TextSectionUIElement
					)
					{
						int caretTextPos = elem.CaretRange.Start + this.editInfo.GetNodeCaretStartPosition(elem.Node);
						if (caretTextPos >= 0)
						{
							if (result < 0 || caretTextPos < result)
								result = caretTextPos;
						}
					}
				}

				// A result still at -1, meaning no element qualified, becomes 0.
				return Math.Max(0, result);
			}
			finally
			{
				cache.Dispose();
			}
		}

		/// <summary>
		/// Converts a caret position to a raw text index.
		/// </summary>
		private int MapToRaw(int caretPos)
		{
			this.VerifyCache();

			// Out-of-range positions are clamped to the array ends; e.g. caret 50 with a 10-entry
			// map reads index 9.
			caretPos = Math.Max(0, Math.Min(caretPos, this.m_mapToRaw.Length - 1));
			return this.m_mapToRaw[caretPos];
		}

		/// <summary>
		/// Converts a raw text index to a caret position.
		/// </summary>
		private int MapToCaret(int rawTextIndex)
		{
			this.VerifyCache();

			rawTextIndex = Math.Max(0, Math.Min(rawTextIndex, this.m_mapToCaret.Length - 1));
			return this.m_mapToCaret[rawTextIndex];
		}

		#region ISpellCheckTarget Members

		public string Text
		{
			get
			{
				this.VerifyCache();
				return this.m_text;
			}
		}

		/// <summary>
		/// Maps the raw index to a caret position, finds its element, and measures one caret
		/// position of selection there in the element's coordinate frame. It returns
		/// Rectangle.Empty with a zero baseline when no element holds the position or the position
		/// precedes the element's node.
		/// </summary>
		private Rectangle GetCharRect(int characterPosition, out int textBaseLine)
		{
			textBaseLine = 0;
			Rectangle result = Rectangle.Empty;
			int caretPos = this.MapToCaret(characterPosition);
			SectionUIElement elem = this.editInfo.GetElementContainingCaretPosition(caretPos, false);
			if (elem != null && elem.Node != null)
			{
				PositionElementsCache cache = this.editInfo.CreatePositionElementsCache();
				Font nodeFont = null;
				bool disposeNodeFont=false;
				try
				{
					// Converts the absolute caret position into one relative to the element's
					// node, which GetSelectionRect expects.
					caretPos -= this.editInfo.GetNodeCaretStartPosition(elem.Node);
					if (caretPos < 0)
						// This character position is not visible, return an empty rectangle.
						return result;
					FormattedTextEditInfo.Range caretRange = new FormattedTextEditInfo.Range(caretPos, 1);
					result = elem.GetSelectionRect(cache, caretRange);
					// The selection rectangle is relative to the element, so it is shifted by the
					// element's location.
					result.Offset(elem.Rect.Location);

					PositionElementsInfo pos_elms_info = new PositionElementsInfo(cache, null);
					nodeFont = cache.GetFont(elem.Node, out disposeNodeFont);

					int descent, height, maxHeight;
					NodeText.TextLayoutInfo.GetDescentAndHeight(
						ref pos_elms_info,
						nodeFont,
						out descent, out height, out maxHeight);

					// Baseline is measured from the top of the character rectangle: rectangle
					// height minus the font's descent.
					textBaseLine = result.Height - descent;
				}
				finally
				{
					// The font is disposed only when the cache reports it was created for this
					// call.
					if(nodeFont!=null)
					{
						if(disposeNodeFont)
							nodeFont.Dispose();
					}
					cache.Dispose();
				}
			}
			return result;
		}

		/// <summary>
		/// Each geometry query repeats the full GetCharRect lookup and uses only part of its
		/// result.
		/// </summary>
		public int GetBaselineOffsetAtCharIndex(int characterPosition)
		{
			int baseLine;
			this.GetCharRect(characterPosition, out baseLine);
			return baseLine;
		}

		public int GetCharWidth(int characterPosition)
		{
			int baseLine;
			return this.GetCharRect(characterPosition, out baseLine).Width;
		}

		public Point GetPointFromCharIndex(int characterPosition)
		{
			int baseLine;
			return this.GetCharRect(characterPosition, out baseLine).Location;
		}

		public int GetCharIndexFromPoint(Point location)
		{
			// The mouse location resolves to a caret position, which is then translated into the
			// raw text.
			return this.MapToRaw( this.editInfo.GetCaretPositionFromMouseLocation(location) );
		}

		public int GetFirstVisibleCharIndex()
		{
			return this.MapToRaw( this.GetFirstVisibleCaretPosition(true) );
		}

		public event System.EventHandler ControlPaint
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{ this.controlPaintHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{ this.controlPaintHandler -= value; }
		}

		public event ScrolledEventHandler Scrolled
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{ this.scrolledHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{ this.scrolledHandler -= value; }
		}

		public event System.EventHandler TextChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{ this.textChangedHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{ this.textChangedHandler -= value; }
		}

		internal void RaiseScrolled(bool horizontal, bool scrollEnded)
		{
			ScrolledEventArgs args = new ScrolledEventArgs(
				horizontal ? System.Windows.Forms.Orientation.Horizontal : System.Windows.Forms.Orientation.Vertical,
				scrollEnded);
			// Scrolled handlers receive a null sender, whereas TextChanged passes this target.
			if (this.scrolledHandler != null)
				this.scrolledHandler(null, args);
		}

		internal void RaiseTextChanged()
		{
			if (this.textChangedHandler != null)
				this.textChangedHandler(this, EventArgs.Empty);
		}

		#endregion // ISpellCheckTarget Members

		#region ISpellCheckTargetActions Members

		public void BeginUpdate()
		{
			// BeginUpdate and EndUpdate open and close an atomic operation on the edit info, and
			// IsUpdating reports that same state.
			this.editInfo.BeginAtomicOperation(true);
		}

		public void EndUpdate()
		{
			this.editInfo.EndAtomicOperation( true );
		}

		public void EnsureCharacterInView(int characterPosition)
		{
			this.editInfo.ScrollCaretPositionIntoView(
					this.MapToCaret(characterPosition)
				);
		}

		public void Replace(int startIndex, int length, string newText)
		{
			// Both ends are mapped separately, so the caret-space length also covers formatting
			// positions inside the range; e.g. raw 2 and 5 mapping to caret 2 and 7 gives Range(2,
			// 5).
			int start = this.MapToCaret(startIndex);
			int newLength = this.MapToCaret(startIndex + length) - start;
			this.editInfo.ReplaceWith(
					new FormattedTextEditInfo.Range(start, newLength),
					newText
				);
		}

		public void Undo()
		{
			this.editInfo.PerformAction( FormattedLinkEditorAction.Undo );
		}

		public bool CanUndo
		{
			get
			{
				return this.editInfo.CanPerformAction(
					FormattedLinkEditorAction.Undo
					);
			}
		}

		#endregion // ISpellCheckTargetActions Members

		#region ISpellCheckTargetProperties Members

		public System.Windows.Forms.Control Control
		{
			get { return this.editInfo.FormattedTextElem.Control; }
		}

		public bool IsUpdating
		{
			get { return this.editInfo.AtomicOperationInProgress; }
		}

		public Point Offset
		{
			get { return this.editInfo.FormattedTextElem.Rect.Location; }
		}

		public string SelectedText
		{
			get
			{
				return this.editInfo.GetSelectedValueAsString(true);
			}
			set
			{
				this.editInfo.ReplaceSelectionWith(value);
			}
		}

		public int SelectionLength
		{
			get
			{
				// Measuring between mapped endpoints excludes caret positions that contribute no
				// raw characters.
				int startRaw = this.MapToRaw(this.editInfo.SelectionStart);
				int endRaw = this.MapToRaw(this.editInfo.SelectionStart + this.editInfo.SelectionLength);
				return endRaw - startRaw;
			}
			set
			{
				int rawStart = this.MapToRaw(this.editInfo.SelectionStart);
				// The new end is computed in raw space from the mapped start and converted back,
				// leaving the caret-space start unchanged.
				int rawEnd = rawStart + value;
				this.editInfo.SelectionLength = this.MapToCaret(rawEnd) - this.editInfo.SelectionStart;
			}
		}

		public int SelectionStart
		{
			get 
			{
				return this.MapToRaw(this.editInfo.SelectionStart);
			}
			set
			{
				// Only the start moves here; the existing caret-space length is not recalculated.
				this.editInfo.SelectionStart = this.MapToCaret(value);
			}
		}

		public Size Size
		{
			get { return this.editInfo.FormattedTextElem.Rect.Size; }
		}

		public bool DrawsErrors
		{
			get { return true; }
		}

		#endregion ISpellCheckTargetProperties Members
	}
}

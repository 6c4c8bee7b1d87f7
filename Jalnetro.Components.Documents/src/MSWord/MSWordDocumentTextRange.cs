/*
 * Wraps a Word range so shared document code can read its text, move its end points by characters,
 * words, sentences or paragraphs, select it and highlight it. Most methods change the wrapped
 * range in place or drive the application's Selection, so later reads see the moved range. Before
 * a background or font colour is applied, the colours already in the range are recorded as spans
 * of character positions, held in the two small classes at the end. RemoveRangeHighlight then
 * clears what was applied, paints the saved spans back through the Selection and collapses the
 * range to its start. The applied flags pair each highlight with its removal.
 */
using System;
using System.Collections;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;
using Jalnetro.Components.Documents.API;
using Word=Microsoft.Office.Interop.Word;

namespace Jalnetro.Components.Documents.MSWord
{
	internal class MSWordDocumentTextRange : IDocumentTextRange<Word.Range>, ITextRangeLanguageProvider, IHighlightWordBySystemSelection, IHighlightRangeBySystemSelection, IHighlightRangeByBackgroundColor, IHighlightRangebyFontColor
	{
		private Word.Range _range;
		/// <summary>
		/// Holds the word range last selected by HighlightWordBySystemSelection; it is a copy, so
		/// _range itself is not moved.
		/// </summary>
		private Word.Range _highlightWordRange;
		/// <summary>
		/// Set when a background or font colour is applied, so RemoveRangeHighlight clears and
		/// restores only what this object changed.
		/// </summary>
		private bool  _rangeColorApplied;
		private bool  _rangeFontColorApplied;
		/// <summary>
		/// Saved spans of earlier formatting; null means nothing is saved, and each restore sets
		/// the list back to null.
		/// </summary>
		private ArrayList _existingHighlights;
		private ArrayList _existingFontColors;
		private Word.Range _rangeFormatted;

		public MSWordDocumentTextRange(Word.Range range)
		{
			_range = range;
			// With these settings Text returns field results rather than field codes, and hidden
			// text is included.
			_range.TextRetrievalMode.IncludeFieldCodes = false;
			_range.TextRetrievalMode.IncludeHiddenText = true;
		}

		public Word.Range TextRange
		{
			get { return _range; }
		}

		public bool AreStartAndEndPointsAtSamePosition()
		{
			return (_range.Start == _range.End);
		}

		public IDocumentTextRange<Word.Range> Duplicate()
		{
			return new MSWordDocumentTextRange(_range.Duplicate);
		}

		public string GetText()
		{
			// A null Text passes through as null; otherwise character 7 is trimmed from the end,
			// so "ab" followed by two of them becomes "ab".
			string returnText = _range.Text;
			returnText = returnText?.TrimEnd(new char[] { (char)7 });
			// Marks still inside the text after trimming are removed wherever they stand.
			if (returnText?.IndexOf((char)7)>=0)
			{
				returnText = returnText.Replace(((char)7).ToString(),"");
			}
			return returnText;
		}

		public IDocumentTextRange<Word.Range> ExpandToParagraph()
		{
			object wdUnits = Word.WdUnits.wdParagraph;
			// The range itself is expanded, and the returned wrapper holds the same Range object,
			// so moving either one moves both.
			_range.Expand(ref wdUnits); 
			return new MSWordDocumentTextRange(_range);
		}

		public bool IsAtStartOfDocument()
		{
			// Compares with the first paragraph's start, so a range that begins anywhere later in
			// that paragraph is not at the start.
			return (_range.Start == _range.Document.Paragraphs.First.Range.Start);
		}

		public bool IsAtEndOfDocument()
		{
			// The document end is read by widening a Range taken from the selection to its whole
			// story; only an exact match of ends counts.
			Word.Range selection = _range.Application.Selection.Range;
			selection.WholeStory(); 
			int documentEnd = selection.End;
			return (_range.End == documentEnd);
		}

		public void MoveEndPointByCharacter(DocumentTextRangeEndPoint rangeEndPoint, int count)
		{
			// A positive count moves the chosen end point toward the document end and a negative
			// count moves it back, one character per unit.
			if (rangeEndPoint == DocumentTextRangeEndPoint.Start)
			{
				object wdUnits = Word.WdUnits.wdCharacter;
				object number = count;
				_range.MoveStart(ref wdUnits, ref number);
			}
			else
			{
				object wdUnits = Word.WdUnits.wdCharacter;
				object number = count;
				_range.MoveEnd(ref wdUnits, ref number);
			}
		}

		public bool MoveToNextParagraph()
		{
			// The paragraph's start is kept so callers can tell whether the move did anything; at
			// the last paragraph the range ends up on it again and false is returned.
			object wdUnits = Word.WdUnits.wdParagraph;
			_range.Expand(ref wdUnits);
			Word.Range previousRange = _range.Duplicate;
			// Collapsing to the end, then moving the end and the start forward by one, puts an
			// empty range inside the next paragraph; for a paragraph spanning 0–10 it becomes
			// 11–11 before it is expanded.
			_range.SetRange(_range.End, _range.End);
			object characterUnits = Word.WdUnits.wdCharacter;
			object number = 1;
			_range.MoveEnd(ref characterUnits, ref number);
			number = 1;
			_range.MoveStart(ref characterUnits, ref number);
			_range.Expand(ref wdUnits);
			return (previousRange.Start != _range.Start);
		}

		public bool MoveToPreviousParagraph()
		{
			object wdUnits = Word.WdUnits.wdParagraph;
			_range.Expand(ref wdUnits);
			Word.Range previousRange = _range.Duplicate;
			object start = Word.WdCollapseDirection.wdCollapseStart;
			// Collapsed to its start, the range steps back one character into the previous
			// paragraph before expanding.
			_range.Collapse(ref start);
			object characterUnits = Word.WdUnits.wdCharacter;
			object number = -1;
			_range.MoveStart(ref characterUnits, ref number);
			number = -1;
			_range.MoveEnd(ref characterUnits, ref number);
			_range.Expand(ref wdUnits);
			// At the first paragraph the moves cannot go before it, so expansion gives the same
			// paragraph back and the result is false.
			return (previousRange.Start != _range.Start);
		}

		public void SetCaratAtStart()
		{
			object start = Word.WdCollapseDirection.wdCollapseStart;
			// Collapsing puts the caret at the start of the range, and Select makes it the visible
			// insertion point.
			_range.Collapse(ref start);
			_range.Select();
		}

		public void SetEndPoint(DocumentTextRangeEndPoint rangeEndPoint, IDocumentTextRange<Word.Range> referenceRange, DocumentTextRangeEndPoint referenceRangeEndPoint)
		{
			// Copies one end point of the reference range onto one end point of this range; only
			// the position is taken, not the reference range object.
			Word.Range range = referenceRange.TextRange;
			int referencePoint;
			if (referenceRangeEndPoint == DocumentTextRangeEndPoint.Start)
			{
				referencePoint = range.Start;
			}
			else
			{
				referencePoint = range.End;
			}

			if (rangeEndPoint == DocumentTextRangeEndPoint.Start)
			{
				_range.Start = referencePoint;
			}
			else
			{
				_range.End = referencePoint;
			}
		}

		public LanguageInfo GetLanguageInfo()
		{
			// LanguageName is the enum member name of the language ID, or its number when the
			// value has no named member.
			return new LanguageInfo { LanguageID = (int)_range.LanguageID, LanguageName = _range.LanguageID.ToString() };
		}

		public void HighlightRange(HighlightRangeType highlightType, string highlightColor)
		{
			// Types not listed here do nothing; the background choice always uses yellow, saving
			// the highlights it covers for removal.
			switch (highlightType)
			{
				case HighlightRangeType.HighlightRangeBySystemSelection:
					HighlightRangeBySystemSelection();
					break;
				case HighlightRangeType.HighlightRangeBackground:
					HighlightRangeBackground();
					break;
			}
		}

		public void HighlightRangeByBackgroundColor(HighlightRangeColor highlightRangeColor)
		{
			// Existing highlights are recorded before the new colour overwrites them, so
			// RemoveRangeHighlight can paint them back.
			SaveExistingHighlights();

			Word.WdColorIndex highlightColor = Word.WdColorIndex.wdYellow;
			// Colours without a case keep the yellow default; DarkGray, LightGrey and DarkGreen
			// map to Word's 50 percent grey, 25 percent grey and green.
			switch (highlightRangeColor)
			{
				case HighlightRangeColor.Black:
					highlightColor = Word.WdColorIndex.wdBlack;
					break;
				case HighlightRangeColor.Yellow:
					highlightColor = Word.WdColorIndex.wdYellow;
					break;
				case HighlightRangeColor.Blue:
					highlightColor = Word.WdColorIndex.wdBlue;
					break;
				case HighlightRangeColor.BrightGreen:
					highlightColor = Word.WdColorIndex.wdBrightGreen;
					break;
				case HighlightRangeColor.DarkBlue:
					highlightColor = Word.WdColorIndex.wdDarkBlue;
					break;
				case HighlightRangeColor.DarkGray:
					highlightColor = Word.WdColorIndex.wdGray50;
					break;
				case HighlightRangeColor.DarkGreen:
					highlightColor = Word.WdColorIndex.wdGreen;
					break;
				case HighlightRangeColor.DarkYellow:
					highlightColor = Word.WdColorIndex.wdDarkYellow;
					break;
				case HighlightRangeColor.LightGrey:
					highlightColor = Word.WdColorIndex.wdGray25;
					break;
				case HighlightRangeColor.Pink:
					highlightColor = Word.WdColorIndex.wdPink;
					break;
				case HighlightRangeColor.Red:
					highlightColor = Word.WdColorIndex.wdRed;
					break;
				case HighlightRangeColor.Teal:
					highlightColor = Word.WdColorIndex.wdTeal;
					break;
				case HighlightRangeColor.Turquoise:
					highlightColor = Word.WdColorIndex.wdTurquoise;
					break;
				case HighlightRangeColor.Violet:
					highlightColor = Word.WdColorIndex.wdViolet;
					break;
				case HighlightRangeColor.DarkRed:
					highlightColor = Word.WdColorIndex.wdDarkRed;
					break;
			}

			_range.HighlightColorIndex = highlightColor;
			_rangeColorApplied = true;
		}

		public void HighlightRangeByFontColor(byte R, byte G, byte B)
		{
			SaveExistingFontColors();
			//convert colour  
			int converted_colour;
			// Packs the colour with red in the low byte, as Word's RGB value expects: R 255, G
			// 128, B 0 gives 255 + 32768 + 0 = 33023.
			converted_colour = (R) + (256 * G) + (65536 * B);
			_range.Font.TextColor.RGB = converted_colour;
			_rangeFontColorApplied = true;
		}

		public void HighlightWordBySystemSelection(TextSectionInfo text)
		{
			// StartIndex and Length count characters from the range's start. For a range starting
			// at 100 with StartIndex 4 and Length 3, the copy collapses to 100, its start moves to
			// 104 and its end to 107, and then it is selected.
			_highlightWordRange = _range.Duplicate;
			object start = Word.WdCollapseDirection.wdCollapseStart;
			_highlightWordRange.Collapse(ref start);
			object wdUnits = Word.WdUnits.wdCharacter;
			object count = text.StartIndex;
			_highlightWordRange.MoveStart(ref wdUnits, ref count);
			count = text.Length;
			_highlightWordRange.MoveEnd(ref wdUnits, ref count);
			_highlightWordRange.Select();
		}

		public void HighlightRangeBySystemSelection()
		{
			_range.Select();
		}

		public void HighlightRangeBackground()
		{
			HighlightRangeByBackgroundColor(HighlightRangeColor.Yellow);
		}

		public void RemoveRangeHighlight() 
		{
			if (_rangeColorApplied)
			{
				// After the highlight is cleared, the saved spans are painted back, so earlier
				// highlights inside the range return over the cleared area.
				_range.HighlightColorIndex = Word.WdColorIndex.wdNoHighlight;
				_rangeColorApplied = false;
				RestoreMSWordHighlights();
			}

			if (_rangeFontColorApplied)
			{
				// The font colour goes back to automatic before the saved colours are painted over
				// it.
				_range.Font.Color = Word.WdColor.wdColorAutomatic;
				_rangeFontColorApplied = false;
				RestoreMSWordFontColors();
			}

			// The range is left empty at its start, so IsTextSelected returns false afterwards and
			// the caret sits where the range began.
			object start = Word.WdCollapseDirection.wdCollapseStart;
			_range.Collapse(ref start);
			_range.Select();
		}

		public void SaveExistingFontColors()
		{
			// Do not bother checking documents with more than 1000 words as they will take far too long to process an should not really require any formatting if they are that large
			if (_range.Words.Count > 1000)
			{
				return;
			}

			// Nothing to save if the range uses the automatic font colour
			if (_range.Font.ColorIndex == Word.WdColorIndex.wdAuto)
			{
				return;
			}

			// The list is created only when it is null, so saves made before a restore add to the
			// same list.
			if (_existingFontColors == null)
			{
				_existingFontColors = new ArrayList();
			}

			// wdUndefined is the value Word returns when the range mixes colours; then spans without
			// the automatic colour are collected one at a time.
			if ((_range.Font.ColorIndex != Word.WdColorIndex.wdAuto) && ((int)_range.Font.ColorIndex != (int)Word.WdConstants.wdUndefined))
			{
				MSWordExistingFontColors thisFontColor = new MSWordExistingFontColors();
				thisFontColor.Start = _range.Start;
				thisFontColor.End = _range.End;
				thisFontColor.FontColorRGB = _range.Font.TextColor.RGB;
				_existingFontColors.Add(thisFontColor);
			}
			else
			{
				Word.Range working = _range.Duplicate;

				object startToEndDirection = Word.WdCollapseDirection.wdCollapseEnd;
				object character = Word.WdUnits.wdCharacter;
				object one = 1;
				working.Collapse(ref startToEndDirection);
				// The search goes back (the seventh argument, Forward, is false) from one character
				// after the range and does not wrap, so the spans are found from the range's end.
				working.Move(ref character, ref one);
				working.Find.ClearFormatting();

				working.Find.Font.ColorIndex = Word.WdColorIndex.wdAuto;
				working.Find.Wrap = Word.WdFindWrap.wdFindStop;

				object missing = Type.Missing;
				object matchCase = false;
				// lastEnd marks the end of the stretch not yet recorded. Each automatic-colour
				// match that ends before the range end closes the stretch from the match's end to
				// lastEnd, using the colour read one character past the match. For a range 10–30
				// whose first match is 18–22, the span 22–30 is saved and lastEnd becomes 18.
				int lastEnd = _range.End;
				while (working.Find.ExecuteOld(ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref matchCase, ref missing, ref missing, ref missing, ref missing))
				{
					if (working.End < _range.End)
					{
						Word.Range backColorRange = working.Duplicate;

						startToEndDirection = Word.WdCollapseDirection.wdCollapseEnd;
						backColorRange.Collapse(ref startToEndDirection);
						one = 1;
						backColorRange.Move(ref character, ref one);

						int backColorRGB = backColorRange.Font.TextColor.RGB;
						MSWordExistingFontColors thisFontColor = new MSWordExistingFontColors();
						thisFontColor.Start = working.End;
						thisFontColor.End = lastEnd;
						thisFontColor.FontColorRGB = backColorRGB;
						_existingFontColors.Add(thisFontColor);

						lastEnd = working.Start;
					}
					else
					{
						lastEnd = working.Start;
					}
				}

				// The part before lastEnd is saved from the range start, using the colour read one
				// character into the range.
				if (lastEnd > _range.Start)
				{
					Word.Range backColorRange = _range.Duplicate;

					startToEndDirection = Word.WdCollapseDirection.wdCollapseStart;
					backColorRange.Collapse(ref startToEndDirection);
					backColorRange.Move(ref character, ref one);

					int backColorRGB = backColorRange.Font.TextColor.RGB;
					MSWordExistingFontColors thisFontColor = new MSWordExistingFontColors();
					thisFontColor.Start = _range.Start;
					thisFontColor.End = lastEnd;
					thisFontColor.FontColorRGB = backColorRGB;
					_existingFontColors.Add(thisFontColor);
				}
			}
		}

		public void SaveExistingHighlights()
		{
			// Do not bother checking documents with more than 1000 words as they will take far too long to process an should not really require any formatting if they are that large
			if (_range.Words.Count > 1000)
			{
				return;
			}

			// Nothing to save if the range has no highlight
			if (_range.HighlightColorIndex == Word.WdColorIndex.wdNoHighlight)
			{
				return;
			}

			// Spans are searched only when no list exists, so a second save before a restore keeps
			// the first set and adds nothing.
			if (_existingHighlights == null)
			{
				_existingHighlights = new ArrayList();

				Word.Range working = _range.Duplicate;

				object startToEndDirection = Word.WdCollapseDirection.wdCollapseEnd;
				object character = Word.WdUnits.wdCharacter;
				working.Collapse(ref startToEndDirection);
				object one = 1;
				working.Move(ref character, ref one);
				working.Find.ClearFormatting();
				// The find looks for highlighted text, searching backward from one character past
				// the range end and stopping without wrapping.
				working.Find.Highlight = -1;
				working.Find.Wrap = Word.WdFindWrap.wdFindStop;

				object missing = Type.Missing;
				object matchCase = false;
				while (working.Find.ExecuteOld(ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref matchCase, ref missing, ref missing, ref missing, ref missing))
				{
					// The first match that starts before the range start ends the search.
					if (working.Start < _range.Start)
					{
						break;
					}

					// A match that mixes highlight colours is split into single-colour runs by
					// walking its characters from 1. For a match starting at 50 whose characters
					// 1–3 are yellow and 4–5 green, 50–53 is saved as yellow, then 53–55 as green
					// after the loop.
					if ((int)working.HighlightColorIndex == (int)Word.WdConstants.wdUndefined)
					{
						Word.Range highlightWorking = working.Duplicate;
						int highlightColorIndex = (int)highlightWorking.Characters[1].HighlightColorIndex;
						int start = highlightWorking.Start;
						for (int char_count = 1; char_count <= highlightWorking.Characters.Count; char_count++)
						{
							if (highlightWorking.Characters[char_count].HighlightColorIndex != (Word.WdColorIndex)highlightColorIndex)
							{
								MSWordExistingHighlights thisHighlight = new MSWordExistingHighlights();
								thisHighlight.Start = start;
								thisHighlight.End = highlightWorking.Start + char_count - 1;
								thisHighlight.HighlightColorIndex = highlightColorIndex;
								_existingHighlights.Add(thisHighlight);

								highlightColorIndex = (int)highlightWorking.Characters[char_count].HighlightColorIndex;
								start = highlightWorking.Start + char_count - 1;
							}
						}

						if (start != highlightWorking.End)
						{
							MSWordExistingHighlights thisHighlight = new MSWordExistingHighlights();
							thisHighlight.Start = start;
							thisHighlight.End = highlightWorking.End;
							thisHighlight.HighlightColorIndex = highlightColorIndex;
							_existingHighlights.Add(thisHighlight);
						}
					}
					else
					{
						MSWordExistingHighlights thisHighlight = new MSWordExistingHighlights();
						thisHighlight.Start = working.Start;
						thisHighlight.End = working.End;
						thisHighlight.HighlightColorIndex = (int)working.HighlightColorIndex;
						_existingHighlights.Add(thisHighlight);
					}
				}

				// A range with one highlight colour throughout is also saved as a single span over
				// the whole range.
				if ((_range.HighlightColorIndex != Word.WdColorIndex.wdNoHighlight) && ((int)_range.HighlightColorIndex != (int)Word.WdConstants.wdUndefined))
				{
					MSWordExistingHighlights thisHighlight = new MSWordExistingHighlights();
					thisHighlight.Start = _range.Start;
					thisHighlight.End = _range.End;
					thisHighlight.HighlightColorIndex = (int)_range.HighlightColorIndex;
					_existingHighlights.Add(thisHighlight);
				}
			}
		}

		public void RestoreMSWordHighlights()
		{
			if (_existingHighlights != null)
			{
				// Screen updates stay off while the spans are painted through the Selection, then
				// come back on with a refresh.
				_range.Application.ScreenUpdating = false;

				foreach (MSWordExistingHighlights thisHighlightColor in _existingHighlights)
				{
					// Each span is painted by pointing the Selection at it; only the selection's
					// end is put back after each one.
					int currentSelectionEnd = _range.Application.Selection.End;

					_range.Application.Selection.Start = thisHighlightColor.Start;
					_range.Application.Selection.End = thisHighlightColor.End;
					_range.Application.Selection.Range.HighlightColorIndex = (Word.WdColorIndex)thisHighlightColor.HighlightColorIndex;
					_range.Application.Selection.End = currentSelectionEnd;
				}

				_range.Application.ScreenUpdating = true;
				_range.Application.ScreenRefresh();
			}

			// Clearing the list lets the next background highlight save afresh.
			_existingHighlights = null; 
			_range.Application.Selection.Start = _range.Application.Selection.End;// restores original insertion point
		}
	
		public void RestoreMSWordFontColors()
		{
			if (_existingFontColors != null)
			{
				_range.Application.ScreenUpdating = false;

				foreach (MSWordExistingFontColors thisFontColor in _existingFontColors)
				{
					int currentSelectionEnd = _range.Application.Selection.End;

					_range.Application.Selection.Start = thisFontColor.Start;
					_range.Application.Selection.End = thisFontColor.End;
					_range.Application.Selection.Range.Font.TextColor.RGB = thisFontColor.FontColorRGB;
					_range.Application.Selection.End = currentSelectionEnd;
				}

				_range.Application.ScreenUpdating = true;
				_range.Application.ScreenRefresh();
			}

			_existingFontColors = null; 
			_range.Application.Selection.Start = _range.Application.Selection.End;// restores original insertion point
		}

		public void Select()
		{
			this.TextRange.Select();
		}

		public void ExpandToWord()
		{
			object wordUnit = Word.WdUnits.wdWord;
			_range.Expand(ref wordUnit);
		}

		public void HighlightWord(int wordNumber)
		{
			// Nothing is selected when no word is found for the number; otherwise the word's index
			// and length become offsets from the range start.
			var word = Documents.DocumentBase.FindBookmarkedWord(_range.Text, wordNumber);
			if (word != null)
			{
				HighlightWordBySystemSelection(new TextSectionInfo { StartIndex = word.Index, Length = word.Length });
			}
		}

		public bool IsTextSelected()
		{
			return !AreStartAndEndPointsAtSamePosition();
		}

		/// <summary>
		/// Gives back the highlights and font colours that were saved, and leaves the caret at the
		/// start of the range.
		/// </summary>
		public void RemoveAllHighlights()
		{
			RemoveRangeHighlight();
		}

		public bool IsEndOfDocument()
		{
			return IsAtEndOfDocument();
		}

		public bool IsInternalWindow(IntPtr hWnd)
		{
			// ToInt32 throws OverflowException in a 64-bit process when the handle does not fit in
			// 32 bits.
			return _range.Application.ActiveWindow.Hwnd == hWnd.ToInt32();
		}

		/// <summary>
		/// Collapses the range to its start, moves it to the start of the next or previous section,
		/// and puts the caret there.
		/// </summary>
		public bool MoveEndPointBySectionType(TextSectionType sectionType, Direction direction)
		{
			object unit = sectionType == TextSectionType.Word ? Word.WdUnits.wdWord
				: sectionType == TextSectionType.Sentence ? Word.WdUnits.wdSentence : Word.WdUnits.wdParagraph;
			object start = Word.WdCollapseDirection.wdCollapseStart;
			// The Direction value cast to int is the move count. Word's Move returns how many
			// units it moved; 0 means the range was already at the boundary, so it stays collapsed
			// and is not selected.
			object count = (int)direction;
			_range.Collapse(ref start);
			if (_range.Move(ref unit, ref count) == 0)
			{
				return false;
			}
			_range.Select();
			return true;
		}
	}

	/// <summary>
	/// One saved run of font colour: Start and End are Word character positions, and FontColorRGB
	/// is the packed RGB value to put back.
	/// </summary>
	internal class MSWordExistingFontColors
	{
		public int Start;
		public int End;
		public int FontColorRGB;
	}

	/// <summary>
	/// One saved run of highlight: Start and End are Word character positions, and
	/// HighlightColorIndex is the colour index stored as an int.
	/// </summary>
	internal class MSWordExistingHighlights
	{
		public int Start;
		public int End;
		public int HighlightColorIndex;
	}
}

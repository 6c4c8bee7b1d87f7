/*
 * Wraps one PowerPoint text frame as a zero-based span (start, end) over the frame's whole text,
 * so generic reading code can move, expand and highlight within it. Word and sentence steps use
 * the splitting rules in DocumentBase. Paragraph steps hop to another text shape, scanning forward
 * or backward across the presentation's slides. That hop reads and rewrites the owning
 * MSPowerPointDocument's current slide and shape fields, which every range made for that document
 * shares. Highlighting works by making a real PowerPoint selection from the span, converting to
 * PowerPoint's one-based character positions.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.PowerPoint;
using System.Windows.Forms;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Documents.API;
using Jalnetro.Components.Documents.Documents;
using Office = Microsoft.Office.Core;

namespace Jalnetro.Components.Documents.MSPowerPoint
{
	/// <summary>
	/// A range holds the frame's full TextRange plus two offsets into its text; copies share the
	/// same COM TextRange but keep their own offsets.
	/// </summary>
	class MSPowerPointDocumentTextRange : IDocumentTextRange<Microsoft.Office.Interop.PowerPoint.TextRange>, IHighlightRangeBySystemSelection
	{
		private Microsoft.Office.Interop.PowerPoint.TextRange _lastShapeRange;
		private Microsoft.Office.Interop.PowerPoint.TextRange _textRange;
		private int _startPoint;
		private int _endPoint;
		private MSPowerPointDocument _powerPointDocument;

		public Microsoft.Office.Interop.PowerPoint.TextRange TextRange => _textRange;

		public int Start => _startPoint;

		public int End => _endPoint;

		/// <summary>
		/// Scans from the slide in the active view. On that slide, only shapes after the document's
		/// current shape count, in shape order; on later slides, any shape does. The first shape
		/// that has a text frame and text wins: it becomes the document's current slide and shape,
		/// and its frame text is returned. Only a later slide causes GotoSlide, because the view
		/// already shows the current one. If the current shape is not on the viewed slide, nothing
		/// there is ever marked found, so that slide is passed over. Null means no later text shape
		/// exists.
		/// </summary>
		public TextRange MoveToNextTextShape()
		{
			Slide currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.View.Slide as Slide;

			for (int slideNumber = currentSlide.SlideIndex; slideNumber <= _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides.Count; slideNumber++)
			{
				if (slideNumber == currentSlide.SlideIndex)
				{
					// Set once the document's current shape is met, so only shapes after it
					// qualify.
					bool lastShapeFound = false;

					for (int shapeNumber = 1; shapeNumber <= _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber++)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber] == _powerPointDocument._currentShape)
						{
							lastShapeFound = true;
						}
						else
						{
							if (lastShapeFound && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
							{
								_powerPointDocument._currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber];
								_powerPointDocument._currentShape = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber];
								return _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.TextRange;
							}
						}
					}
				}
				else
				{
					for (int shapeNumber = 1; shapeNumber <= _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber++)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
						{
							_powerPointDocument._powerPointApp.ActiveWindow.View.GotoSlide(slideNumber);
							_powerPointDocument._currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber];
							_powerPointDocument._currentShape = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber];
							return _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.TextRange;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Mirror of MoveToNextTextShape: slides go down to 1 and shapes go from the last to the
		/// first, so the shape returned is the nearest earlier text shape. It updates the same
		/// document fields and also calls GotoSlide only when it leaves the viewed slide.
		/// </summary>
		public TextRange MoveToPreviousTextShape()
		{
			Slide currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.View.Slide as Slide;

			for (int slideNumber = currentSlide.SlideIndex; slideNumber >= 1; slideNumber--)
			{
				if (slideNumber == currentSlide.SlideIndex)
				{
					bool lastShapeFound = false;

					for (int shapeNumber = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber >= 1; shapeNumber--)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber] == _powerPointDocument._currentShape)
						{
							lastShapeFound = true;
						}
						else
						{
							if (lastShapeFound && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
							{
								_powerPointDocument._currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber];
								_powerPointDocument._currentShape = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber];
								return _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.TextRange;
							}
						}
					}
				}
				else
				{
					for (int shapeNumber = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber >= 1; shapeNumber--)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
						{
							_powerPointDocument._powerPointApp.ActiveWindow.View.GotoSlide(slideNumber);
							_powerPointDocument._currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber];
							_powerPointDocument._currentShape = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber];
							return _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.TextRange;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// The whole frame text is kept and the range becomes a span in it; a zero-length range is a
		/// caret, an empty span. PowerPoint Start is one-based, so a caret at Start 5 gives start and
		/// end 4, and Start 3 with Length 4 gives start 2 and end 6.
		/// </summary>
		public MSPowerPointDocumentTextRange(Microsoft.Office.Interop.PowerPoint.TextRange textRange, MSPowerPointDocument powerPointDocument)
		{
			_textRange = ((TextFrame)textRange.Parent).TextRange;
			_startPoint = textRange.Start - 1;
			_endPoint = _startPoint + textRange.Length;
			_powerPointDocument = powerPointDocument;
		}

		/// <summary>
		/// Takes the span as given, with no clamping; callers pass zero-based offsets into
		/// textRange's text.
		/// </summary>
		public MSPowerPointDocumentTextRange(Microsoft.Office.Interop.PowerPoint.TextRange textRange, int startPoint, int endPoint, MSPowerPointDocument powerPointDocument)
		{
			_textRange = textRange;
			_startPoint = startPoint;
			_endPoint = endPoint;
			_powerPointDocument = powerPointDocument;
		}

		public bool AreStartAndEndPointsAtSamePosition()
		{
			return _startPoint == _endPoint;
		}

		public IDocumentTextRange<Microsoft.Office.Interop.PowerPoint.TextRange> Duplicate()
		{
			return new MSPowerPointDocumentTextRange(_textRange, _startPoint, _endPoint, _powerPointDocument);
		}

		/// <summary>
		/// Widens this range itself to the whole frame text, then returns a separate copy with the
		/// same span.
		/// </summary>
		public IDocumentTextRange<Microsoft.Office.Interop.PowerPoint.TextRange> ExpandToParagraph()
		{
			_startPoint = 0;
			_endPoint = _textRange.Length;
			return new MSPowerPointDocumentTextRange(_textRange, _startPoint, _endPoint, _powerPointDocument);
		}

		/// <summary>
		/// When end runs past the text, the whole text is returned rather than throwing; otherwise
		/// the span is cut out, so start must lie within the text.
		/// </summary>
		public string GetText()
		{
			if (_endPoint > _textRange.Text.Length)
			{
				return _textRange.Text;
			}
			return _textRange.Text.Substring(_startPoint, _endPoint - _startPoint);
		}

		/// <summary>
		/// Runs the same scan as MoveToNextTextShape but changes nothing: it returns false exactly
		/// where that method would find a later text shape. The two scans must change together.
		/// </summary>
		public bool IsAtEndOfDocument()
		{
			Slide currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.View.Slide as Slide;

			for (int slideNumber = currentSlide.SlideIndex; slideNumber <= _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides.Count; slideNumber++)
			{
				if (slideNumber == currentSlide.SlideIndex)
				{
					bool lastShapeFound = false;

					for (int shapeNumber = 1; shapeNumber <= _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber++)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber] == _powerPointDocument._currentShape)
						{
							lastShapeFound = true;
						}
						else
						{
							if (lastShapeFound && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
							{
								return false;
							}
						}
					}
				}
				else
				{
					for (int shapeNumber = 1; shapeNumber <= _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber++)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Read-only twin of MoveToPreviousTextShape: false as soon as an earlier text shape
		/// exists.
		/// </summary>
		public bool IsAtStartOfDocument()
		{
			Slide currentSlide = _powerPointDocument._powerPointApp.ActiveWindow.View.Slide as Slide;

			for (int slideNumber = currentSlide.SlideIndex; slideNumber >= 1; slideNumber--)
			{
				if (slideNumber == currentSlide.SlideIndex)
				{
					bool lastShapeFound = false;

					for (int shapeNumber = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber >= 1; shapeNumber--)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber] == _powerPointDocument._currentShape)
						{
							lastShapeFound = true;
						}
						else
						{
							if (lastShapeFound && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
							{
								return false;
							}
						}
					}
				}
				else
				{
					for (int shapeNumber = _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes.Count; shapeNumber >= 1; shapeNumber--)
					{
						if (_powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].HasTextFrame == Office.MsoTriState.msoTrue && _powerPointDocument._powerPointApp.ActiveWindow.Presentation.Slides[slideNumber].Shapes[shapeNumber].TextFrame.HasText == Office.MsoTriState.msoTrue)
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Start is clamped at zero and end at the text length; a start moved past the end drags
		/// the end along.
		/// </summary>
		public void MoveEndPointByCharacter(DocumentTextRangeEndPoint rangeEndPoint, int count)
		{
			if (rangeEndPoint == DocumentTextRangeEndPoint.Start)
			{
				// For example, start 3 with count -5 becomes 0, and a start of 9 with end 7 pulls
				// end up to 9.
				_startPoint += count;
				if(_startPoint < 0)
				{
					_startPoint = 0;
				}
				_endPoint = Math.Max(_endPoint, _startPoint);
			}
			else
			{
				_endPoint += count;
				if(_endPoint > _textRange.Length)
				{
					_endPoint = _textRange.Length;
				}
			}
		}

		/// <summary>
		/// On success the span covers the new shape's whole text, ready to read; on failure the
		/// span and document state are unchanged.
		/// </summary>
		public bool MoveToNextParagraph()
		{
			TextRange newRange = MoveToNextTextShape();
			if(newRange != null)
			{
				_textRange = newRange;
				_startPoint = 0;
				_endPoint = _textRange.Length;
				return true;
			}
			return false;
		}

		public bool MoveToPreviousParagraph()
		{
			TextRange newRange = MoveToPreviousTextShape();
			if (newRange != null)
			{
				_textRange = newRange;
				_startPoint = 0;
				_endPoint = _textRange.Length;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Collapses the span to a caret at start, then selects an empty run there, adding one
		/// because Characters counts from one. A failed selection is swallowed, yet the span stays
		/// collapsed.
		/// </summary>
		public void SetCaratAtStart()
		{
			try
			{
				_endPoint = _startPoint;

				_textRange.Characters(_startPoint + 1, 0).Select();
			}
			catch
			{ }
		}

		/// <summary>
		/// The reference must be an MSPowerPointDocumentTextRange, or the cast throws. Offsets are
		/// copied as they are, so both ranges should cover the same frame text.
		/// </summary>
		public void SetEndPoint(DocumentTextRangeEndPoint rangeEndPoint, IDocumentTextRange<TextRange> referenceRange, DocumentTextRangeEndPoint referenceRangeEndPoint)
		{
			MSPowerPointDocumentTextRange reference = (MSPowerPointDocumentTextRange)referenceRange;
			if(rangeEndPoint == DocumentTextRangeEndPoint.Start)
			{
				if(referenceRangeEndPoint == DocumentTextRangeEndPoint.Start)
				{
					_startPoint = reference.Start;
				}
				else
				{
					_startPoint = reference.End;
				}

			}
			else
			{
				if(referenceRangeEndPoint == DocumentTextRangeEndPoint.Start)
				{
					_endPoint = reference.Start;
				}
				else
				{
					_endPoint = reference.End;
				}

			}
		}

		/// <summary>
		/// Only the system-selection type has any effect; the colour is not used.
		/// </summary>
		public void HighlightRange(Common.Enums.HighlightRangeType highlightType, string highlightColor)
		{
			if (highlightType == Common.Enums.HighlightRangeType.HighlightRangeBySystemSelection)
			{
				HighlightRangeBySystemSelection();
			}
		}

		/// <summary>
		/// Converts the zero-based span to a one-based Characters call: span 4..8 selects
		/// Characters(5, 4). A start of 0 is passed through without the added one.
		/// </summary>
		public void HighlightRangeBySystemSelection()
		{
			if(_startPoint == 0)
			{
				_textRange.Characters(_startPoint, _endPoint - _startPoint).Select();
			}
			else
			{
				_textRange.Characters(_startPoint + 1, _endPoint - _startPoint).Select();
			}
		}

		/// <summary>
		/// Acts only when the document reports a non-empty selection, and then collapses this range
		/// to a caret at its start, which also replaces PowerPoint's selection.
		/// </summary>
		public void RemoveRangeHighlight()
		{
			if (_powerPointDocument.TextRangeFromSelection(true) != null && _powerPointDocument.TextRangeFromSelection(true).GetText().Length > 0)
			{
				SetCaratAtStart();
			}
		}

		public void Select()
		{
			HighlightRangeBySystemSelection();
		}

		/// <summary>
		/// Word numbers count from 1 over the span's own text, so the found index is shifted by
		/// start to reach the frame text. With a span starting at 10 and word 2 at index 6 of
		/// length 4, the temporary range is 16..20, selected as Characters(17, 4). A number past
		/// the last word highlights nothing.
		/// </summary>
		public void HighlightWord(int wordNumber)
		{
			var word = DocumentBase.FindBookmarkedWord(GetText(), wordNumber);
			if (word != null)
			{
				new MSPowerPointDocumentTextRange(_textRange, _startPoint + word.Index, _startPoint + word.Index + word.Length, _powerPointDocument).HighlightRangeBySystemSelection();
			}
		}

		public bool IsTextSelected()
		{
			return !AreStartAndEndPointsAtSamePosition();
		}

		public void RemoveAllHighlights()
		{
			RemoveRangeHighlight();
		}

		public bool IsEndOfDocument()
		{
			return IsAtEndOfDocument();
		}

		/// <summary>
		/// Compares against the active PowerPoint window's handle, with hWnd cut down to 32 bits.
		/// </summary>
		public bool IsInternalWindow(IntPtr hWnd)
		{
			return _powerPointDocument._powerPointApp.ActiveWindow.HWND == hWnd.ToInt32();
		}

		/// <summary>
		/// Widens the span to the word that holds its start; a start outside any word stays as it is.
		/// </summary>
		public void ExpandToWord()
		{
			// Words come from the whole frame text, not the span; the chosen word is the last one
			// starting at or before start.
			var word = new DocumentBase().GetWordInfoFromText(_textRange.Text).LastOrDefault(w => w.StartIndex <= _startPoint);
			// The test includes the position just after the word: in "Hello world", start 8 gives
			// 6..11 ("world"), and start 5, the space, still gives 0..5 ("Hello").
			if (word != null && _startPoint <= word.StartIndex + word.Length)
			{
				_startPoint = word.StartIndex;
				_endPoint = word.StartIndex + word.Length;
			}
		}

		/// <summary>
		/// Moves the caret to the start of the next or previous word or sentence. Past the last one of
		/// this shape it goes to the start of the next shape with text, and before the first one to
		/// the last word or sentence of the previous shape with text; a paragraph is a whole text shape.
		/// </summary>
		public bool MoveEndPointBySectionType(TextSectionType sectionType, Direction direction)
		{
			if (sectionType == TextSectionType.Paragraph)
			{
				if (!(direction == Direction.Next ? MoveToNextParagraph() : MoveToPreviousParagraph()))
				{
					return false;
				}
			}
			else
			{
				// Finds the nearest section start strictly after, or strictly before, the current
				// start within this shape.
				int? start = DocumentBase.SectionStartFrom(_textRange.Text, _startPoint, sectionType, direction);
				if (start == null)
				{
					if (!(direction == Direction.Next ? MoveToNextParagraph() : MoveToPreviousParagraph()))
					{
						return false;
					}
					// After a shape hop the span covers the whole new text, so searching backward
					// from end yields that shape's last section start. For instance, sentences at
					// 0 and 15 in a 30-character shape give 15; with no sections at all it falls
					// back to 0.
					start = direction == Direction.Next ? 0 : DocumentBase.SectionStartFrom(_textRange.Text, _endPoint, sectionType, direction) ?? 0;
				}
				_startPoint = start.Value;
			}
			// Every successful step ends as a caret at the new start, shown as an empty PowerPoint
			// selection.
			SetCaratAtStart();
			return true;
		}
	}
}

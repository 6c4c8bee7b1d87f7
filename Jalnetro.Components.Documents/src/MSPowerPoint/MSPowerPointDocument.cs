/*
 * Attaches to a running PowerPoint instance through the native object model of a given window,
 * then hands out text ranges for the current selection or for the first shape that holds text.
 * Initialise must succeed first, because TextRangeFromSelection and IsTextSelected use the
 * application object it stores. Before returning a range, TextRangeFromSelection stores its slide
 * and shape in _currentSlide and _currentShape, and the range gets a reference back to this
 * document.
 */
using System;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;
using Jalnetro.Components.Documents.API;
using Jalnetro.Components.Logger;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.MSPowerPoint
{
	internal class MSPowerPointDocument : IDocument<Microsoft.Office.Interop.PowerPoint.TextRange>
	{
		private IntPtr _windowHandle;
		private Microsoft.Office.Interop.PowerPoint.Presentation _presentation;
		internal Microsoft.Office.Interop.PowerPoint.Application _powerPointApp;
		internal Microsoft.Office.Interop.PowerPoint.Slide _currentSlide;
		internal Microsoft.Office.Interop.PowerPoint.Shape _currentShape;

		private Jalnetro.Components.Logger.ILogger Logger = Jalnetro.Components.Logger.Logger.Current.Get(typeof(MSPowerPointDocument));

		public MSPowerPointDocument(IntPtr windowHandle)
		{
			_windowHandle = windowHandle;
		}

		public bool Initialise()
		{
			bool success = false;
			try
			{
				int retry = 0;

				_powerPointApp = null;
				// Returns true only once a presentation is open. The loop makes at most ten
				// attempts, counting each one where the application is known but has no
				// presentations. Any exception is logged, ends the attempts and gives false.
				while (retry < 10)
				{
					if (_powerPointApp != null)
					{
						if (_powerPointApp.Presentations.Count > 0)
						{
							_presentation = _powerPointApp.ActivePresentation;
							success = true;
							break;
						}
						else
						{
							retry++;
						}
					}
					else
					{
						uint OBJID_NATIVEOM = 0xFFFFFFF0;
						var iid = new Guid("{00020400-0000-0000-C000-000000000046}");
						object documentWindowObject = null;
						// The window's native object is taken as a document window, and its
						// Application becomes the object every later call goes through.
						if (NativeMethods.AccessibleObjectFromWindow(_windowHandle, OBJID_NATIVEOM, ref iid, ref documentWindowObject) >= 0)
						{
							_powerPointApp = ((Microsoft.Office.Interop.PowerPoint.DocumentWindow)documentWindowObject).Application;
							_presentation = _powerPointApp.Presentations.Count > 0 ? _powerPointApp.ActivePresentation : null;
						}
						if (_powerPointApp.Presentations.Count > 0)
						{
							_presentation = _powerPointApp.ActivePresentation;
							success = true;
							break;
						}
						else
						{
							retry++;
						}
					}
				}
			}
			catch (Exception exception)
			{
				Logger.Error("Problem getting active PowerPoint Presentation", exception);
			}
			return success;
		}

		public IDocumentTextRange<Microsoft.Office.Interop.PowerPoint.TextRange> TextRangeFromSelection(bool newDocument)
		{
			Microsoft.Office.Interop.PowerPoint.TextRange textRange = null;

			try
			{
				textRange = _powerPointApp.ActiveWindow.Selection.TextRange;
			}
			catch
			{
			}

			if (textRange == null)
			{
				// A fresh look at the selection alone (newDocument), as IsTextSelected and
				// RemoveRangeHighlight take, finds no text and leaves the view where it is.
				if (newDocument)
				{
					return null;
				}

				// Walks forward from the slide in view, moving the view with GotoSlide, until it
				// finds a shape whose text frame holds text. That shape's whole text comes back as
				// a range built with 0, 0.
				while (true)
				{
					Microsoft.Office.Interop.PowerPoint.Slide slide = _powerPointApp.ActiveWindow.View.Slide as Microsoft.Office.Interop.PowerPoint.Slide;
					foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
					{
						if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
						{
							if (shape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								_currentSlide = slide;
								_currentShape = shape;
								return new MSPowerPointDocumentTextRange(shape.TextFrame.TextRange, 0, 0, this);
							}
						}
					}

					// The current slide is the last when the slide count is below its index plus
					// one; with 5 slides and slide 5 in view, 5 < 6 stops the walk.
					if (_powerPointApp.ActiveWindow.Presentation.Slides.Count < slide.SlideIndex + 1)
					{
						// no text found; already at the end of the presentation
						return null;
					}

					_powerPointApp.ActiveWindow.View.GotoSlide(slide.SlideIndex + 1);
				}
			}
			else
			{
				// When text is selected, the first shape of the selection is recorded; a table, or
				// any failure reading the shape range, gives null instead.
				_currentSlide = _powerPointApp.ActiveWindow.View.Slide as Microsoft.Office.Interop.PowerPoint.Slide;
				try
				{
					_currentShape = _powerPointApp.ActiveWindow.Selection.ShapeRange[1];
					if (_currentShape.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						return null;
					}
				}
				catch
				{
					return null;
				}
				return new MSPowerPointDocumentTextRange(_powerPointApp.ActiveWindow.Selection.TextRange, this);
			}
		}

		public bool IsTextSelected(IntPtr activeChildWindow)
		{
			// Passing true keeps this check from moving the view to another slide when nothing is
			// selected.
			IDocumentTextRange<Microsoft.Office.Interop.PowerPoint.TextRange> textRange = TextRangeFromSelection(true);
			return textRange != null ? textRange.IsTextSelected() : false;
		}
	}
}

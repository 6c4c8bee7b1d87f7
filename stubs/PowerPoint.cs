// Stand-in for PowerPoint's interop assembly (Microsoft.Office.Interop.PowerPoint), which no
// registry serves. It holds only the members the project calls, over a small in-memory model: an
// application with one window over a presentation of slides whose shapes hold text or a table.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public class Application
    {
        internal readonly List<Presentation> Items = new List<Presentation>();

        public Application()
        {
            ActiveWindow = new DocumentWindow(this);
        }

        public DocumentWindow ActiveWindow { get; }

        public Presentations Presentations => new Presentations(Items.Count);

        public Presentation ActivePresentation => ActiveWindow.Presentation;
    }

    public class Presentations
    {
        internal Presentations(int count)
        {
            Count = count;
        }

        public int Count { get; }
    }

    public class DocumentWindow
    {
        internal DocumentWindow(Application application)
        {
            Application = application;
            View = new View(this);
        }

        public Application Application { get; }

        public Selection Selection { get; } = new Selection();

        public View View { get; }

        public Presentation Presentation { get; internal set; }

        /// <summary>
        /// HWND is settable here and stays 0 until set; PowerPoint's is read-only and gives the
        /// window's own handle.
        /// </summary>
        public int HWND { get; set; }
    }

    public class Selection
    {
        /// <summary>
        /// Null while no text is selected.
        /// </summary>
        public TextRange TextRange { get; internal set; }

        /// <summary>
        /// Null here until a text range is selected; PowerPoint raises an error instead when no
        /// shape is selected.
        /// </summary>
        public ShapeRange ShapeRange { get; internal set; }
    }

    public class ShapeRange
    {
        private readonly Shape[] _shapes;

        internal ShapeRange(params Shape[] shapes)
        {
            _shapes = shapes;
        }

        public Shape this[int index] => _shapes[index - 1];
    }

    public class View
    {
        private readonly DocumentWindow _window;
        private int _slideIndex = 1;

        internal View(DocumentWindow window)
        {
            _window = window;
        }

        public object Slide => _window.Presentation.Slides[_slideIndex];

        public void GotoSlide(int index)
        {
            _slideIndex = index;
        }
    }

    public class Presentation
    {
        /// <summary>
        /// Opens a new, empty presentation in the application's window.
        /// </summary>
        public Presentation(Application application)
        {
            Application = application;
            Slides = new Slides(this);
            application.Items.Add(this);
            application.ActiveWindow.Presentation = this;
        }

        public Application Application { get; }

        public Slides Slides { get; }
    }

    public class Slides
    {
        private readonly Presentation _presentation;
        private readonly List<Slide> _slides = new List<Slide>();

        internal Slides(Presentation presentation)
        {
            _presentation = presentation;
        }

        public int Count => _slides.Count;

        public Slide this[int index] => _slides[index - 1];

        public Slide Add()
        {
            var slide = new Slide(_presentation, _slides.Count + 1);
            _slides.Add(slide);
            return slide;
        }
    }

    public class Slide
    {
        internal Slide(Presentation presentation, int slideIndex)
        {
            Presentation = presentation;
            SlideIndex = slideIndex;
            Shapes = new Shapes(this);
        }

        internal Presentation Presentation { get; }

        public int SlideIndex { get; }

        public Shapes Shapes { get; }
    }

    public class Shapes : IEnumerable
    {
        private readonly Slide _slide;
        private readonly List<Shape> _shapes = new List<Shape>();

        internal Shapes(Slide slide)
        {
            _slide = slide;
        }

        public int Count => _shapes.Count;

        public Shape this[int index] => _shapes[index - 1];

        public Shape AddTextbox(string text)
        {
            var shape = new Shape(_slide, text);
            _shapes.Add(shape);
            return shape;
        }

        /// <summary>
        /// Takes no row or column counts here and makes a shape with no text frame and no cells;
        /// PowerPoint's AddTable needs the counts and builds a table.
        /// </summary>
        public Shape AddTable()
        {
            var shape = new Shape(_slide, null);
            _shapes.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator()
        {
            return _shapes.GetEnumerator();
        }
    }

    public class Shape
    {
        internal Shape(Slide slide, string text)
        {
            Slide = slide;
            TextFrame = text == null ? null : new TextFrame(this, text);
        }

        internal Slide Slide { get; }

        public MsoTriState HasTextFrame => TextFrame != null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        /// <summary>
        /// Any shape without a text frame reports a table here; PowerPoint reports HasTable only
        /// for table shapes.
        /// </summary>
        public MsoTriState HasTable => TextFrame == null ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public TextFrame TextFrame { get; }
    }

    public class TextFrame
    {
        internal TextFrame(Shape shape, string text)
        {
            Shape = shape;
            Text = text;
        }

        internal Shape Shape { get; }

        internal string Text { get; }

        public MsoTriState HasText => Text.Length > 0 ? MsoTriState.msoTrue : MsoTriState.msoFalse;

        public TextRange TextRange => new TextRange(this, 0, Text.Length);
    }

    public class TextRange
    {
        private readonly TextFrame _frame;
        private readonly int _offset;

        internal TextRange(TextFrame frame, int offset, int length)
        {
            _frame = frame;
            _offset = offset;
            Length = length;
        }

        public string Text => _frame.Text.Substring(_offset, Length);

        public int Length { get; }

        /// <summary>
        /// The position of the first character in its text frame, counted from 1.
        /// </summary>
        public int Start => _offset + 1;

        public object Parent => _frame;

        /// <summary>
        /// Length characters from the Start-th character of this range, counted from 1, kept inside it.
        /// </summary>
        public TextRange Characters(int Start, int Length)
        {
            int offset = _offset + System.Math.Min(System.Math.Max(Start, 1) - 1, this.Length);
            return new TextRange(_frame, offset, System.Math.Max(0, System.Math.Min(Length, _offset + this.Length - offset)));
        }

        /// <summary>
        /// Selects this text and its shape in the window, showing the shape's slide.
        /// </summary>
        public void Select()
        {
            DocumentWindow window = _frame.Shape.Slide.Presentation.Application.ActiveWindow;
            window.View.GotoSlide(_frame.Shape.Slide.SlideIndex);
            window.Selection.TextRange = this;
            window.Selection.ShapeRange = new ShapeRange(_frame.Shape);
        }
    }
}

// Stand-in for Word's interop assembly (Microsoft.Office.Interop.Word), which no registry serves.
// It holds only the members the project calls, over a small in-memory document: a text whose
// paragraphs each end with "\r", with a highlight, a font colour and a language for each character.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits
    {
        wdCharacter = 1,
        wdWord = 2,
        wdSentence = 3,
        wdParagraph = 4
    }

    public enum WdConstants
    {
        wdUndefined = 9999999
    }

    public enum WdCollapseDirection
    {
        wdCollapseEnd = 0,
        wdCollapseStart = 1
    }

    public enum WdFindWrap
    {
        wdFindStop = 0,
        wdFindContinue = 1
    }

    public enum WdColor
    {
        wdColorAutomatic = -16777216
    }

    public enum WdColorIndex
    {
        wdByAuthor = -1,
        wdAuto = 0,
        wdNoHighlight = 0,
        wdBlack = 1,
        wdBlue = 2,
        wdTurquoise = 3,
        wdBrightGreen = 4,
        wdPink = 5,
        wdRed = 6,
        wdYellow = 7,
        wdWhite = 8,
        wdDarkBlue = 9,
        wdTeal = 10,
        wdGreen = 11,
        wdViolet = 12,
        wdDarkRed = 13,
        wdDarkYellow = 14,
        wdGray50 = 15,
        wdGray25 = 16
    }

    public enum WdLanguageID
    {
        wdGerman = 1031,
        wdEnglishUS = 1033,
        wdFrench = 1036,
        wdEnglishUK = 2057
    }

    public class Application
    {
        public Application()
        {
            Documents = new Documents();
            Selection = new Selection(this);
            ActiveWindow = new Window(this);
        }

        public Documents Documents { get; }

        public Document ActiveDocument { get; internal set; }

        public Selection Selection { get; }

        public Window ActiveWindow { get; }

        public bool ScreenUpdating { get; set; } = true;

        public void ScreenRefresh()
        {
        }
    }

    public class Documents
    {
        internal readonly List<Document> Items = new List<Document>();

        public int Count => Items.Count;
    }

    public class Window
    {
        internal Window(Application application)
        {
            Application = application;
        }

        public Application Application { get; }

        public int Hwnd { get; set; }
    }

    public class Document
    {
        /// <summary>
        /// Value Word gives for a property whose value differs across a range.
        /// </summary>
        internal const int Mixed = (int)WdConstants.wdUndefined;
        internal readonly string Text;
        internal readonly int[] Highlights;
        internal readonly int[] FontColors;
        internal readonly int[] Languages;

        /// <summary>
        /// Opens text in application and makes it the active document, with no highlight, the
        /// automatic font colour and US English throughout.
        /// </summary>
        public Document(Application application, string text)
        {
            Application = application;
            Text = text;
            Highlights = new int[text.Length];
            FontColors = Enumerable.Repeat((int)WdColor.wdColorAutomatic, text.Length).ToArray();
            Languages = Enumerable.Repeat((int)WdLanguageID.wdEnglishUS, text.Length).ToArray();
            application.Documents.Items.Add(this);
            application.ActiveDocument = this;
        }

        public Application Application { get; }

        public Paragraphs Paragraphs => new Paragraphs(this);

        public Range Range(int Start, int End)
        {
            return new Range(this, Start, End);
        }

        /// <summary>
        /// The positions where each unit starts, with the end of the text last.
        /// </summary>
        internal List<int> Bounds(WdUnits unit)
        {
            var bounds = new SortedSet<int> { 0, Text.Length };
            switch (unit)
            {
                case WdUnits.wdCharacter:
                    bounds.UnionWith(Enumerable.Range(0, Text.Length));
                    break;
                case WdUnits.wdWord:
                    // A word is a run of letters or one punctuation mark, with the spaces after it.
                    foreach (Match match in Regex.Matches(Text, @"[\w'’]+[^\S\r]*|[^\w\s][^\S\r]*|\r|[^\S\r]+"))
                        bounds.Add(match.Index);
                    break;
                case WdUnits.wdSentence:
                    // A sentence ends at a line end, or at ".", "!" or "?" before a space, with the
                    // spaces and the paragraph mark after it.
                    for (int i = 0; i < Text.Length; i++)
                    {
                        if (Text[i] == '\r')
                            bounds.Add(i + 1);
                        else if (".!?".IndexOf(Text[i]) >= 0 && (i + 1 == Text.Length || char.IsWhiteSpace(Text[i + 1])))
                        {
                            int next = i + 1;
                            while (next < Text.Length && Text[next] != '\r' && char.IsWhiteSpace(Text[next]))
                                next++;
                            if (next < Text.Length && Text[next] == '\r')
                                next++;
                            bounds.Add(next);
                            i = next - 1;
                        }
                    }
                    break;
                default:
                    for (int i = 0; i < Text.Length; i++)
                        if (Text[i] == '\r')
                            bounds.Add(i + 1);
                    break;
            }
            return bounds.ToList();
        }

        internal static WdColorIndex ColorIndexOf(int rgb)
        {
            // A colour given as RGB has no index of its own here.
            return rgb == Mixed ? (WdColorIndex)Mixed : rgb == (int)WdColor.wdColorAutomatic ? WdColorIndex.wdAuto : WdColorIndex.wdByAuthor;
        }
    }

    public class Paragraphs
    {
        private readonly Document _document;

        internal Paragraphs(Document document)
        {
            _document = document;
        }

        public Paragraph First => new Paragraph(_document.Range(0, _document.Bounds(WdUnits.wdParagraph)[1]));
    }

    public class Paragraph
    {
        internal Paragraph(Range range)
        {
            Range = range;
        }

        public Range Range { get; }
    }

    public class Selection
    {
        private readonly Application _application;
        private int _start;
        private int _end;

        internal Selection(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Moving one end past the other drags the other along, as in Word.
        /// </summary>
        public int Start
        {
            get { return _start; }
            set { _start = value; _end = Math.Max(_start, _end); }
        }

        public int End
        {
            get { return _end; }
            set { _end = value; _start = Math.Min(_start, _end); }
        }

        /// <summary>
        /// A new range over the selection; changing it leaves the selection where it is.
        /// </summary>
        public Range Range => new Range(_application.ActiveDocument, _start, _end);
    }

    public class TextRetrievalMode
    {
        public bool IncludeFieldCodes { get; set; }

        public bool IncludeHiddenText { get; set; }
    }

    public class Range
    {
        private readonly Document _document;
        private int _start;
        private int _end;

        internal Range(Document document, int start, int end)
        {
            _document = document;
            SetRange(start, end);
        }

        public Document Document => _document;

        public Application Application => _document.Application;

        public TextRetrievalMode TextRetrievalMode { get; } = new TextRetrievalMode();

        public int Start
        {
            get { return _start; }
            set { _start = Clamp(value); _end = Math.Max(_start, _end); }
        }

        public int End
        {
            get { return _end; }
            set { _end = Clamp(value); _start = Math.Min(_start, _end); }
        }

        public string Text => _document.Text.Substring(_start, _end - _start);

        public Range Duplicate => new Range(_document, _start, _end);

        public WdColorIndex HighlightColorIndex
        {
            get { return (WdColorIndex)Same(_document.Highlights); }
            set { Fill(_document.Highlights, (int)value); }
        }

        public WdLanguageID LanguageID
        {
            get { return (WdLanguageID)Same(_document.Languages); }
            set { Fill(_document.Languages, (int)value); }
        }

        public Font Font => new Font(this);

        public Words Words => new Words(this);

        public Characters Characters => new Characters(this);

        public Find Find => _find ?? (_find = new Find(this));
        private Find _find;

        public void SetRange(int Start, int End)
        {
            _start = Clamp(Start);
            _end = Math.Max(_start, Clamp(End));
        }

        public void Select()
        {
            _document.Application.ActiveDocument = _document;
            _document.Application.Selection.End = _end;
            _document.Application.Selection.Start = _start;
            _document.Application.Selection.End = _end;
        }

        public void Collapse(ref object Direction)
        {
            if (Convert.ToInt32(Direction) == (int)WdCollapseDirection.wdCollapseStart)
                _end = _start;
            else
                _start = _end;
        }

        public void WholeStory()
        {
            SetRange(0, _document.Text.Length);
        }

        /// <summary>
        /// Widens the range to whole units; a collapsed range takes the unit it stands in.
        /// </summary>
        public int Expand(ref object Unit)
        {
            int length = _end - _start;
            List<int> bounds = _document.Bounds((WdUnits)Unit);
            int position = Math.Max(0, Math.Min(_start, _document.Text.Length - 1));
            _start = bounds.Last(bound => bound <= position);
            _end = bounds.First(bound => bound >= Math.Max(_end, position + 1));
            return _end - _start - length;
        }

        /// <summary>
        /// Collapses the range, to its end going forward and its start going back, then moves it by
        /// Count units, never past the last paragraph mark; returns the units moved.
        /// </summary>
        public int Move(ref object Unit, ref object Count)
        {
            int count = Convert.ToInt32(Count);
            int position = count > 0 ? _end : _start;
            int moved = Step(ref position, (WdUnits)Unit, count, _document.Text.Length - 1);
            _start = _end = position;
            return moved;
        }

        public int MoveStart(ref object Unit, ref object Count)
        {
            int position = _start;
            int moved = Step(ref position, (WdUnits)Unit, Convert.ToInt32(Count), _document.Text.Length);
            Start = position;
            return moved;
        }

        public int MoveEnd(ref object Unit, ref object Count)
        {
            int position = _end;
            int moved = Step(ref position, (WdUnits)Unit, Convert.ToInt32(Count), _document.Text.Length);
            End = position;
            return moved;
        }

        private int Step(ref int position, WdUnits unit, int count, int last)
        {
            List<int> bounds = _document.Bounds(unit);
            int moved = 0;
            while (moved < Math.Abs(count))
            {
                int from = position;
                int next = count > 0
                    ? bounds.Where(bound => bound > from && bound <= last).DefaultIfEmpty(-1).First()
                    : bounds.Where(bound => bound < from).DefaultIfEmpty(-1).Last();
                if (next < 0)
                    break;
                position = next;
                moved++;
            }
            return count < 0 ? -moved : moved;
        }

        internal int Same(int[] values)
        {
            if (_start == _end)
                return values.Length == 0 ? 0 : values[Math.Min(_start, values.Length - 1)];
            for (int i = _start + 1; i < _end; i++)
                if (values[i] != values[_start])
                    return Document.Mixed;
            return values[_start];
        }

        internal void Fill(int[] values, int value)
        {
            for (int i = _start; i < _end; i++)
                values[i] = value;
        }

        private int Clamp(int position)
        {
            return Math.Max(0, Math.Min(position, _document.Text.Length));
        }
    }

    public class Font
    {
        private readonly Range _range;
        private WdColorIndex? _colorIndex;

        internal Font(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// On a range, the colour index of its text; on a Find, the colour index searched for.
        /// </summary>
        public WdColorIndex ColorIndex
        {
            get { return _range == null ? _colorIndex ?? WdColorIndex.wdAuto : Document.ColorIndexOf(_range.Same(_range.Document.FontColors)); }
            set { _colorIndex = value; }
        }

        internal WdColorIndex? SearchedColorIndex => _colorIndex;

        public WdColor Color
        {
            get { return (WdColor)_range.Same(_range.Document.FontColors); }
            set { _range.Fill(_range.Document.FontColors, (int)value); }
        }

        public ColorFormat TextColor => new ColorFormat(_range);
    }

    public class ColorFormat
    {
        private readonly Range _range;

        internal ColorFormat(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// Red in the low byte, then green, then blue.
        /// </summary>
        public int RGB
        {
            get { return _range.Same(_range.Document.FontColors); }
            set { _range.Fill(_range.Document.FontColors, value); }
        }
    }

    public class Words
    {
        private readonly Range _range;

        internal Words(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// The words that the range touches.
        /// </summary>
        public int Count
        {
            get
            {
                List<int> bounds = _range.Document.Bounds(WdUnits.wdWord);
                return Enumerable.Range(0, bounds.Count - 1).Count(i => bounds[i] < _range.End && bounds[i + 1] > _range.Start);
            }
        }
    }

    public class Characters
    {
        private readonly Range _range;

        internal Characters(Range range)
        {
            _range = range;
        }

        public int Count => _range.End - _range.Start;

        /// <summary>
        /// Character index, counted from 1.
        /// </summary>
        public Range this[int index] => _range.Document.Range(_range.Start + index - 1, _range.Start + index);
    }

    public class Find
    {
        private readonly Range _range;

        internal Find(Range range)
        {
            _range = range;
            ClearFormatting();
        }

        /// <summary>
        /// -1 looks for highlighted text, 0 for text without highlight, 9999999 ignores highlight.
        /// </summary>
        public int Highlight { get; set; }

        public Font Font { get; private set; }

        public WdFindWrap Wrap { get; set; }

        public void ClearFormatting()
        {
            Highlight = Document.Mixed;
            Font = new Font(null);
        }

        /// <summary>
        /// Looks forward from the end of the range, or back from its start when Forward is false,
        /// for the nearest run of text with the formatting asked for, and moves the range onto it;
        /// false, with the range unchanged, when none is left.
        /// </summary>
        public bool ExecuteOld(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards, ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format, ref object ReplaceWith, ref object Replace)
        {
            Document document = _range.Document;
            Func<int, bool> matches = i =>
                (Highlight == Document.Mixed || (document.Highlights[i] != 0) == (Highlight != 0))
                && (Font.SearchedColorIndex == null || Document.ColorIndexOf(document.FontColors[i]) == Font.SearchedColorIndex);
            if (Forward is false)
            {
                int runEnd = _range.Start;
                while (runEnd > 0 && !matches(runEnd - 1))
                    runEnd--;
                if (runEnd == 0)
                    return false;
                int runStart = runEnd;
                while (runStart > 0 && matches(runStart - 1))
                    runStart--;
                _range.SetRange(runStart, runEnd);
                return true;
            }
            int start = _range.End;
            while (start < document.Text.Length && !matches(start))
                start++;
            if (start >= document.Text.Length)
                return false;
            int end = start;
            while (end < document.Text.Length && matches(end))
                end++;
            _range.SetRange(start, end);
            return true;
        }
    }
}

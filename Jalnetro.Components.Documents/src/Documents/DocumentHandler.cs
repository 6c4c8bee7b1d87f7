/*
 * Reads a document for speech through an IDocument<T> and its text ranges. It finds the word,
 * sentence or paragraph at the caret or selection, steps to the previous or next section, and
 * highlights spoken words and ranges. Every lookup starts from TextRangeFromSelection, so the
 * document's selection is the shared state. Many methods call Select() to move the selection onto
 * the section they found, and the next lookup starts from there. Text meant for speech gets a
 * numbered SAPI 5 bookmark before each word, counted like the word Ids. HighlightSelectedRange,
 * HighlightWordRange and _sectionRange hold the ranges last highlighted, so later calls can extend
 * or remove the highlight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Jalnetro.Components.Common;
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Common.Text;
using Jalnetro.Components.Documents.API;
using Jalnetro.Components.Logger;
using Jalnetro.Components.WindowsAPI;

namespace Jalnetro.Components.Documents.Documents
{
    /// <summary>
    /// T is the document's native range type; the handler works only through IDocument&lt;T&gt; and
    /// IDocumentTextRange&lt;T&gt;.
    /// </summary>
    public class DocumentHandler<T> : DocumentBase, IDocumentHandler, IDocumentHandlerFromCaretHighlighting
    {
        private nint _windowHandle;
        private IDocument<T> _document;
        /// <summary>
        /// Calls TextRangeFromSelection on every read instead of caching the result, so it follows
        /// the selection as it moves.
        /// </summary>
        protected IDocumentTextRange<T> CurrentRange => _document.TextRangeFromSelection(false);
        protected virtual IDocumentTextRange<T> HighlightWordRange { get; set; }
        protected virtual IDocumentTextRange<T> HighlightSelectedRange { get; set; }
        /// <summary>
        /// Range of the sentence whose words HighlightWord is marking; each word range is cut from
        /// a copy of it.
        /// </summary>
        private IDocumentTextRange<T> _sectionRange;
        public string Name { get; private set; }
        private readonly ILogger Logger = Jalnetro.Components.Logger.Logger.Current.Get(typeof(DocumentHandler<T>));
        /// <summary>
        /// With SAPI5_POSTMARK it forms the SAPI 5 bookmark tag placed before each spoken word, for
        /// example &lt;bookmark mark ='3'/&gt; before the third word.
        /// </summary>
        private const string SAPI5_PREMARK = "<bookmark mark ='";
        private const string SAPI5_POSTMARK = "'/>";
        private int _currentRangeLength;

        /// <summary>
        /// Initialise runs here, so the document is initialised during construction, and its bool
        /// result is discarded.
        /// </summary>
        public DocumentHandler(Common.WindowTypes.WindowTypeEventArgs evArgs, string name, IDocument<T> document, SpeechIntegrationFeatures allowedSpeechFeatures = SpeechIntegrationFeatures.None) : base()
        {
            _windowHandle = evArgs.WindowHandle;
            Name = name;
            _document = document;
            AllowedSpeechFeatures = allowedSpeechFeatures;

            Initialise();
        }

        public bool Initialise()
        {
            return _document.Initialise();
        }

        /// <summary>
        /// Prefers the current selection, and only when that gives no text does it read the section
        /// at the caret for selectionType. The result is bookmark-tagged text, or an empty string
        /// when nothing was found.
        /// </summary>
        public string GetTextForSpeech(SelectionType selectionType)
        {
            TextData textData = GetSelectedTextObject();
            if (string.IsNullOrEmpty(textData.Text))
            {
                textData = GetSectionFromCarat(selectionType);
            }
            return BookmarkTextData(textData);
        }

        /// <summary>
        /// Replaces Text in place and returns the same object. Words and Sentences keep their
        /// positions in the plain text, while Text holds the tagged string.
        /// </summary>
        private TextData BookmarkTextDataEx(TextData textData)
        {
            textData.Text = BookmarkTextData(textData);
            return textData;
        }

        /// <summary>
        /// Tags each match from BookmarkedWords with its number and appends a space. If the matches
        /// are Hi and there, the result is &lt;bookmark mark ='1'/&gt;Hi &lt;bookmark mark
        /// ='2'/&gt;there followed by a trailing space.
        /// </summary>
        private string BookmarkTextData(TextData textData)
        {
            if (textData == null || string.IsNullOrEmpty(textData.Text))
            {
                return string.Empty;
            }
            
            StringBuilder sb = new StringBuilder();
            // Starts at 1 so bookmark numbers line up with word Ids, which
            // GetTextDataFromTextSection also numbers from 1.
            int i = 1;
            foreach (Match item in BookmarkedWords(textData.Text))
            {
                sb
                   .Append(SAPI5_PREMARK)
                   .Append(i++)
                   .Append(SAPI5_POSTMARK)
                   .Append(item.Value + " ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Word is also the fallback for any value not listed, and None returns only what is
        /// already selected.
        /// </summary>
        public TextData GetSectionFromCarat(SelectionType selectionType)
        {
            TextData textData;
            switch (selectionType)
            {
                case SelectionType.Word:
                default:
                    textData = GetTextRangeInformationFromCaratByWord();
                    break;
                case SelectionType.Sentence:
                    textData = GetTextRangeInformationFromCarat();
                    break;

                case SelectionType.Paragraph:

                    // Without AlowReadingByParagraph, a paragraph request reads the caret's
                    // sentence instead.
                    if (IsFeatureAllowed(SpeechIntegrationFeatures.AlowReadingByParagraph))
                    {
                        var docText = _document.TextRangeFromSelection(false).ExpandToParagraph();
                        // Selecting the paragraph makes it the starting point for the next or
                        // previous step.
                        docText.Select();
                        textData = GetTextDataFromRange(docText);
                    }
                    else
                    {
                        textData = GetTextRangeInformationFromCarat();
                    }
                    break;
                case SelectionType.None:
                    textData = GetSelectedTextObject();
                    break;
            }

            return textData;
        }

        public TextData GetNextSectionFromCarat(SelectionType selectionType, bool forSpeaking)
        {
            return GetDifferentRangeFromCarat(Direction.Next, selectionType, forSpeaking);
        }

        public TextData GetPreviousSectionFromCarat(SelectionType selectionType, bool forSpeaking)
        {
            return GetDifferentRangeFromCarat(Direction.Previous, selectionType, forSpeaking);
        }

        /// <summary>
        ///  For reading from the caret to the end of the sentence
        /// </summary>
        public TextData GetTextFromCaratToSentEnd()
        {
            return GetTextRangeInformationFromCarat(true);
        }

        /// <summary>
        ///  Highlights the word in the document as it is being read aloud via speech
        /// </summary>
        /// <param name="highlightWordType">
        ///     Highlight option either track pos or system selection
        /// </param>
        /// <param name="textSection">
        ///     Word to highlight
        ///     start Index of the word (TextSectionInfo.StartIndex) is required for highlighting
        /// </param>
        public void HighlightWord(HighlightWordType highlightWordType, TextSectionInfo textSection)
        {
            // Only system-selection highlighting is handled; any other highlightWordType leaves
            // the document unchanged.
            switch (highlightWordType)
            {
                case HighlightWordType.HighlightWordBySystemSelection:
                    // Collapses a copy of the section's range to its start, then offsets by the
                    // word's start and extends by its length; StartIndex is relative to the section
                    // start. Start 4, length 3 highlights characters 4 to 6. The section's range is
                    // the selection until its first word is selected, so it is kept from then on.
                    if (textSection.Id == 1 || _sectionRange == null)
                    {
                        _sectionRange = CurrentRange;
                    }
                    HighlightWordRange = _sectionRange.Duplicate();
                    HighlightWordRange.SetEndPoint(
                        DocumentTextRangeEndPoint.End,
                        HighlightWordRange,
                        DocumentTextRangeEndPoint.Start);

                    HighlightWordRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start, textSection.StartIndex);
                    HighlightWordRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.End, textSection.Length);
                    HighlightWordRange.HighlightRange(HighlightRangeType.HighlightRangeBySystemSelection, GetHighlightBackColorFn());
                    break;
            }
        }

        /// <summary>
        /// Highlight range; the range highlighted is kept, so RemoveRangeHighlight takes off what
        /// was put on it.
        /// </summary>
        public void HighlightRange(HighlightRangeType highlightRangeType, HighlightRangeColor highlightRangeColor, byte R, byte G, byte B)
        {
            // The selection is read once here, and each case casts that same range to the
            // interface for its highlight style. The colour enum is used for background
            // highlighting and the RGB bytes for font highlighting.
            HighlightSelectedRange = CurrentRange;
            switch (highlightRangeType)
            {
                case HighlightRangeType.HighlightRangeBySystemSelection:
                    if (HighlightSelectedRange != null)
                        (HighlightSelectedRange as IHighlightRangeBySystemSelection).HighlightRangeBySystemSelection();
                    break;
                case HighlightRangeType.HighlightRangeBackground:
                    if (HighlightSelectedRange != null)
                        (HighlightSelectedRange as IHighlightRangeByBackgroundColor).HighlightRangeByBackgroundColor(highlightRangeColor);
                    break;
                case HighlightRangeType.HighlightRangeFont:
                    if (HighlightSelectedRange != null)
                        (HighlightSelectedRange as IHighlightRangebyFontColor).HighlightRangeByFontColor(R, G, B);
                    break;
                case HighlightRangeType.HighlightRangeBackgroundAndFont:
                    // Background first, then font colour, both on the same range.
                    if (HighlightSelectedRange != null)
                    {
                        (HighlightSelectedRange as IHighlightRangeByBackgroundColor).HighlightRangeByBackgroundColor(highlightRangeColor);
                        (HighlightSelectedRange as IHighlightRangebyFontColor).HighlightRangeByFontColor(R, G, B);
                    }
                    break;
            }
        }

        /// <summary>
        /// Does nothing while HighlightSelectedRange is still null, that is, before any range has
        /// been highlighted.
        /// </summary>
        public void RemoveRangeHighlight()
        {
            if (HighlightSelectedRange != null)
            {
                HighlightSelectedRange.RemoveRangeHighlight();
            }
        }

        #region Private Methods

        /// <summary>
        /// Returns an empty new TextData when there is no range, when the selection is collapsed,
        /// or when an exception is thrown, which is logged. GetTextForSpeech relies on that empty
        /// Text to fall back to the caret.
        /// </summary>
        private TextData GetSelectedTextObject()
        {
            TextData retVal = new TextData();
            try
            {
                IDocumentTextRange<T> currentRange = _document.TextRangeFromSelection(false);
                if (currentRange == null)
                {
                    this.Logger.Warn("No selected text found");
                    return retVal;
                }
                if (currentRange.AreStartAndEndPointsAtSamePosition())
                {
                    this.Logger.Warn("No selected text found");
                    return retVal;
                }
                retVal = GetTextDataFromRange(currentRange);

            }
            catch (Exception ex)
            {
                Logger.Error("Problem finding selected text in document", ex);
            }
            return retVal;
        }

        /// <summary>
        /// GetTextInfo splits the range's text into words and sentences, and ranges that can report
        /// a language also attach it. When the whole range reports language ID 9999999, each word's
        /// language is looked up separately.
        /// </summary>
        private TextData GetTextDataFromRange(IDocumentTextRange<T> range)
        {
            TextData retVal = GetTextInfo(range.GetText());

            if (range is ITextRangeLanguageProvider textRange)
            {
                retVal.Language = textRange.GetLanguageInfo();

                if (retVal.Language.LanguageID == 9999999)
                {
                    GetLanguageIDForEachWord(range, retVal.Words);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Each word gets its own copy of the range. The copy's start moves to the word's
        /// StartIndex, its end collapses onto the start, and then the end moves by Length, so
        /// StartIndex 5 and Length 4 cover characters 5 to 8. The direct cast throws if a copy does
        /// not implement ITextRangeLanguageProvider.
        /// </summary>
        private void GetLanguageIDForEachWord(IDocumentTextRange<T> range, List<TextSectionInfo> wordInfos)
        {
            foreach (var item in wordInfos)
            {
                var currentRange = range.Duplicate();
                currentRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start, item.StartIndex);
                currentRange.SetEndPoint(DocumentTextRangeEndPoint.End, currentRange, DocumentTextRangeEndPoint.Start);
                currentRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.End, item.Length);
                item.LanguageInfo = ((ITextRangeLanguageProvider)currentRange).GetLanguageInfo();
            }
        }

        /// <summary>
        /// SelectionType.None matches no case and gives an empty TextData. With forSpeaking, Text
        /// becomes bookmark-tagged as in BookmarkTextDataEx.
        /// </summary>
        private TextData GetDifferentRangeFromCarat(Direction direction, SelectionType selectionType, bool forSpeaking)
        {
            TextData textData = new TextData();
            switch (selectionType)
            {
                case SelectionType.Word:
                    textData = GetDifferentRangeFromCaratBySection(TextSectionType.Word, direction);
                    break;
                case SelectionType.Sentence:
                    textData = GetDifferentRangeFromCaratBySection(TextSectionType.Sentence, direction);
                    break;
                case SelectionType.Paragraph:
                    // Without AlowReadingByParagraph, paragraph steps fall back to sentence steps.
                    if (IsFeatureAllowed(SpeechIntegrationFeatures.AlowReadingByParagraph))
                    {
                        textData = GetDifferentRangeFromCaratByParagraph(direction);
                    }
                    else
                    {
                        textData = GetDifferentRangeFromCaratBySection(TextSectionType.Sentence, direction);
                    }
                    break;
            }

            if (forSpeaking)
            {
                return BookmarkTextDataEx(textData);
            }

            return textData;
        }

        /// <summary>
        /// Returns an empty TextData when there is no selection, when ContinuousReading is not
        /// allowed, or when the move reports false.
        /// </summary>
        private TextData GetDifferentRangeFromCaratBySection(TextSectionType sectionType, Direction direction)
        {
            IDocumentTextRange<T> selectedRange = _document.TextRangeFromSelection(false);
            if (selectedRange == null || !IsFeatureAllowed(SpeechIntegrationFeatures.ContinuousReading))
            {
                return new TextData();
            }

            bool moved = selectedRange.MoveEndPointBySectionType(sectionType, direction);
            if (!moved)
            {
                return new TextData();
            }

            // The lookups below read the selection afresh instead of using selectedRange, so they
            // see the move only through the document's selection.
            switch (sectionType)
            {
                case TextSectionType.Word:
                    return GetTextRangeInformationFromCaratByWord();
                case TextSectionType.Sentence:
                    return GetTextRangeInformationFromCarat();
            }
            // Section types other than Word and Sentence give an empty result.
            return new TextData();
        }

        /// <summary>
        /// Builds TextData for one word or sentence from its paragraph's TextData. A word becomes
        /// the only entry in Words, with StartIndex 0 and Id 1. A sentence becomes the only entry
        /// in Sentences, and the paragraph words inside it are added with Ids from 1 and StartIndex
        /// relative to the sentence. These word objects are the paragraph's own and are changed in
        /// place, so paragraphTextInfo no longer holds paragraph offsets afterwards.
        /// </summary>
        private TextData GetTextDataFromTextSection(TextSectionInfo textSection, TextSectionType sectionType, TextData paragraphTextInfo, int caratPositionInParagraph = 0, bool caretToSentenceEnd = false)
        {
            TextData retVal = new TextData();
            retVal.Sentences = new List<TextSectionInfo>();
            retVal.Words = new List<TextSectionInfo>();

            if (textSection != null)
            {
                retVal.Language = paragraphTextInfo.Language;

                retVal.Text = textSection.Text;

                if (sectionType == TextSectionType.Word)
                {
                    textSection.StartIndex = 0;
                    textSection.Id = 1;
                    textSection.IsWord = true;
                    retVal.Words.Add(textSection);
                }
                else if (sectionType == TextSectionType.Sentence)
                {
                    retVal.Sentences.Add(textSection);

                    int i = 1;
                    int offsetPos = 0;
                    int offsetLen = 0;
                    foreach (var item in paragraphTextInfo.Words)
                    {
                        // From the caret on, this keeps words that end at or after the caret and
                        // start before the sentence ends; the first kept word and the text are
                        // both cut at the caret.
                        if (caretToSentenceEnd)
                        {
                            if ((item.StartIndex + item.Length >= caratPositionInParagraph) &&
                                (item.StartIndex < (textSection.StartIndex + textSection.Length)))
                            {
                                if (i == 1)
                                {
                                    // Counts the characters of the first word that lie before the
                                    // caret, or 0 when the caret is before the word. Example:
                                    // sentence 'The cat sat.' at paragraph offset 10, caret at 15
                                    // inside cat (14 to 16), gives offsetLen 1. Text then becomes
                                    // 'at sat.', and the word becomes 'at' at 0 with length 2.
                                    offsetLen = caratPositionInParagraph - item.StartIndex;
                                    if (offsetLen < 0)
                                    {
                                        offsetLen = 0;
                                    }

                                    retVal.Text = retVal.Text.Substring(item.StartIndex - textSection.StartIndex + offsetLen);
                                    offsetPos = item.StartIndex;
                                    item.StartIndex = 0;
                                    item.Text = item.Text.Substring(offsetLen);
                                    item.Length = item.Text.Length;
                                }
                                else
                                {
                                    // Continuing the example, sat at 18 becomes 18 - 14 - 1 = 3,
                                    // its place in 'at sat.'. A caret just after a word keeps that
                                    // word as an empty first entry.
                                    item.StartIndex = item.StartIndex - offsetPos - offsetLen;
                                }

                                item.sectionType = TextSectionType.Sentence;
                                item.Id = i;
                                retVal.Words.Add(item);
                                i++;
                            }
                        }
                        else
                        {
                            // For the whole sentence, words starting inside it are kept and
                            // shifted, so a word at 24 in a sentence starting at 20 gets
                            // StartIndex 4.
                            if ((item.StartIndex >= textSection.StartIndex) &&
                            (item.StartIndex < (textSection.StartIndex + textSection.Length)))
                            {
                                item.sectionType = TextSectionType.Sentence;
                                item.StartIndex = item.StartIndex - textSection.StartIndex;
                                item.Id = i;
                                retVal.Words.Add(item);
                                i++;
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns null for section types other than Sentence and Word.
        /// </summary>
        private List<TextSectionInfo> GetSectionInfoForSectionType(TextData paragraphTextInfo, TextSectionType sectionType)
        {
            List<TextSectionInfo> currentInfo = null;
            if (sectionType == TextSectionType.Sentence)
            {
                currentInfo = paragraphTextInfo.Sentences;
            }
            else if (sectionType == TextSectionType.Word)
            {
                currentInfo = paragraphTextInfo.Words;
            }
            return currentInfo;
        }

        /// <summary>
        /// Moves the selection range to the next or previous paragraph and selects it; empty when
        /// there is none.
        /// </summary>
        private TextData GetDifferentRangeFromCaratByParagraph(Direction direction)
        {
            // Needs ContinuousReading; the paragraph is read first, and then Select moves the
            // selection onto it.
            if (!IsFeatureAllowed(SpeechIntegrationFeatures.ContinuousReading))
            {
                return new TextData();
            }

            IDocumentTextRange<T> range = _document.TextRangeFromSelection(false);
            // A false result from the move means there is no paragraph in that direction, and an
            // empty TextData is returned.
            if (!(direction == Direction.Next ? range.MoveToNextParagraph() : range.MoveToPreviousParagraph()))
            {
                return new TextData();
            }

            TextData paragraphTextInfo = GetTextDataFromRange(range);
            range.Select();
            return paragraphTextInfo;
        }

        /// <summary>
        /// Returns the selected text if there is any. With a collapsed selection, whose text is
        /// empty, the range is widened to the word at the caret, read again, and selected.
        /// </summary>
        private TextData GetTextRangeInformationFromCaratByWord()
        {
            if (_document.TextRangeFromSelection(false) == null)
            {
                return new TextData();
            }

            IDocumentTextRange<T> selectedRange = _document.TextRangeFromSelection(false);

            TextData retValue = GetTextDataFromRange(selectedRange);

            if (string.IsNullOrEmpty(retValue.Text))
            {
                selectedRange.ExpandToWord();
                retValue = GetTextDataFromRange(selectedRange);

                selectedRange.Select();
            }

            return retValue;
        }

        /// <summary>
        /// Finds the sentence around the caret in its paragraph, selects it, and returns it with
        /// its words. With caretToSentenceEnd, only the part from the caret on is returned and
        /// selected.
        /// </summary>
        private TextData GetTextRangeInformationFromCarat(bool caretToSentenceEnd = false)
        {
            IDocumentTextRange<T> selectedRange = _document.TextRangeFromSelection(false);
            if (selectedRange == null)
            {
                return new TextData();
            }

            try
            {
                IDocumentTextRange<T> range = selectedRange.Duplicate().ExpandToParagraph();
                TextData paragraphTextInfo = GetTextDataFromRange(range);
                // Cuts the paragraph copy back to the selection start, so its text runs from the
                // paragraph start to the caret and its length is the caret's offset. Example:
                // paragraph 'Hi. The cat sat.' with the caret before cat gives 'Hi. The ', offset
                // 8.
                range.SetEndPoint(DocumentTextRangeEndPoint.End, selectedRange, DocumentTextRangeEndPoint.Start);

                string sFrag = range.GetText();

                int caratPositionInParagraph = 0;
                if (sFrag != null)
                {
                    caratPositionInParagraph = sFrag.Length;
                }

                var sentenceList = GetSectionInfoForSectionType(paragraphTextInfo, TextSectionType.Sentence);
                TextSectionInfo currentSentenceInfo;
                // A caret before the first sentence start takes the first sentence; otherwise the
                // last sentence starting at or before the caret is used. With sentence starts 0
                // and 4 and the caret at 8, the sentence at 4 is chosen.
                if (caratPositionInParagraph < sentenceList.First().StartIndex)
                {
                    currentSentenceInfo = sentenceList.First();
                }
                else
                {
                    currentSentenceInfo = sentenceList.Where(section => section.StartIndex <= caratPositionInParagraph).Last();
                }

                // The start moves back by the caret offset minus the sentence start and never
                // moves forwards, so 4 - 8 = -4 puts it at 4. The end moves by the same amount
                // plus the sentence length, so from a collapsed caret at 8 with length 12 it lands
                // at 16, the sentence end.
                selectedRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start
                                                    , Math.Min(-caratPositionInParagraph + currentSentenceInfo.StartIndex, 0));
                selectedRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.End
                , Math.Min(-caratPositionInParagraph + currentSentenceInfo.StartIndex, 0) + currentSentenceInfo.Length);

                // Selecting the sentence makes it the starting point for the next or previous
                // step.
                selectedRange.Select();
                TextData retVal = GetTextDataFromTextSection(currentSentenceInfo
                 , TextSectionType.Sentence, paragraphTextInfo, caratPositionInParagraph, caretToSentenceEnd);

                if (caretToSentenceEnd)
                {
                    // Moves the selection start forward by the number of characters cut off, so
                    // only the part from the caret stays selected. 'The cat sat.' (12) cut to 'at
                    // sat.' (7) moves it by 5.
                    selectedRange.MoveEndPointByCharacter(DocumentTextRangeEndPoint.Start,
                                                    currentSentenceInfo.Text.Length - retVal.Text.Length);
                    selectedRange.Select();
                }

                return retVal;
            }
            catch (Exception)
            {
                // Any failure, such as an empty sentence list, returns the selection's own text as
                // it stands at that point.
                return GetTextDataFromRange(selectedRange);
            }
        }

        /// <summary>
        /// Stores the current selection as HighlightSelectedRange and paints its background with
        /// the colour from GetHighlightBackColorFn. HighlightWord(int), IsEndOfDocument and
        /// RemoveAllHighlights then use that stored range.
        /// </summary>
        public void HighlightCurrentRange()
        {
            HighlightSelectedRange = CurrentRange;
            HighlightSelectedRange.HighlightRange(HighlightRangeType.HighlightRangeBackground, GetHighlightBackColorFn());
        }
        
        /// <summary>
        /// Works on the range stored by the last HighlightCurrentRange or HighlightRange call;
        /// before either call, HighlightSelectedRange is null.
        /// </summary>
        public void HighlightWord(int wordNumber)
        {
            HighlightSelectedRange.HighlightWord(wordNumber);
        }

        public bool IsTextSelected(nint activeChildWindow)
        {
            return _document.IsTextSelected(activeChildWindow);
        }

        /// <summary>
        /// To remove highlights in the document when stop speech feature is invoked
        /// </summary>
        public void RemoveAllHighlights()
        {
            // Either stored range may still be null, and a null range is skipped.
            if (HighlightWordRange != null)
                HighlightWordRange.RemoveAllHighlights();
            if (HighlightSelectedRange != null)
                HighlightSelectedRange.RemoveAllHighlights();
        }

        #endregion Private Methods

        /// <summary>
        /// Reports true when no range has been highlighted yet.
        /// </summary>
        public bool IsEndOfDocument()
        {
            return HighlightSelectedRange?.IsEndOfDocument() ?? true;
        }

        public string GetPreviousRange(SelectionType selectionType, bool forSpeaking)
        {
            return GetDifferentRange(Direction.Previous, selectionType, forSpeaking);
        }

        public string GetNextRange(SelectionType selectionType, bool forSpeaking)
        {
            return GetDifferentRange(Direction.Next, selectionType, forSpeaking);
        }

        /// <summary>
        /// Returns null, not an empty string, when the step gives no text or throws; exceptions are
        /// logged, not rethrown.
        /// </summary>
        private string GetDifferentRange(Direction direction, SelectionType selectionType, bool forSpeaking)
        {
            try
            {
                var textData = GetDifferentRangeFromCarat(direction, selectionType, forSpeaking);
                if ((textData != null) && !string.IsNullOrEmpty(textData.Text))
                {
                    return textData.Text;
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Error while getting the {direction.ToString().ToLowerInvariant()} sentence range.", ex);
            }
            return null;
        }

        public bool IsInternalWindow(IntPtr hWnd)
        {
            // False when there is no selection range.
            return CurrentRange?.IsInternalWindow(hWnd) ?? false;
        }
    }
}

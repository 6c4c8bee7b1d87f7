/*
 * Builds a Word document handler over a Word document made from the given text, with helpers that
 * select a range and read the selection.
 */
using System;
using System.Linq;
using System.Reflection;
using Jalnetro.Components.Common.WindowTypes;
using Jalnetro.Components.Documents;
using Jalnetro.Components.Documents.Documents;
using Jalnetro.Components.Documents.MSWord;
using Word = Microsoft.Office.Interop.Word;

namespace Jalnetro.Components.Tests
{
    /// <summary>
    /// A Word handler built as DocumentHandlerFactory builds it, over the Word stand-in's document,
    /// handed to MSWordDocument as Word's window would hand it.
    /// </summary>
    internal class WordDocumentFixture
    {
        /// <summary>
        /// Offsets used across the tests: "Dr.Smith arrived." is 0–17, "He sat down." is 18–30, the
        /// paragraph mark is 30, and "The end came.\r" is 31–45.
        /// </summary>
        public const string Text = "Dr.Smith arrived. He sat down.\rThe end came.\r";
        /// <summary>
        /// It is declared const so tests can pass it in attribute arguments such as InlineData.
        /// </summary>
        public const SpeechIntegrationFeatures AllFeatures = SpeechIntegrationFeatures.ReadingSentenceFromCaretPosition
            | SpeechIntegrationFeatures.ContinuousReading | SpeechIntegrationFeatures.AlowReadingByParagraph;

        public Word.Document Document { get; }
        public DocumentHandler<Word.Range> Handler { get; }

        public WordDocumentFixture(SpeechIntegrationFeatures features = AllFeatures, string text = Text)
        {
            var evArgs = new WindowTypeEventArgs { WindowHandle = new IntPtr(42), WindowType = FocusWindowType.MSWord };
            var document = new MSWordDocument(evArgs.WindowHandle);
            Handler = new DocumentHandler<Word.Range>(evArgs, "MSWord", document, features);
            Document = new Word.Document(new Word.Application(), text);
            // The document goes into MSWordDocument's private _MSWordDoc field by reflection; if
            // that field is renamed, GetField returns null and SetValue throws.
            typeof(MSWordDocument).GetField("_MSWordDoc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(document, Document);
            Handler.GetHighlightBackColorFn = () => "Yellow";
        }

        /// <summary>
        /// It takes start and end offsets, unlike the PowerPoint fixture, which takes a start and a
        /// length.
        /// </summary>
        public void Select(int start, int end)
        {
            Document.Range(start, end).Select();
        }

        public string Selected => Document.Application.Selection.Range.Text;

        /// <summary>
        /// Builds the expected speech text: each word gets a bookmark numbered from 1 before it and
        /// a space after it.
        /// </summary>
        public static string Bookmarked(params string[] words)
        {
            return string.Concat(words.Select((word, i) => $"<bookmark mark ='{i + 1}'/>{word} "));
        }
    }
}

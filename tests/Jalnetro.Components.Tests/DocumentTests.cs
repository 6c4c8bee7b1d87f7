/*
 * Checks how a document handler over Word or PowerPoint objects reports language, selection, end
 * of document, its own window and allowed features, and how it splits text into words and
 * sentences. Each test builds a document, selects a range, calls the handler, and then asserts on
 * what comes back or on where the application's view ends up.
 */
using System;
using System.Linq;
using Jalnetro.Components.Common.WindowTypes;
using Jalnetro.Components.Documents;
using Jalnetro.Components.Documents.Documents;
using Jalnetro.Components.Documents.MSPowerPoint;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace Jalnetro.Components.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void MixedLanguageTextGetsALanguageForEachWord()
        {
            var word = new WordDocumentFixture(text: "Hello Bonjour.\r");
            word.Document.Range(6, 13).LanguageID = Word.WdLanguageID.wdFrench;
            word.Select(0, 14);

            var textData = word.Handler.GetSectionFromCarat(SelectionType.None);

            // The range spans two languages, so the whole reports 9999999 while each word keeps
            // its own ID; the French one comes from Range(6, 13), which covers "Bonjour".
            Assert.Equal(9999999, textData.Language.LanguageID);
            Assert.Equal(new[] { 1033, 1036 }, textData.Words.Select(w => w.LanguageInfo.LanguageID));
            Assert.Equal("wdFrench", textData.Words[1].LanguageInfo.LanguageName);
        }

        [Fact]
        public void TheDocumentTellsWhatIsSelectedWhereItEndsAndWhichWindowIsItsOwn()
        {
            var word = new WordDocumentFixture(SpeechIntegrationFeatures.ContinuousReading);
            word.Document.Application.ActiveWindow.Hwnd = 42;
            // Before any range is highlighted, a bare caret counts as no selection and reports end
            // of document.
            word.Select(3, 3);
            Assert.False(word.Handler.IsTextSelected(IntPtr.Zero));
            Assert.True(word.Handler.IsEndOfDocument());

            word.Select(0, 17);
            word.Handler.HighlightCurrentRange();
            Assert.True(word.Handler.IsTextSelected(IntPtr.Zero));
            Assert.False(word.Handler.IsEndOfDocument());

            // Characters 31 to 45 are "The end came.\r", the last paragraph, so this range reaches
            // the end. 42 matches the Hwnd set above and 7 does not. Paragraph reading is off
            // because only ContinuousReading was passed.
            word.Select(31, 45);
            word.Handler.HighlightCurrentRange();
            Assert.True(word.Handler.IsEndOfDocument());
            Assert.True(word.Handler.IsInternalWindow(new IntPtr(42)));
            Assert.False(word.Handler.IsInternalWindow(new IntPtr(7)));
            Assert.False(word.Handler.IsFeatureAllowed(SpeechIntegrationFeatures.AlowReadingByParagraph));
        }

        [Fact]
        public void TextIsSplitIntoWordsAndSentencesPastAbbreviationsSignsAndControlCharacters()
        {
            var word = new WordDocumentFixture(text: "\u000BMr.Jones paid $5 and 20%. Fine.\r");
            word.Select(0, 32);

            var textData = word.Handler.GetSectionFromCarat(SelectionType.None);

            Assert.Equal(new[] { "Mr.Jones", "paid", "$5", "and", "20%", "Fine" }, textData.Words.Select(w => w.Text));
            Assert.Equal(new[] { "Mr.Jones paid $5 and 20%.", "Fine." }, textData.Sentences.Select(s => s.Text));
            // Index 0 holds the control character, so the first sentence starts at 1, and "Fine."
            // starts at 27, right after "20%. ".
            Assert.Equal(new[] { 1, 27 }, textData.Sentences.Select(s => s.StartIndex));
        }

        [Fact]
        public void PowerPointWithNothingSelectedWalksOnToTheFirstShapeWithText()
        {
            var application = new PowerPoint.Application();
            var presentation = new PowerPoint.Presentation(application);
            var first = presentation.Slides.Add();
            first.Shapes.AddTextbox("");
            first.Shapes.AddTable();
            presentation.Slides.Add().Shapes.AddTextbox("Second slide. More.");
            var evArgs = new WindowTypeEventArgs { WindowType = FocusWindowType.PowerPoint };
            var document = new MSPowerPointDocument(evArgs.WindowHandle);
            var handler = new DocumentHandler<PowerPoint.TextRange>(evArgs, "PowerPoint", document, WordDocumentFixture.AllFeatures);
            // The handler and document are built first, and this assignment then gives the
            // document the application whose slides the asserts read.
            document._powerPointApp = application;

            // Asking whether text is selected leaves the view on the first slide; reading walks on.
            Assert.False(handler.IsTextSelected(IntPtr.Zero));
            // Slide 1 holds only an empty textbox and a table, so the first sentence is found on
            // slide 2, and reading it moves the view there.
            Assert.Equal(1, ((PowerPoint.Slide)application.ActiveWindow.View.Slide).SlideIndex);
            Assert.Equal("Second slide.", handler.GetSectionFromCarat(SelectionType.Sentence).Text);
            Assert.Equal(2, ((PowerPoint.Slide)application.ActiveWindow.View.Slide).SlideIndex);
        }
    }
}

/*
 * Checks that the handler moves the selection forward and back by sentence or paragraph: across
 * paragraphs in Word, and across shapes and slides in PowerPoint. Each call reads a section and
 * selects it, and the next call starts from that selection. Past the last section, a call yields
 * null, or for paragraphs a null Text. Moving on needs the ContinuousReading feature.
 */
using Jalnetro.Components.Documents;
using Xunit;

namespace Jalnetro.Components.Tests
{
    public class ReadingOnTests
    {
        [Fact]
        public void NextAndPreviousSentenceMoveTheSelectionAndStopAtTheEnd()
        {
            var word = new WordDocumentFixture();
            word.Select(0, 0);

            // From the caret in "Dr.Smith arrived.", the next sentence is "He sat down."; the
            // following call crosses the paragraph mark to "The end came.".
            Assert.Equal("He sat down.", word.Handler.GetNextSectionFromCarat(SelectionType.Sentence, false).Text);
            Assert.Equal("The end came.", word.Handler.GetNextRange(SelectionType.Sentence, false));
            // Nothing follows the last sentence, so null comes back and the selection stays on
            // "The end came.".
            Assert.Null(word.Handler.GetNextRange(SelectionType.Sentence, false));
            Assert.Equal("The end came.", word.Selected);
            Assert.Equal("He sat down.", word.Handler.GetPreviousRange(SelectionType.Sentence, false));
            Assert.Equal("He sat down.", word.Selected);
        }

        [Fact]
        public void PowerPointReadsOnFromShapeToShapeAndBack()
        {
            var powerPoint = new PowerPointDocumentFixture();
            powerPoint.Select(0, 0);

            Assert.Equal("Notes help too.", powerPoint.Handler.GetNextRange(SelectionType.Sentence, false));
            Assert.Equal("Notes help too.", powerPoint.Selected);
            // The first shape has no more sentences, so reading moves on to the shape on slide 2.
            Assert.Equal("Second slide here.", powerPoint.Handler.GetNextRange(SelectionType.Sentence, false));
            Assert.Equal("Second slide here.", powerPoint.Selected);
            Assert.Null(powerPoint.Handler.GetNextRange(SelectionType.Sentence, false));
            Assert.Equal("Notes help too.", powerPoint.Handler.GetPreviousRange(SelectionType.Sentence, false));
            Assert.Equal("Notes help too.", powerPoint.Selected);
        }

        [Fact]
        public void NextAndPreviousParagraphMoveByParagraph()
        {
            var word = new WordDocumentFixture();
            word.Select(21, 21);

            Assert.Equal("The end came.\r", word.Handler.GetNextSectionFromCarat(SelectionType.Paragraph, false).Text);
            // At the last paragraph the call still returns an object, but its Text is null.
            Assert.Null(word.Handler.GetNextSectionFromCarat(SelectionType.Paragraph, false).Text);
            Assert.Equal("Dr.Smith arrived. He sat down.\r", word.Handler.GetPreviousSectionFromCarat(SelectionType.Paragraph, false).Text);
            Assert.Equal("Dr.Smith arrived. He sat down.\r", word.Selected);

            // From inside the first or last paragraph there is no paragraph before or after it.
            word.Select(5, 5);
            Assert.Null(word.Handler.GetPreviousSectionFromCarat(SelectionType.Paragraph, false).Text);
            word.Select(35, 35);
            Assert.Null(word.Handler.GetNextSectionFromCarat(SelectionType.Paragraph, false).Text);
        }

        [Fact]
        public void CaretToSentenceEndReadsFromTheCaretWord()
        {
            var word = new WordDocumentFixture();
            word.Select(21, 21);

            // The caret at 21 is at the start of "sat", so the text runs from there to the
            // sentence end and becomes the selection.
            var textData = word.Handler.GetTextFromCaratToSentEnd();

            Assert.Equal("sat down.", textData.Text);
            Assert.Equal(new[] { "sat", "down" }, textData.Words.ConvertAll(w => w.Text));
            Assert.Equal("sat down.", word.Selected);
        }

        [Fact]
        public void ReadingOnNeedsContinuousReading()
        {
            var word = new WordDocumentFixture(SpeechIntegrationFeatures.None);
            word.Select(0, 0);

            // With no features enabled nothing is returned, and the caret stays at offset 0.
            Assert.Null(word.Handler.GetNextRange(SelectionType.Sentence, true));
            Assert.Equal(0, word.Document.Application.Selection.End);
        }
    }
}

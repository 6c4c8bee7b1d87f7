/*
 * Checks that the handler's highlighting changes Word and PowerPoint text and that removing it
 * restores what the text had before. The tests apply background and font-colour highlights to a
 * selected range, take them off again, and assert that earlier colours come back. Word tracking
 * selects each word in turn. Every fixture sets the highlight background to "Yellow", which is why
 * wdYellow is expected after HighlightCurrentRange.
 */
using Jalnetro.Components.Common.Enums;
using Jalnetro.Components.Documents;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace Jalnetro.Components.Tests
{
    public class HighlightTests
    {
        [Fact]
        public void HighlightingTheRangeReadThenRemovingAllGivesBackTheHighlightItHad()
        {
            var word = new WordDocumentFixture();
            // Characters 18 to 30 are "He sat down."; the green set here is what must come back
            // after removal.
            word.Document.Range(18, 30).HighlightColorIndex = Word.WdColorIndex.wdBrightGreen;
            word.Select(18, 30);

            word.Handler.HighlightCurrentRange();
            Assert.Equal(Word.WdColorIndex.wdYellow, word.Document.Range(18, 30).HighlightColorIndex);
            // The index counts from 1 within the highlighted range, so 1 is "He" and 2 is "sat".
            word.Handler.HighlightWord(2);
            Assert.Equal("sat", word.Selected);
            word.Handler.RemoveAllHighlights();

            Assert.Equal(Word.WdColorIndex.wdBrightGreen, word.Document.Range(18, 30).HighlightColorIndex);
            // Only the read range had a highlight before, so the text ahead of it stays
            // unhighlighted.
            Assert.Equal(Word.WdColorIndex.wdNoHighlight, word.Document.Range(0, 18).HighlightColorIndex);
        }

        [Fact]
        public void FontColourHighlightSetsWordsRgbAndIsTakenOffAgain()
        {
            var word = new WordDocumentFixture();
            word.Document.Range(18, 30).Font.TextColor.RGB = 255;
            word.Select(18, 30);

            word.Handler.HighlightRange(HighlightRangeType.HighlightRangeFont, HighlightRangeColor.None, 0, 128, 255);
            // Word packs RGB as red + green × 256 + blue × 65536, so (0, 128, 255) gives 0 + 32768
            // + 16711680 = 16744448; the 255 set earlier is pure red.
            Assert.Equal(128 * 256 + 255 * 65536, word.Document.Range(18, 30).Font.TextColor.RGB);
            word.Handler.RemoveRangeHighlight();

            Assert.Equal(255, word.Document.Range(18, 30).Font.TextColor.RGB);

            // A range that mixes colours gets each coloured span back: "mith" and "He sat" red.
            word.Document.Range(0, 8).Font.TextColor.RGB = 255;
            // Characters 4 to 24 cover red "mith", automatic " arrived. " and red "He sat ", so
            // removal must restore three separate spans.
            word.Select(4, 24);
            word.Handler.HighlightRange(HighlightRangeType.HighlightRangeFont, HighlightRangeColor.None, 0, 128, 255);
            word.Handler.RemoveRangeHighlight();

            Assert.Equal(255, word.Document.Range(0, 8).Font.TextColor.RGB);
            Assert.Equal(Word.WdColor.wdColorAutomatic, word.Document.Range(8, 18).Font.Color);
            Assert.Equal(255, word.Document.Range(18, 30).Font.TextColor.RGB);
        }

        [Fact]
        public void WordTrackingSelectsEachWordOfTheSentenceRead()
        {
            var word = new WordDocumentFixture();
            // The caret at 21 sits at the start of "sat", inside the sentence "He sat down.".
            word.Select(21, 21);
            var sentence = word.Handler.GetSectionFromCarat(SelectionType.Sentence);

            word.Handler.HighlightWord(HighlightWordType.HighlightWordBySystemSelection, sentence.Words[0]);
            Assert.Equal("He", word.Selected);
            word.Handler.HighlightWord(HighlightWordType.HighlightWordBySystemSelection, sentence.Words[1]);
            Assert.Equal("sat", word.Selected);
            word.Handler.HighlightWord(HighlightWordType.HighlightWordBySystemSelection, sentence.Words[2]);
            Assert.Equal("down", word.Selected);
        }

        [Fact]
        public void PowerPointWordTrackingSelectsEachWordOfTheSpanRead()
        {
            var powerPoint = new PowerPointDocumentFixture();
            powerPoint.Select(0, 0);
            var sentence = powerPoint.Handler.GetSectionFromCarat(SelectionType.Sentence);

            foreach (var word in sentence.Words)
            {
                powerPoint.Handler.HighlightWord(HighlightWordType.HighlightWordBySystemSelection, word);
                Assert.Equal(word.Text, powerPoint.Selected);
            }
            // The sentence's words leave out the closing full stop of "Slides teach well.".
            Assert.Equal(new[] { "Slides", "teach", "well" }, sentence.Words.ConvertAll(w => w.Text));

            // The PowerPoint fixture takes a start and a length, so 15 characters from 19 are
            // "Notes help too.", and word 2 is "help".
            powerPoint.Select(19, 15);
            powerPoint.Handler.HighlightCurrentRange();
            powerPoint.Handler.HighlightWord(2);
            Assert.Equal("help", powerPoint.Selected);
        }
    }
}

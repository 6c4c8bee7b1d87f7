/*
 * Checks what the handler reads from Word: selected words come wrapped in numbered bookmarks, and
 * a bare caret reads and selects the word, sentence or paragraph around it.
 */
using Jalnetro.Components.Documents;
using Xunit;
using static Jalnetro.Components.Tests.WordDocumentFixture;

namespace Jalnetro.Components.Tests
{
    public class ReadingTests
    {
        [Fact]
        public void SelectionIsReadWordByWordBehindNumberedBookmarks()
        {
            var word = new WordDocumentFixture();
            word.Select(18, 24);

            // Characters 18 to 24 are "He sat ", which gives "<bookmark mark ='1'/>He <bookmark
            // mark ='2'/>sat ".
            Assert.Equal(Bookmarked("He", "sat"), word.Handler.GetTextForSpeech(SelectionType.Sentence));
        }

        /// <summary>
        /// Without AlowReadingByParagraph, a paragraph request falls back to the sentence at the
        /// caret, as the last case shows.
        /// </summary>
        [Theory]
        [InlineData(SelectionType.Word, AllFeatures, "sat ")]
        [InlineData(SelectionType.Sentence, AllFeatures, "He sat down.")]
        [InlineData(SelectionType.Paragraph, AllFeatures, "Dr.Smith arrived. He sat down.\r")]
        [InlineData(SelectionType.Paragraph, SpeechIntegrationFeatures.ContinuousReading, "He sat down.")]
        public void BareCaretReadsTheSectionAtItAndSelectsIt(SelectionType selectionType, SpeechIntegrationFeatures features, string section)
        {
            var word = new WordDocumentFixture(features);
            word.Select(21, 21);

            var textData = word.Handler.GetSectionFromCarat(selectionType);

            Assert.Equal(section, textData.Text);
            Assert.Equal(section, word.Selected);
        }
    }
}

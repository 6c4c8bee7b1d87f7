using Jalnetro.Components.Common.Enums;

namespace Jalnetro.Components.Common.Text
{
    /// <summary>
    /// One word or sentence of a TextData, numbered from 1 by Id.
    /// </summary>
    public class TextSectionInfo
    {
        public int Id { get; set; }

        public int StartIndex { get; set; }

        public string Text { get; set; }

        public int Length { get; set; }

        public bool IsWord { get; set; }

        /// <summary>
        /// The section a word was read in; the lower-case name is the one its writers use.
        /// </summary>
        public TextSectionType sectionType { get; set; }

        public LanguageInfo LanguageInfo { get; set; }
    }
}

using System.Collections.Generic;

namespace Jalnetro.Components.Common.Text
{
    /// <summary>
    /// A piece of document text with its words and sentences; their StartIndex values count from
    /// the start of Text.
    /// </summary>
    public class TextData
    {
        public string Text { get; set; }

        public List<TextSectionInfo> Words { get; set; } = new List<TextSectionInfo>();

        public List<TextSectionInfo> Sentences { get; set; } = new List<TextSectionInfo>();

        public LanguageInfo Language { get; set; }
    }
}

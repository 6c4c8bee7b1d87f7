namespace Jalnetro.Components.Common.Text
{
    /// <summary>
    /// The language of a piece of text, as the document gives it.
    /// </summary>
    public class LanguageInfo
    {
        public int LanguageID { get; set; }

        public string LanguageName { get; set; }
    }
}

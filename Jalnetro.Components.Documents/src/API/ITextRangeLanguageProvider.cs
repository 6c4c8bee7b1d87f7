/*
 * Lets a text range report the language of its text as LanguageInfo.
 */
using Jalnetro.Components.Common.Text;

namespace Jalnetro.Components.Documents.API
{
    internal interface ITextRangeLanguageProvider
    {
        LanguageInfo GetLanguageInfo();
    }
}

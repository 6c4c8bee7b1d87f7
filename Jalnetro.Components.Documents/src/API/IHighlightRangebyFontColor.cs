/*
 * Lets a text range colour its font from red, green and blue bytes.
 */
namespace Jalnetro.Components.Documents.API
{
    public interface IHighlightRangebyFontColor
    {
        void HighlightRangeByFontColor(byte R, byte G, byte B);
    }
}

/*
 * Holds one shared integer bookmark constant for use across components.
 */
namespace Jalnetro.Components.Common
{
    public static class Constants
    {
        public const int SAPIFinalBookMark = 999999999;
    }
}

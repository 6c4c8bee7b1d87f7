/*
 * Picks which end of a text range an operation moves or sets.
 */
namespace Jalnetro.Components.Documents
{
    public enum DocumentTextRangeEndPoint
    {
        Start = 0,
        End = 1
    }
}

/*
 * Signed step for moving through text, where Previous is -1 and Next is 1.
 */
namespace Jalnetro.Components.Documents
{
    public enum Direction
    {
        Previous = -1,
        Next = 1
    }
}

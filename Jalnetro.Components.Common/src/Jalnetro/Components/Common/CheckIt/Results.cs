namespace Jalnetro.Components.Common.CheckIt
{
    /// <summary>
    /// The outcome of checking one paragraph, as returned by IGrammarProvider.CheckGrammarAsync.
    /// </summary>
    public class Results
    {
    }
}

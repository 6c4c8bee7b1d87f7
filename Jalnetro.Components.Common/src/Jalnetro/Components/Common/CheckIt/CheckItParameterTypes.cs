namespace Jalnetro.Components.Common.CheckIt
{
    /// <summary>
    /// Defines the parameter types used when invoking checking components
    /// </summary>
    public enum CheckItParameterTypes
    {
        /// <summary>
        /// String parameter
        /// </summary>
        String = 0,
        /// <summary>
        /// StringArray parameter
        /// </summary>
        StringArray = 1,
        /// <summary>
        /// Integer parameter
        /// </summary>
        Integer = 2,
        /// <summary>
        /// Boolean parameter
        /// </summary>
        Boolean = 3,
        /// <summary>
        /// Results parameter
        /// </summary>
        Results = 4,
        /// <summary>
        /// ResultsArray parameter
        /// </summary>
        ResultsArray = 5,
        /// <summary>
        /// Matches parameter
        /// </summary>
        Matches = 6,
        /// <summary>
        /// Replacements parameter
        /// </summary>
        Replacements = 7,
        /// <summary>
        /// Context parameter
        /// </summary>
        Context = 8,
        /// <summary>
        /// Rule parameter
        /// </summary>
        Rule = 9,
        /// <summary>
        /// Category parameter
        /// </summary>
        Category = 10
    }
}

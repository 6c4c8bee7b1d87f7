namespace Jalnetro.Components.Common.Enums
{
    ///<Summary>
    /// Defines the available highlight range color options
    ///</Summary>
    public enum HighlightRangeColor
    {
        /// <summary>
        /// YellowHighlight
        /// </summary>
        Yellow,

        /// <summary>
        /// RedHighlight
        /// </summary>
        Red,

        /// <summary>
        /// BrightGreenHighlight
        /// </summary>
        BrightGreen,

        /// <summary>
        /// TurquoiseHighlight
        /// </summary>
        Turquoise,

        /// <summary>
        /// PinkHighlight
        /// </summary>
        Pink,

        /// <summary>
        /// BlueHighlight
        /// </summary>
        Blue,

        /// <summary>
        /// DarkBlueHighlight
        /// </summary>
        DarkBlue,

        /// <summary>
        /// TealHighlight
        /// </summary>
        Teal,

        /// <summary>
        /// DarkGreenHighlight
        /// </summary>
        DarkGreen,

        /// <summary>
        /// VioletHighlight
        /// </summary>
        Violet,

        /// <summary>
        /// DarkRedHighlight
        /// </summary>
        DarkRed,

        /// <summary>
        ///DarkYellowHighlight
        /// </summary>
        DarkYellow,

        /// <summary>
        /// DarkGrayHighlight
        /// </summary>
        DarkGray,

        /// <summary>
        /// LightGreyHighlight
        /// </summary>
        LightGrey,

        /// <summary>
        /// BlackHighlight
        /// </summary>
        Black,

        /// <summary>
        /// There's no colour
        /// </summary>
        None
    };

    ///<Summary>
    /// Defines the available highlight range highlight type options
    ///</Summary>
    public enum HighlightRangeType
    {
        /// <summary>
        /// HighlightRangeBySystemSelection
        /// </summary>
        HighlightRangeBySystemSelection,

        /// <summary>
        /// HighlightRangeBackground
        /// </summary>
        HighlightRangeBackground,

        /// <summary>
        /// HighlightRangeFont
        /// </summary>
        HighlightRangeFont,

        /// <summary>
        /// HighlightRangeBackgroundAndFont
        /// </summary>
        HighlightRangeBackgroundAndFont,

        /// <summary>
        /// None
        /// </summary>
        None
    };

    ///<Summary>
    /// Defines the available highlight word type options
    ///</Summary>
    public enum HighlightWordType
    {
        /// <summary>
        /// HighlightWordBySystemSelection
        /// </summary>
        HighlightWordBySystemSelection,
        /// <summary>
        /// Don't highlight any word.
        /// </summary>
        None
    }

    ///<Summary>
    /// Defines the available section type options
    /// Note: Section variables used for Highlight Word(s), Next Word, Word At Mouse, Next Char, Full Stop, Comma, and Punctuation navigation 
    /// are not relevant to this component and RefreshBySection methods e.g. RefreshBySectionCalled
    ///</Summary>
    public enum TextSectionType
    {
        /// <summary>
        /// Paragraph
        /// </summary>
        Paragraph,

        /// <summary>
        /// Sentence
        /// </summary>
        Sentence,

        /// <summary>
        /// Word
        /// </summary>
        Word
    }
}

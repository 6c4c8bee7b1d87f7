/// <summary>
/// Set of available document text types that can be against acquired scanned data.
/// </summary>
public enum TextType
{
    /// <summary>
    /// Normal document type.
    /// </summary>
    Normal = 0,
    /// <summary>
    /// Handwritten document type.
    /// </summary>
    Handwritten = 1,

    /// <summary>
    /// Index document type.
    /// </summary>
    Index = 2,

    /// <summary>
    /// Typewriter document type.
    /// </summary>
    Typewriter = 3,

    /// <summary>
    /// Matrix document type.
    /// </summary>
    Matrix = 4,

    /// <summary>
    /// Indicates that OCR is required for engines that support 
    /// math recognition.
    /// </summary>
    Math = 5
}

/// <summary>
/// Mode of the recognition engine, allows different algorithms to be used
/// </summary>
public enum RecognitionMode
{
    /// <summary>
    /// Facilitates quick, offline(i.e. on-device) recognition, potentially at
    /// the expense of accuracy, in handwriting
    /// </summary>
    Normal,
    /// <summary>
    /// Facilitates more accurate offline(i.e. on-device) recognition, potenticaly
    /// at the expense of speed, in handwriting
    /// </summary>
    Accurate,
    /// <summary>
    /// Values are implicit, so this member's position fixes the numbers of DataExtraction and
    /// TextExtractionAccuracy. Add new modes only at the end.
    /// </summary>
    DocumentConversionAccuracy,
    /// <summary>
    /// Facilitates high-accuracy recognition of the textual content of a 
    /// document-style image over online method, at the expense of speed
    /// </summary>
    DataExtraction,
    /// <summary>
    /// Facilitates high-accuracy recognition of the textual content of a 
    /// document-style image over offline method, at the expense of speed
    /// </summary>
    TextExtractionAccuracy
}

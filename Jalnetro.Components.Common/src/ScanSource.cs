/// <summary>
/// Types of image sources that can be used as input for OCR.
/// </summary>
public enum ScanSource
{
    /// <summary>
    /// Image from source file
    /// </summary>
    File,
    /// <summary>
    /// Image from a generic stream of data
    /// eg. Network stream, memory stream, buffered image, etc
    /// </summary>
    ImageStream,

    /// <summary>
    /// Image acquired from a connected scanner
    /// </summary>
    Scanner,
    /// <summary>
    /// Screen capture
    /// </summary>
    ScreenCapture,

    /// <summary>
    /// Mathpix API input image
    /// </summary>
    Math
}

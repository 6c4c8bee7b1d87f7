/// <summary>
/// Defines the scanner color mode type to be used during acquisition.
/// </summary>
public enum ScannerColorMode
{
    /// <summary>
    /// Black and white mode
    /// </summary>
    BlackAndWhite,
    /// <summary>
    /// Grayscale mode
    /// </summary>
    Grayscale,
    /// <summary>
    /// Color mode
    /// </summary>
    Color,
    /// <summary>
    /// Auto color
    /// </summary>
    Auto
}

/// <summary>
/// Defines the scanner mode for document paper feeding during acquisition.
/// </summary>
public enum ScannerPaperFeedMode
{
    /// <summary>
    /// Flatbed mode
    /// </summary>
    Flatbed,
    /// <summary>
    /// Auto feeder mode
    /// </summary>
    AutoFeeder
}

/// <summary>
/// Defines the scanner mode for pausing between scanned pages.
/// </summary>
public enum ScannerPauseBetweenPagesMode
{
    /// <summary>
    /// None mode
    /// </summary>
    None,

    /// <summary>
    /// Preset delay mode
    /// </summary>
    PresetDelay,
}

/// <summary>
/// Defines the parameter types used when invoking scanning components
/// </summary>
public enum ScanningParameterTypes
{
    /// <summary>
    /// String parameter
    /// </summary>
    String = 0,
    /// <summary>
    /// Integer parameter
    /// </summary>
    Integer = 1,
    /// <summary>
    /// Boolean parameter
    /// </summary>
    Boolean = 2,
    /// <summary>
    /// ScanResult parameter
    /// </summary>
    ScanResult = 3,
    /// <summary>
    /// CancellationToken parameter
    /// </summary>
    CancellationToken = 4,
    /// <summary>
    /// ReadOnlyStringList parameter
    /// </summary>
    ReadOnlyStringList = 5,
    /// <summary>
    /// ScanInput parameter
    /// </summary>
    ScanInput = 6,
    /// <summary>
    /// RecognitionOptions parameter
    /// </summary>
    RecognitionOptions = 7,
    /// <summary>
    /// OutputOptions parameter
    /// </summary>
    OutputOptions = 8,
    /// <summary>
    /// ProgressScanReport parameter
    /// </summary>
    ProgressScanReport = 9,
    /// <summary>
    /// ScannerSettingsOptions parameter
    /// </summary>
    ScannerSettingsOptions = 10,
    /// <summary>
    /// ScanAcquireResult parameter
    /// </summary>
    ScanAcquireResult = 11,
    /// <summary>
    /// ByteArray parameter
    /// </summary>
    ByteArray = 12
}

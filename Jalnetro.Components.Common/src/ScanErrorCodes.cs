/// <summary>
/// Contains scanning error codes.
/// </summary>
public static class ScanErrorCodes
{
    /// <summary>
    /// Error: not initialized
    /// </summary>
    public const string NotInitialized = "NOT_INITIALIZED";
    /// <summary>
    /// Error: Engine not initialized or available
    /// </summary>
    public const string EngineNotAvailable = "OCR_ENGINE_NOT_AVAILABLE";
    /// <summary>
    /// Error: error while performing text recognition
    /// </summary>
    public const string RecognitionFailed = "RECOGNITION_FAILED";
    /// <summary>
    /// Error: the passed source is not supported
    /// </summary>
    public const string SourceNotSupported = "SOURCE_NOT_SUPPORTED";
    /// <summary>
    /// Error: the image format in the file or input stream is not supported
    /// </summary>
    public const string FormatNotSupported = "FORMAT_NOT_SUPPORTED";
    /// <summary>
    /// Error: the specified file does not exist
    /// </summary>
    public const string FileNotFound = "FILE_NOT_FOUND";
    /// <summary>
    /// Error: an error ocurred while serializing/exporting the output
    /// </summary>
    public const string ExportFailed = "EXPORT_FAILED";
    /// <summary>
    /// Error: the requested scanner cannot be found / is not available
    /// </summary>
    public const string ScannerNotFound = "SCANNER_NOT_FOUND";
    /// <summary>
    /// Error: the output path provided is invalid.
    /// </summary>
    public const string InvalidOutputPath = "INVALID_OUTPUT_PATH";
    /// <summary>
    /// Error: license error
    /// </summary>
    public const string LicenseError = "OCR_LICENSE_ERROR";
}

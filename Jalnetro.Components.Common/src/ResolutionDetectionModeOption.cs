/// <summary>
/// Mode used to detect the resolution of the input image
/// </summary>
public enum ResolutionDetectionModeOption
{
    /// <summary>
    /// Auto mode
    /// </summary>
    Auto,
    /// <summary>
    /// Fast mode
    /// </summary>
    Fast
}

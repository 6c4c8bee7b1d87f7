using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Serialized by name, so renaming Auto, Yes or No breaks existing JSON.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum PreprocessingTristate
{
    /// <summary>
    /// 'Auto' mode.
    /// </summary>
    Auto,
    /// <summary>
    /// 'Yes' mode
    /// </summary>
    Yes,
    /// <summary>
    /// 'No' mode
    /// </summary>
    No
}

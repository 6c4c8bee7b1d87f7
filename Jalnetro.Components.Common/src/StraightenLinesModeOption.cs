using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Written to JSON by name, so member names are part of the format.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum StraightenLinesModeOption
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

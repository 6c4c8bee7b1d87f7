using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Serialized by name through StringEnumConverter, so renaming a member breaks existing JSON.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum SkewCorrectionMode
{
    /// <summary>
    /// Off mode
    /// </summary>
    Off = 0,
    /// <summary>
    /// Fast mode
    /// </summary>
    Fast = 1,
    /// <summary>
    /// Auto mode
    /// </summary>
    Auto = 2
};

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// StringEnumConverter writes member names to JSON, so renaming a member breaks stored or exchanged
/// settings.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum ResolutionOverwriteMode
{
    /// <summary>
    /// Automatically detect the appropriate DPI setting
    /// </summary>
    Auto = 0,
    /// <summary>
    /// Manual mode
    /// </summary>
    Manual = 1,
    /// <summary>
    /// No correction mode
    /// </summary>
    No = 2
};

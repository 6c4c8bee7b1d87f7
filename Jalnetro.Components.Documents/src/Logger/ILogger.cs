using System;

namespace Jalnetro.Components.Logger
{
    /// <summary>
    /// Writes the messages of one type.
    /// </summary>
    public interface ILogger
    {
        void Warn(string message);

        void Error(string message, Exception exception);
    }
}

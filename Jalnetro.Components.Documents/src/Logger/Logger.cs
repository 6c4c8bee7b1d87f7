/*
 * Logger.Current gives a new TraceLogger on each Get; each logger holds only its type and writes
 * one Trace line per call, prefixed with WARN or ERROR and the type's full name.
 */
using System;
using System.Diagnostics;

namespace Jalnetro.Components.Logger
{
    /// <summary>
    /// Hands out loggers that write the level, the type and the message to System.Diagnostics.Trace.
    /// </summary>
    public class Logger
    {
        public static Logger Current { get; } = new Logger();

        public ILogger Get(Type type)
        {
            return new TraceLogger(type);
        }

        private class TraceLogger : ILogger
        {
            private readonly Type _type;

            public TraceLogger(Type type)
            {
                _type = type;
            }

            public void Warn(string message)
            {
                Trace.WriteLine($"WARN {_type.FullName}: {message}");
            }

            public void Error(string message, Exception exception)
            {
                // The exception's text follows on a new line; a null exception leaves that line
                // empty.
                Trace.WriteLine($"ERROR {_type.FullName}: {message}{Environment.NewLine}{exception}");
            }
        }
    }
}

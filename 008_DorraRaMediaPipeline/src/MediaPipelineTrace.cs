using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace DorraRa.MediaPipeline
{
    /// <summary>
    /// A simple helper class for adding trace (diagnostics) output to the media pipeline, 
    /// using the .net framework's built-in Trace mechanism.
    /// </summary>
    class MediaPipelineTrace
    {
        /// <summary>A TraceSwitch that enables changing trace filtering levels at runtime.</summary>
        internal static readonly TraceSwitch MediaPipelineTraceSwitch = new TraceSwitch("MediaPipeline", "DorraRa.MediaPipeline trace switch");
        private MediaPipelineTrace() { }

        /// <summary>Create a trace message that includes the date/time and current thread ID.</summary>
        /// <param name="type">Trace type (descriptive name)</param>
        /// <param name="message">The message to write to the trace</param>
        /// <returns>Message string</returns>
        private static string FormatTraceLine(object type, object message)
        {
            return string.Format(CultureInfo.InvariantCulture, MessageFormat, DateTime.Now, Thread.CurrentThread.ManagedThreadId, type, message);
        }

        /// <summary>Write an error message to the trace.</summary>
        /// <param name="value">Message to write to the trace</param>
        internal static void WriteLineError(object value)
        {
            if (MediaPipelineTraceSwitch.TraceError)
            {
                string message = FormatTraceLine(ErrorMsg, value);
                Trace.WriteLine(message);
            }
        }

        /// <summary>Write an informative message to the trace.</summary>
        /// <param name="value">Message to write to the trace</param>
        internal static void WriteLineInfo(object value)
        {
            if (MediaPipelineTraceSwitch.TraceInfo)
            {
                string message = FormatTraceLine(InfoMsg, value);
                Trace.WriteLine(message);
            }
        }

        /// <summary>Write a verbose debug message to the trace.</summary>
        /// <param name="value">Message to write to the trace</param>
        internal static void WriteLineVerbose(object value)
        {
            if (MediaPipelineTraceSwitch.TraceVerbose)
            {
                string message = FormatTraceLine(DebugMsg, value);
                Trace.WriteLine(message);
            }
        }

        /// <summary>Write a warning message to the trace.</summary>
        /// <param name="value">Message to write to the trace</param>
        internal static void WriteLineWarning(object value)
        {
            if (MediaPipelineTraceSwitch.TraceWarning)
            {
                string message = FormatTraceLine(WarnMsg, value);
                Trace.WriteLine(message);
            }
        }

        private const string MessageFormat = "[{0:yyyy-MM-dd HH:mm:ss,fff}] [{1:000}] [{2,5}] MediaPipeline: {3}";
        private const string ErrorMsg = "ERROR";
        private const string WarnMsg = "WARN";
        private const string InfoMsg = "INFO";
        private const string DebugMsg = "DEBUG";
    }
}

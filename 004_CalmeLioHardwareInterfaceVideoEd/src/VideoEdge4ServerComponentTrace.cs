/*
 * Formats messages with a timestamp and the managed thread ID, then writes them to
 * System.Diagnostics.Trace, gated by a TraceSwitch that the static constructor sets to Error.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
    internal class VideoEdge4ServerComponentTrace
    {
        private const string _format = "[{0:yy-MM-dd HH:mm:ss.fff}][{1}] ServerComponent: {2}";
        public static readonly TraceSwitch _traceSwitch = new TraceSwitch("VideoEdge4ServerComponent", "VideoEdge4 ServerComponent TraceSwitch");

        static VideoEdge4ServerComponentTrace()
        {
            _traceSwitch.Level = TraceLevel.Error;
        }

        private static string Transform(object value)
        {
            return string.Format(_format, DateTime.Now, Thread.CurrentThread.ManagedThreadId, value);
        }

        public static void WriteLine(object value)
        {
            string message = Transform(value);
            Trace.WriteLineIf(_traceSwitch.TraceVerbose, message);
        }

        public static void WriteLine(object value, TraceLevel traceLevel)
        {
            string message = Transform(value);
            // TraceLevel runs from Off=0 to Verbose=4, so at Error a Warning (2) call is dropped
            // while an Error (1) call passes, and the message is formatted either way.
            Trace.WriteLineIf(traceLevel <= _traceSwitch.Level, message);
        }
    }
}

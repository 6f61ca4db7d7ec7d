/*
 * Stamps each message with the local time and managed thread id, then writes it to
 * System.Diagnostics.Trace if a shared TraceSwitch allows it; defining TRACE keeps those Trace
 * calls compiled.
 */
#define TRACE

using System;
using System.Diagnostics;
using System.Threading;

namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    public class VideoEdge4ClientTrace
    {
        private const string _format = "[{0:yy-MM-dd HH:mm:ss.fff}][{1}] ClientComponent: {2}";
        public static readonly TraceSwitch _traceSwitch;
        
        static VideoEdge4ClientTrace()
        {
            _traceSwitch = new TraceSwitch("VideoEdge4ClientComponent", "VideoEdge4 ClientComponent TraceSwitch");
            // At Error level, the single-argument WriteLine stays silent until Level is raised to
            // Verbose.
            _traceSwitch.Level = TraceLevel.Error;
        }
        
        private static string Transform(object value)
        {
            return string.Format(_format, DateTime.Now, Thread.CurrentThread.ManagedThreadId, value);
        }
        
        public static void WriteLine(object value)
        {
            Trace.WriteLineIf(_traceSwitch.TraceVerbose, Transform(value));
        }
        
        public static void WriteLine(object value, TraceLevel traceLevel)
        {
            // Lower TraceLevel values are more severe, so a message passes when its level is at or
            // below the switch's: Error (1) <= Error (1) is written, while Warning (2) is not.
            Trace.WriteLineIf((int)traceLevel <= (int)_traceSwitch.Level, Transform(value));
        }
    }
}

/*
 * Starts and stops a video driver as a server component and logs both steps. Connect hooks a
 * handler for unhandled exceptions in the process, sets the driver's video processor, runs the
 * base connect, then journals success. Shutdown runs the base shutdown and journals it the same
 * way. The overridden properties make it run as a single-instance Windows service with a fixed
 * service name.
 */
using CalmeLio.Common.VideoEdge4.Common;
using SoftwareHouse.CrossFire.Server.VideoServerComponent;
using System;
using System.Diagnostics;
using System.Globalization;

namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
	public class VideoEdge4VideoServerComponent : VideoServerComponent
	{
        public static readonly TraceSwitch _traceSwitch = VideoEdge4ServerComponentTrace._traceSwitch;

        public override void Connect()
		{
			try
			{
                // Registered first, so exceptions from any thread, during or after startup, reach
                // the trace and the event log.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                VideoPorcessor = new VideoEdge4VideoObjectProcessor();
                base.Connect();
                Journal.JournalDriverActivity(JournalLogSystemActivityCodes.Started);
                VideoEdge4ServerComponentTrace.WriteLine(String.Format(CultureInfo.InvariantCulture, "VideoEdge4 video driver initialized successfully"));
			}
			catch (Exception ex)
			{
                // The exception is not rethrown, so Connect returns normally after a failed start
                // and only the trace and journal show it.
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
                Journal.JournalDriverError(JournalLogSystemErrorCodes.Start, ex.Message);
			}
		}

		public override void Shutdown()
		{
			try
			{
				base.Shutdown();
                Journal.JournalDriverActivity(JournalLogSystemActivityCodes.Shutdown);
                VideoEdge4ServerComponentTrace.WriteLine(String.Format(CultureInfo.InvariantCulture, "VideoEdge4 video driver shutdown successfully"));
			}
			catch (Exception ex)
			{
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
                Journal.JournalDriverError(JournalLogSystemErrorCodes.Shutdown, ex.Message);
			}
		}

        public override bool RunAsWindowsSerivce
        {
            get
            {
                return true;
            }
        }

        public override string WindowsSerivceName
        {
            get
            {
                return "CrossFireVideoEdge4VideoDriverService";
            }
        }

        public override bool SupportMultipleInstance
        {
            get {
                return false;
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // A failure while tracing is swallowed so that the event log entry below is still
                // written.
                VideoEdge4ServerComponentTrace.WriteLine(e, TraceLevel.Error);
            }
            catch { }

            // Writes the full exception text as an Error entry under the event source
            // "CC9000_VideoEdge4".
            System.Diagnostics.EventLog.WriteEntry("CC9000_VideoEdge4", e.ExceptionObject.ToString(), System.Diagnostics.EventLogEntryType.Error);
        }
	}
}

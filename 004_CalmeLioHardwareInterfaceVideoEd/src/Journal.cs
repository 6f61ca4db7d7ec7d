/*
 * Builds journal entries for driver activity, driver errors and device state changes, and sends
 * them through Journaling. Each method creates a Journaling for one message type and stamps it
 * with UTC and local time. It then adds named items, sets a message code with a format id, and
 * calls Send. A returned ServerResult that carries an Exception is only written to the trace,
 * never thrown. The three static methods share no state and can be called in any order.
 */
namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
    using CalmeLio.Common.VideoEdge4.Common;
    using CalmeLio.Common.VideoEdge4.Objects;
    using SoftwareHouse.CrossFire.Common.Core;
    using SoftwareHouse.CrossFire.Common.LogMessageFormats;
    using SoftwareHouse.CrossFire.Common.Objects;
    using SoftwareHouse.CrossFire.Server.VideoServerComponent;
    using System;
    using System.Diagnostics;

    public class Journal
    {
        /// <summary>
        /// Unlike the other two methods this one has no try/catch, so an exception raised while
        /// building or sending the entry reaches the caller.
        /// </summary>
        public static void JournalDriverActivity(JournalLogSystemActivityCodes activityCode)
        {
            VideoEdge4ServerComponentTrace.WriteLine("Journal:" + activityCode);
            // MessageUTC and MessageDateTime come from two separate clock reads, so apart from the
            // zone offset they can differ by a small amount.
            Journaling journaling = new Journaling(typeof(SystemActivity))
            {
                MessageUTC = DateTime.UtcNow,
                MessageDateTime = DateTime.Now
            };
            journaling.AddMessageItem("Node", Environment.MachineName);
            journaling.SetMessageCode(SystemActivityJournalTags.ActivityCode.ToString(), activityCode.ToString(), (int)SystemActivityMessageFormats.DriverActivity);

            ServerResult result = journaling.Send();
            // Send may return null; a null result and one without an Exception are both treated as
            // success and leave no trace.
            if ((result != null) && (result.Exception != null))
            {
                VideoEdge4ServerComponentTrace.WriteLine("Journal.JournalDriverActivity.result.Exception:" + result.Exception);
            }
        }

        public static void JournalDriverError(JournalLogSystemErrorCodes activityCode, string errorMessage)
        {
            // Every exception is caught so that journaling an error never throws to the caller,
            // and the inner empty catch also swallows a failing trace write.
            try
            {
                Journaling journaling = new Journaling(typeof(SystemError))
                {
                    MessageUTC = DateTime.UtcNow,
                    MessageDateTime = DateTime.Now
                };
                journaling.AddMessageItem("ErrorMessage", errorMessage);
                journaling.AddMessageItem("Node", Environment.MachineName);
                journaling.SetMessageCode(SystemErrorJournalTags.ActivityCode.ToString(), activityCode.ToString(), (int)SystemErrorMessageFormats.DriverError);

                ServerResult result = journaling.Send();
                if ((result != null) && (result.Exception != null))
                {
                    VideoEdge4ServerComponentTrace.WriteLine("Journal.JournalDriverError.result.Exception:" + result.Exception);
                }
            }
            catch (Exception exception)
            {
                try
                {
                    VideoEdge4ServerComponentTrace.WriteLine("Journal.JournalDeviceError Exception:" + exception, TraceLevel.Error);
                }
                catch
                {
                }
            }
        }

        public static void JournalDeviceActivity(VideoEdge4VideoServer server, VideoEdge4VideoCamera camera, JournalLogDeviceStateCodes deviceStateCode)
        {
            try
            {
                Journaling journaling = new Journaling(typeof(NVR4DeviceActivity))
                {
                    MessageUTC = DateTime.UtcNow,
                    MessageDateTime = DateTime.Now
                };
                // With a camera the entry names the camera, otherwise the server; if both are null
                // this throws and the catch below traces it, so nothing is journaled.
                journaling.AddMessageItem("PrimaryObjectName", camera != null ? camera.Name : server.Name);
                // The format message ids follow DeviceActivityMessageFormats, matched to the code by name.
                DeviceActivityMessageFormats format = (DeviceActivityMessageFormats)Enum.Parse(typeof(DeviceActivityMessageFormats), deviceStateCode.ToString());
                journaling.SetMessageCode(DeviceActivityJournalTags.DeviceStateCode.ToString(), deviceStateCode.ToString(), (int)format);

                ServerResult result = journaling.Send();
                if ((result != null) && (result.Exception != null))
                {
                    VideoEdge4ServerComponentTrace.WriteLine("Journal.JournalDeviceActivity.result.Exception:" + result.Exception);
                }
            }
            catch (Exception exception)
            {
                // Enum.Parse throwing ArgumentException, when no DeviceActivityMessageFormats
                // member shares the state code's name, also lands here; unlike JournalDriverError,
                // a failing trace write here propagates.
                VideoEdge4ServerComponentTrace.WriteLine("Journal.JournalDeviceActivity Exception:" + exception, TraceLevel.Error);
            }
        }
    }
}

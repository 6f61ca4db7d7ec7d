namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
    using CalmeLio.Common.VideoEdge4.Common;
    using SoftwareHouse.CrossFire.Common.Core;
    using SoftwareHouse.CrossFire.Common.LogMessageFormats;
    using SoftwareHouse.CrossFire.Common.Objects;
    using SoftwareHouse.CrossFire.Server.VideoServerComponent;
    using System;
    using System.Diagnostics;

    public class Journal
    {
        public static void JournalDriverActivity(JournalLogSystemActivityCodes activityCode)
        {
            VideoEdge4ServerComponentTrace.WriteLine("Journal:" + activityCode);
            Journaling journaling = new Journaling(typeof(SystemActivity))
            {
                MessageUTC = DateTime.UtcNow,
                MessageDateTime = DateTime.Now
            };
            journaling.AddMessageItem("Node", Environment.MachineName);
            journaling.SetMessageCode(SystemActivityJournalTags.Activity.ToString(), activityCode.ToString(), 0x15a4);

            ServerResult result = journaling.Send();
            if ((result != null) && (result.Exception != null))
            {
                VideoEdge4ServerComponentTrace.WriteLine("Journal.JournalDriverActivity.result.Exception:" + result.Exception);
            }
        }

        public static void JournalDriverError(JournalLogSystemErrorCodes activityCode, string errorMessage)
        {
            try
            {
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
    }
}

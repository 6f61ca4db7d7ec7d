/*
 * Checks the sentences the journal renders for system activity, system error and device activity
 * messages, plus one data-contract round trip of a device-state code. Each text test builds a
 * Journaling for one message type, adds named items, sets the code under its tag together with a
 * format id, sends, and compares the newest entry of the static Journaling.Lines list. Because
 * that list is shared, the class sits in the "HostStore" xUnit collection, whose classes never run
 * in parallel with each other.
 */
using System.IO;
using System.Runtime.Serialization;
using CalmeLio.Common.VideoEdge4.Common;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.LogMessageFormats;
using Xunit;

namespace VideoEdge4.Tests
{
    // 002's message formats as the host stand-in's journal renders them.
    [Collection("HostStore")]
    public class JournalFormatTests
    {
        /// <summary>
        /// Fails the test if the send reports an exception, then takes the last line while holding
        /// the list's lock, so the result is only this message's text when nothing else was
        /// appended in between.
        /// </summary>
        static string Send(Journaling journaling)
        {
            Assert.Null(journaling.Send().Exception);
            lock (Journaling.Lines)
                return Journaling.Lines[Journaling.Lines.Count - 1];
        }

        /// <summary>
        /// Both codes use the DriverActivity format, and the code's name ("Started", "Shutdown")
        /// shows up verbatim in the sentence, with the Node item as the computer name.
        /// </summary>
        [Theory]
        [InlineData(JournalLogSystemActivityCodes.Started, "System Activity: VideoEdge4.0 Integration driver Started on computer 'PC1'.")]
        [InlineData(JournalLogSystemActivityCodes.Shutdown, "System Activity: VideoEdge4.0 Integration driver Shutdown on computer 'PC1'.")]
        public void SystemActivityText(JournalLogSystemActivityCodes code, string expected)
        {
            var journaling = new Journaling(typeof(SystemActivity));
            journaling.AddMessageItem("Node", "PC1");
            // The tag, the code value and the format id are all passed as separate arguments: tag
            // and code as their enum names, the format as its number.
            journaling.SetMessageCode(SystemActivityJournalTags.ActivityCode.ToString(), code.ToString(), (int)SystemActivityMessageFormats.DriverActivity);
            Assert.Equal(expected, Send(journaling));
        }

        [Fact]
        public void SystemErrorText()
        {
            var journaling = new Journaling(typeof(SystemError));
            journaling.AddMessageItem("ErrorMessage", "no recorder");
            journaling.AddMessageItem("Node", "PC1");
            // Both the code name "Start" and the ErrorMessage item appear in the rendered
            // sentence, ahead of the node.
            journaling.SetMessageCode(SystemErrorJournalTags.ActivityCode.ToString(), JournalLogSystemErrorCodes.Start.ToString(), (int)SystemErrorMessageFormats.DriverError);
            Assert.Equal("VideoEdge4.0 Integration driver Start error: no recorder on computer 'PC1'.", Send(journaling));
        }

        // The message id passed is the code's own number, which names another format: the code finds its format by name.
        [Theory]
        [InlineData(JournalLogDeviceStateCodes.BeginDryContact, "NetVideo Activity: camera dry contact alarm started on VideoEdge4.0 Video Camera 'X'.")]
        [InlineData(JournalLogDeviceStateCodes.EndDryContact, "NetVideo Activity: camera dry contact alarm ended on VideoEdge4.0 Video Camera 'X'.")]
        [InlineData(JournalLogDeviceStateCodes.BeginUserAlarm, "NetVideo Activity: camera user alarm started on VideoEdge4.0 Video Camera 'X'.")]
        [InlineData(JournalLogDeviceStateCodes.EndUserAlarm, "NetVideo Activity: camera user alarm ended on VideoEdge4.0 Video Camera 'X'.")]
        [InlineData(JournalLogDeviceStateCodes.RecorderStateNormal, "VideoEdge4 Server 'X' recorder state normal.")]
        [InlineData(JournalLogDeviceStateCodes.StorageStatusNormal, "VideoEdge4 Server 'X' storage state normal.")]
        [InlineData(JournalLogDeviceStateCodes.ProtectionStatusNone, "VideoEdge4 Server 'X' protection state normal.")]
        [InlineData(JournalLogDeviceStateCodes.ProtectionStatusMonitor, "VideoEdge4 Server 'X' protection status monitor.")]
        [InlineData(JournalLogDeviceStateCodes.Overheating, "VideoEdge4 overheating")]
        public void DeviceActivityText(JournalLogDeviceStateCodes code, string expected)
        {
            var journaling = new Journaling(typeof(NVR4DeviceActivity));
            // Only the Overheating row leaves this name out of its expected text.
            journaling.AddMessageItem("PrimaryObjectName", "X");
            journaling.SetMessageCode(DeviceActivityJournalTags.DeviceStateCode.ToString(), code.ToString(), (int)code);
            Assert.Equal(expected, Send(journaling));
        }

        // A message carrying the default (Unknown) code crosses the data contract too.
        [Fact]
        public void DeviceStateCodeUnknownSerializes()
        {
            var serializer = new DataContractSerializer(typeof(JournalLogDeviceStateCodes));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, JournalLogDeviceStateCodes.Unknown);
            // Rewinds the stream after writing, otherwise ReadObject would start at its end and
            // find nothing to read.
            stream.Position = 0;
            Assert.Equal(JournalLogDeviceStateCodes.Unknown, serializer.ReadObject(stream));
        }
    }
}

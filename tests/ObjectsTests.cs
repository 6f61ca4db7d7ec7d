/*
 * Creates, saves, updates and reloads recorder and camera objects through the
 * ClientServerConnection singleton, checking default ports, derived monitor states, the fixed
 * video protocol and IP address validation. Most tests start from SavedRecorder, a persisted
 * recorder with a valid address, change stored fields by name with UpdateObject, and then use Load
 * so the assertions see the stored state rather than the in-memory instance. Every test makes its
 * own objects instead of reading records from other tests.
 */
using CalmeLio.Common.VideoEdge4.Objects;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using Xunit;

namespace VideoEdge4.Tests
{
    // 003's recorder and camera types, created, saved and loaded through the host stand-in's store.
    [Collection("HostStore")]
    public class ObjectsTests
    {
        static ClientServerConnection Store => ClientServerConnection.Instance;

        /// <summary>
        /// Name and a valid loopback address are set before persisting because saving without a
        /// valid address fails; that address is also what a rejected update must leave in place.
        /// </summary>
        static VideoEdge4VideoServer SavedRecorder()
        {
            var server = (VideoEdge4VideoServer)Store.CreateObject(typeof(VideoEdge4VideoServer));
            server.Name = "NVR";
            server.IPAddress = "127.0.0.1";
            Assert.Null(Store.PersistObject(server, server.GetType()).Exception);
            return server;
        }

        /// <summary>
        /// Reads the object back by its key and casts it, so a wrong T throws an
        /// InvalidCastException instead of returning null.
        /// </summary>
        static T Load<T>(DataServiceObject o) => (T)Store.FindObject(o.ObjectKey, false);

        [Fact]
        public void NewRecorderGetsDefaultPortsLoadedOneKeepsItsOwnAndBothSpeakNvr4()
        {
            VideoEdge4VideoServer server = SavedRecorder();
            // Defaults seen on a freshly created and saved recorder, before any update: live port
            // 554, remote port 80, monitoring off.
            Assert.Equal(554, server.LivePort);
            Assert.Equal(80, server.RemotePort);
            Assert.False(server.Monitor);

            // Field names are passed as strings and must match the property names. The protocol is
            // stored as Unknown, yet the reload reports NVR4, so the value read is not the stored
            // one.
            Store.UpdateObject(server.ObjectKey, new[] { "LivePort", "RemotePort", "VideoProtocolEnum" }, new object[] { 8554, 8080, VideoProtocolType.Unknown });
            var loaded = Load<VideoEdge4VideoServer>(server);
            Assert.Equal(8554, loaded.LivePort);
            Assert.Equal(8080, loaded.RemotePort);
            Assert.Equal(VideoProtocolType.NVR4, loaded.VideoProtocolEnum);
            Assert.False(loaded.Monitor);
        }

        /// <summary>
        /// The state is Offline only when the recorder is offline with no alarm; an OLCR alarm
        /// alone, or being online alone, gives Online.
        /// </summary>
        [Theory]
        [InlineData(false, VideoServerAlarm.None, VideoEdge4VideoServerMonitorState.Offline)]
        [InlineData(false, VideoServerAlarm.OLCR, VideoEdge4VideoServerMonitorState.Online)]
        [InlineData(true, VideoServerAlarm.None, VideoEdge4VideoServerMonitorState.Online)]
        public void RecorderMonitorStateFollowsOnlineAndAlarm(bool online, VideoServerAlarm alarm, VideoEdge4VideoServerMonitorState expected)
        {
            VideoEdge4VideoServer server = SavedRecorder();
            Store.UpdateObject(server.ObjectKey, new[] { "Online", "VideoServerAlarm" }, new object[] { online, alarm });
            Assert.Equal(expected, Load<VideoEdge4VideoServer>(server).VE4ServerMonitorState);
        }

        [Theory]
        [InlineData("", "IPAddressCannotBeEmpty")]
        [InlineData("not an address", "IPAddressNotValid")]
        public void SavingRecorderWithoutValidAddressFails(string address, string key)
        {
            var server = (VideoEdge4VideoServer)Store.CreateObject(typeof(VideoEdge4VideoServer));
            server.IPAddress = address;
            // A rejected save returns a DataServiceException with the address resource key and the
            // DataValidation reason, and leaves ObjectID at 0 because no record was made.
            var error = Assert.IsType<DataServiceException>(Store.PersistObject(server, server.GetType()).Exception);
            Assert.Equal(key, error.ResourceKey);
            Assert.Equal(DataServiceLayerExceptionCode.DataValidation, error.ReasonCode);
            Assert.Equal(0, server.ObjectID);

            VideoEdge4VideoServer saved = SavedRecorder();
            // The same bad address sent as an update to a saved recorder gets the same key, and
            // the reload shows the stored address unchanged.
            var update = Store.UpdateObject(saved.ObjectKey, new[] { "IPAddress" }, new object[] { address });
            Assert.Equal(key, Assert.IsType<DataServiceException>(update.Exception).ResourceKey);
            Assert.Equal("127.0.0.1", Load<VideoEdge4VideoServer>(saved).IPAddress);
        }

        /// <summary>
        /// Either the dry contact or the user alarm gives Alarm. With neither set, video loss alone
        /// still gives Alarm, and no flag at all gives Normal.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, VideoCameraMonitorState.Alarm)]
        [InlineData(false, true, false, VideoCameraMonitorState.Alarm)]
        [InlineData(false, false, false, VideoCameraMonitorState.Normal)]
        [InlineData(false, false, true, VideoCameraMonitorState.Alarm)]
        public void CameraMonitorStateIsAlarmOnDryContactOrUserAlarmElseBase(bool dryContact, bool userAlarm, bool videoLoss, VideoCameraMonitorState expected)
        {
            var camera = (VideoEdge4VideoCamera)Store.CreateObject(typeof(VideoEdge4VideoCamera));
            camera.DryContact = dryContact;
            camera.UserAlarm = userAlarm;
            camera.Videoloss = videoLoss;
            Assert.Null(Store.PersistObject(camera, camera.GetType()).Exception);
            Assert.Equal(expected, Load<VideoEdge4VideoCamera>(camera).MonitorState);
        }
    }
}

/*
 * Runs the server driver component end to end against in-process recorder devices from
 * StandInRecorders and the shared store in ClientServerConnection.Instance. Each test builds a
 * Rig: it disables enabled servers, adds a recorder with two cameras on its own port, saves a
 * matching enabled server and connects the component. Tests then call Poll and the processor's
 * camera commands, and check stored objects, device counters and journal lines. Effects arrive
 * asynchronously, so Until retries a condition every 25 ms, and Journaled searches only the lines
 * added after a mark. The HostStore collection makes xUnit run these store-sharing tests one at a
 * time.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using CalmeLio.Common.VideoEdge4.Objects;
using CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface;
using CalraNia.Sdk;
using CalraNia.Sdk.StandIn;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Objects;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using Xunit;

namespace VideoEdge4.Tests
{
    // 004's server driver as the host runs it: VideoEdge4VideoServerComponent started, its processor polled and sent
    // camera commands through the host stand-in's entry points, the recorder stand-in answering and notifying.
    [Collection("HostStore")]
    public class DriverTests
    {
        /// <summary>
        /// All saves and lookups in these tests go through this shared instance.
        /// </summary>
        static ClientServerConnection Store => ClientServerConnection.Instance;

        /// <summary>
        /// Fails the test if PersistObject reports an exception, and returns the object so a new
        /// object can be saved and kept in one expression.
        /// </summary>
        static T Save<T>(T o) where T : DataServiceObject
        {
            Assert.Null(Store.PersistObject(o, o.GetType()).Exception);
            return o;
        }

        /// <summary>
        /// Tries up to 400 times with 25 ms sleeps, about 10 s, then evaluates the condition once
        /// more so the result reflects the final state.
        /// </summary>
        static bool Until(Func<bool> condition)
        {
            for (int i = 0; i < 400 && !condition(); i++)
                Thread.Sleep(25);
            return condition();
        }

        /// <summary>
        /// The line count at the mark. Journaled searches only the lines after it, so lines from
        /// earlier tests or steps can't satisfy a check.
        /// </summary>
        static int JournalMark() { lock (Journaling.Lines) return Journaling.Lines.Count; }

        /// <summary>
        /// Reads the journal under its lock on every try, since lines may be appended while
        /// waiting.
        /// </summary>
        static bool Journaled(int mark, string text) => Until(() => { lock (Journaling.Lines) return Journaling.Lines.Skip(mark).Any(l => l.Contains(text)); });

        // One recorder (cameras 1 "Door" PTZ and 2 "Yard" fixed) on the stand-in and in the store, the driver started.
        sealed class Rig : IDisposable
        {
            /// <summary>
            /// The recorder device whose cameras, presets, patterns, buffers and counters the tests
            /// drive and inspect.
            /// </summary>
            public readonly StandInDevice Device;
            public readonly VideoEdge4VideoServer Server;
            public readonly VideoEdge4VideoServerComponent Component = new VideoEdge4VideoServerComponent();

            /// <summary>
            /// Disables every enabled server in the store first, so the component connects only to
            /// this rig's server; each test uses its own port.
            /// </summary>
            public Rig(int port, string password = "pw")
            {
                foreach (VideoEdge4VideoServer s in (DataServiceCollection)Store.FindCollection(typeof(VideoEdge4VideoServer), "Enabled = ?", new object[] { true }))
                {
                    s.Enabled = false;
                    Save(s);
                }
                // The device always expects its own fixed password while the saved server gets the
                // password argument, so passing a different one makes the login fail. The server
                // name, NVR plus the port, appears in journal texts checked below.
                Device = StandInRecorders.Add("127.0.0.1", port, "admin", "pw", "NVR" + port);
                Device.AddCamera(1, "Door", true);
                Device.AddCamera(2, "Yard", false);
                Server = Save(new VideoEdge4VideoServer { Name = "NVR" + port, IPAddress = "127.0.0.1", RemotePort = port, UserID = "admin", DecodedPassword = password, Enabled = true });
                // Connect runs after the save, so the new enabled server is already in the store
                // when the driver starts.
                Component.Connect();
            }

            /// <summary>
            /// VideoPorcessor is the component's property name as it stands.
            /// </summary>
            public VideoEdge4VideoObjectProcessor Processor => (VideoEdge4VideoObjectProcessor)Component.VideoPorcessor;

            /// <summary>
            /// Reloads the server on every read, so Online and Monitor show what is stored rather
            /// than the rig's own Server object.
            /// </summary>
            public VideoEdge4VideoServer Stored => (VideoEdge4VideoServer)Store.FindObject(Server.ObjectKey, false);

            /// <summary>
            /// Null when the store has no camera of that number on this server.
            /// </summary>
            public VideoEdge4VideoCamera Camera(int number) =>
                Store.FindObject(typeof(VideoEdge4VideoCamera), "ServerID = ? and Number = ?", new object[] { Server.ObjectID, number }) as VideoEdge4VideoCamera;

            // The host's poll; when online, waits for the camera import.
            public bool Poll()
            {
                // Polls once. If the server went online, waits until every camera index on the
                // device has a stored camera before returning.
                Processor.PollServers();
                bool online = Stored.Online;
                Assert.True(!online || Until(() => Device.CameraIndices.All(i => Camera(i) != null)));
                return online;
            }

            // The stand-in recorder of the driver's session for this server (null without a session).
            public StandInRecorder Recorder
            {
                get
                {
                    // Reads the processor's private _sessionProcessorDict by server ObjectID, then
                    // the session's private _recorder; the ?. gives null when there is no session
                    // entry.
                    var sessions = (IDictionary)typeof(VideoEdge4VideoObjectProcessor).GetField("_sessionProcessorDict", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Processor);
                    object session = sessions[Server.ObjectID];
                    return (StandInRecorder)session?.GetType().GetField("_recorder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);
                }
            }

            public void Dispose()
            {
                // Ends the driver and removes the device, so later rigs start without this
                // recorder.
                Component.Shutdown();
                StandInRecorders.Remove(Device);
            }
        }

        [Fact]
        public void DriverStartAndShutdownAreJournaled()
        {
            int mark = JournalMark();
            // The rig is built and disposed at once; start and shutdown lines with the machine
            // name must appear after the mark.
            new Rig(18101).Dispose();
            Assert.True(Journaled(mark, "VideoEdge4.0 Integration driver Started on computer '" + Environment.MachineName + "'"));
            Assert.True(Journaled(mark, "VideoEdge4.0 Integration driver Shutdown on computer"));
        }

        [Fact]
        public void PollBringsTheRecorderOnlineSubscribesAndImportsItsCameras()
        {
            using (var rig = new Rig(18102))
            {
                // Camera 2 is stored beforehand as PTZ with its own name, and camera 9 exists only
                // in the store.
                Save(new VideoEdge4VideoCamera { Name = "Yard cam", Number = 2, ServerID = rig.Server.ObjectID, CameraType = VideoCameraType.PTZ, Enabled = true });
                Save(new VideoEdge4VideoCamera { Name = "Gone", Number = 9, ServerID = rig.Server.ObjectID, Enabled = true });

                Assert.True(rig.Poll());
                Assert.True(rig.Stored.Online);
                // Once online, six NotificationEvents sinks are advised on the session's recorder.
                Assert.Equal(6, rig.Recorder.AdvisedSinks<NotificationEvents>());
                // Camera 9 has no counterpart on the recorder and is deleted. The import names
                // camera 1 Door, keeps the stored name Yard cam for camera 2, takes the Fixed type
                // from the recorder and sets the server as parent.
                Assert.True(Until(() => rig.Camera(9) == null));
                Assert.Equal("Door", rig.Camera(1).Name);
                Assert.Equal(VideoCameraType.PTZ, rig.Camera(1).CameraType);
                Assert.Equal("Yard cam", rig.Camera(2).Name);
                Assert.Equal(VideoCameraType.Fixed, rig.Camera(2).CameraType);
                Assert.Equal(rig.Server.ObjectID, rig.Camera(2).ParentObjectID);
            }
        }

        [Fact]
        public void PollLeavesTheRecorderOfflineWhenItDoesNotAnswerOrRefusesTheCredentials()
        {
            using (var rig = new Rig(18103))
            {
                // After the first poll goes online, the device is set offline; the next poll
                // reports false and the server is stored offline.
                Assert.True(rig.Poll());
                rig.Device.Online = false;
                Assert.False(rig.Poll());
                Assert.False(rig.Stored.Online);
            }
            using (var rig = new Rig(18104, password: "wrong"))
            {
                // With a wrong password the first poll fails and no camera is imported.
                Assert.False(rig.Poll());
                Assert.False(rig.Stored.Online);
                Assert.Null(rig.Camera(1));
            }
        }

        [Fact]
        public void CameraAddedOnTheRecorderGetsAUniqueNameAndOneRemovedIsDeleted()
        {
            using (var rig = new Rig(18105))
            {
                Assert.True(rig.Poll());
                // A new camera named like an existing one gets a numbered suffix: the second Door
                // is Door_(2) and the third Door_(3). The type follows the flag passed to
                // AddCamera.
                rig.Device.AddCamera(3, "Door", false);
                Assert.True(Until(() => rig.Camera(3) != null));
                Assert.Equal("Door_(2)", rig.Camera(3).Name);
                Assert.Equal(VideoCameraType.Fixed, rig.Camera(3).CameraType);
                rig.Device.AddCamera(4, "Door", true);
                Assert.True(Until(() => rig.Camera(4) != null));
                Assert.Equal("Door_(3)", rig.Camera(4).Name);

                // Removing camera 1 on the recorder deletes its stored camera without another
                // poll.
                rig.Device.RemoveCamera(1);
                Assert.True(Until(() => rig.Camera(1) == null));
            }
        }

        [Fact]
        public void PresetRunsOnTheRecorderButNotBeforeTheFirstPoll()
        {
            using (var rig = new Rig(18106))
            {
                // Before the first poll there is no session, so the preset never reaches the
                // recorder.
                var door = Save(new VideoEdge4VideoCamera { Name = "Door", Number = 1, ServerID = rig.Server.ObjectID, Enabled = true });
                rig.Processor.CameraPreset(door.ObjectKey, 3);
                Assert.Empty(rig.Device.GetCamera(1).Presets);

                Assert.True(rig.Poll());
                // After the poll, preset 3 is recorded on the device camera as 2, one lower, and
                // no camera session stays open.
                rig.Processor.CameraPreset(door.ObjectKey, 3);
                Assert.Equal(new[] { 2 }, rig.Device.GetCamera(1).Presets);
                Assert.Equal(0, rig.Device.GetCamera(1).OpenSessions);
            }
        }

        [Fact]
        public void PatternRunsOnTheRecorder()
        {
            using (var rig = new Rig(18107))
            {
                Assert.True(rig.Poll());
                // Pattern 2 likewise arrives as 1, again with no session left open.
                rig.Processor.CameraPattern(rig.Camera(1).ObjectKey, 2);
                Assert.Equal(new[] { 1 }, rig.Device.GetCamera(1).Patterns);
                Assert.Equal(0, rig.Device.GetCamera(1).OpenSessions);
            }
        }

        [Fact]
        public void RecordStartsAnAlarmRecordingWithItsBuffersAndEnds()
        {
            using (var rig = new Rig(18108))
            {
                Assert.True(rig.Poll());
                ObjectKey yard = rig.Camera(2).ObjectKey;
                // CameraRecord passes 10, then 5, which the camera records as post-buffer 10 and
                // pre-buffer 5 with one alarm; EndCameraRecord returns true.
                rig.Processor.CameraRecord(yard, 10, 5);
                StandInCamera camera = rig.Device.GetCamera(2);
                Assert.Equal(new[] { 1, 5, 10 }, new[] { camera.Alarms, camera.PreBuffer, camera.PostBuffer });
                Assert.True(rig.Processor.EndCameraRecord(yard));
            }
        }

        [Fact]
        public void DisablingTheRecorderClosesItsSessionAndAChangedPasswordReconnects()
        {
            using (var rig = new Rig(18109, password: "wrong"))
            {
                Assert.False(rig.Poll());
                VideoEdge4VideoServer server = rig.Stored;
                // Saving the corrected password brings the server online right after the save,
                // without another poll, and the cameras are imported.
                server.DecodedPassword = "pw";
                Save(server);
                Assert.True(rig.Stored.Online);
                Assert.True(Until(() => rig.Camera(2) != null));

                StandInRecorder recorder = rig.Recorder;
                Assert.Equal(6, recorder.AdvisedSinks<NotificationEvents>());
                server = rig.Stored;
                // Disabling the server unadvises all six sinks and removes its session.
                server.Enabled = false;
                Save(server);
                Assert.Equal(0, recorder.AdvisedSinks<NotificationEvents>());
                Assert.Null(rig.Recorder);
            }
        }

        [Fact]
        public void DeletingTheRecorderClosesItsSession()
        {
            using (var rig = new Rig(18110))
            {
                Assert.True(rig.Poll());
                StandInRecorder recorder = rig.Recorder;
                VideoEdge4VideoServer server = rig.Stored;
                // Marking the server for deletion closes the session in the same way as disabling
                // it.
                server.MarkForDeletion = true;
                Save(server);
                Assert.Equal(0, recorder.AdvisedSinks<NotificationEvents>());
                Assert.Null(rig.Recorder);
            }
        }

        [Fact]
        public void CameraAlarmsSetTheCameraStateAndJournalWhereAnActionIsConfigured()
        {
            using (var rig = new Rig(18111))
            {
                Assert.True(rig.Poll());
                // An active schedule with DryContact and VideoLoss actions, on camera 1 only.
                var schedule = Save(new ScheduleItem { Name = "Always", Active = true });
                Save(new ActionItem { PropertyName = "DryContact", PropertyValue = "True", ScheduleID = schedule.ObjectID, ParentObjectID = rig.Camera(1).ObjectID });
                Save(new ActionItem { PropertyName = "VideoLoss", PropertyValue = "True", ScheduleID = schedule.ObjectID, ParentObjectID = rig.Camera(1).ObjectID });
                int mark = JournalMark();

                // A dry contact sets DryContact and the Alarm monitor state, and both its start
                // and its end are journaled.
                rig.Device.RaiseCameraNotification(1, CameraAlertStatus.CameraAlertStatus_DryContact, true);
                Assert.True(Until(() => rig.Camera(1).DryContact));
                Assert.Equal(VideoCameraMonitorState.Alarm, rig.Camera(1).MonitorState);
                Assert.True(Journaled(mark, "camera dry contact alarm started on VideoEdge4.0 Video Camera 'Door'"));
                rig.Device.RaiseCameraNotification(1, CameraAlertStatus.CameraAlertStatus_DryContact, false);
                Assert.True(Until(() => !rig.Camera(1).DryContact));
                Assert.True(Journaled(mark, "camera dry contact alarm ended on VideoEdge4.0 Video Camera 'Door'"));

                rig.Device.RaiseCameraNotification(1, CameraAlertStatus.CameraAlertStatus_VideoLoss, true);
                Assert.True(Until(() => rig.Camera(1).Videoloss));
                // Video loss is journaled by its activity code; a Normal status then clears
                // Videoloss.
                Assert.True(Journaled(mark, "ActivityCode=VideoLossSignalOff"));
                rig.Device.RaiseCameraNotification(1, CameraAlertStatus.CameraAlertStatus_Normal, false);
                Assert.True(Until(() => !rig.Camera(1).Videoloss));

                // Motion sets VideoCameraAlarm to Alarm, yet the check below finds no
                // VideoCameraAlarmAlarm line. The user alarm is journaled although no user-alarm
                // action was saved.
                rig.Device.RaiseCameraNotification(1, CameraAlertStatus.CameraAlertStatus_Motion, true);
                Assert.True(Until(() => rig.Camera(1).VideoCameraAlarm == VideoCameraAlarm.Alarm));
                rig.Device.RaiseCameraNotification(1, CameraAlertStatus.CameraAlertStatus_UserAlarm, true);
                Assert.True(Until(() => rig.Camera(1).UserAlarm));
                Assert.True(Journaled(mark, "camera user alarm started on VideoEdge4.0 Video Camera 'Door'"));

                // No action configured on Yard: stored, not journaled; once disabled, Yard is ignored.
                rig.Device.RaiseCameraNotification(2, CameraAlertStatus.CameraAlertStatus_DryContact, true);
                Assert.True(Until(() => rig.Camera(2).DryContact));
                // Nothing about Yard or motion has been journaled since the mark.
                lock (Journaling.Lines)
                    Assert.DoesNotContain(Journaling.Lines.Skip(mark), l => l.Contains("'Yard'") || l.Contains("VideoCameraAlarmAlarm"));
                VideoEdge4VideoCamera yard = rig.Camera(2);
                yard.Enabled = false;
                Save(yard);
                rig.Device.RaiseCameraNotification(2, CameraAlertStatus.CameraAlertStatus_DryContact, false);
                // A fixed wait, since the check is that nothing changes: the disabled camera keeps
                // DryContact true.
                Thread.Sleep(500);
                Assert.True(rig.Camera(2).DryContact);
            }
        }

        [Fact]
        public void ConnectionStatusNotificationsSetTheRecorderOnlineOrOffline()
        {
            using (var rig = new Rig(18112))
            {
                Assert.True(rig.Poll());
                // Disconnected sets the server offline and Connected sets it online again, after
                // which the six sinks are advised again.
                rig.Device.RaiseConnectionStatus(RecorderConnectionStatus.Disconnected);
                Assert.True(Until(() => !rig.Stored.Online));
                rig.Device.RaiseConnectionStatus(RecorderConnectionStatus.Connected);
                Assert.True(Until(() => rig.Stored.Online));
                Assert.True(Until(() => rig.Recorder.AdvisedSinks<NotificationEvents>() == 6));
            }
        }

        [Fact]
        public void RecorderStorageAndProtectionStatusNotificationsAreJournaled()
        {
            using (var rig = new Rig(18113))
            {
                Assert.True(rig.Poll());
                int mark = JournalMark();
                // Recorder and storage statuses are journaled with the server name. A
                // peer-protection status sets Monitor and a not-protected status clears it, and
                // both are journaled.
                rig.Device.RaiseRecorderStatus(RecorderStatus.RC_STATUS_ONLINE);
                Assert.True(Journaled(mark, "VideoEdge4 Server 'NVR18113' recorder state normal."));
                rig.Device.RaiseStorageStatus(RecorderStorageStatus.RC_STORAGE_AMPLE);
                Assert.True(Journaled(mark, "VideoEdge4 Server 'NVR18113' storage state normal."));

                rig.Device.RaiseProtectionStatus(RecorderProtectionStatus.NVR_SERVER_PROTECTED_PEER);
                Assert.True(Until(() => rig.Stored.Monitor));
                Assert.True(Journaled(mark, "VideoEdge4 Server 'NVR18113' protection status monitor."));
                rig.Device.RaiseProtectionStatus(RecorderProtectionStatus.NVR_SERVER_NOT_PROTECTED);
                Assert.True(Until(() => !rig.Stored.Monitor));
                Assert.True(Journaled(mark, "VideoEdge4 Server 'NVR18113' protection state normal."));
            }
        }

        [Fact]
        public void ADriverErrorIsJournaled()
        {
            using (var rig = new Rig(18114))
            {
                Assert.True(rig.Poll());
                // Camera 7 exists only in the store; a preset on it makes the driver journal an
                // unknown InvalidCamera error with the machine name.
                var lost = Save(new VideoEdge4VideoCamera { Name = "Lost", Number = 7, ServerID = rig.Server.ObjectID, Enabled = true });
                int mark = JournalMark();
                rig.Processor.CameraPreset(lost.ObjectKey, 1);
                Assert.True(Journaled(mark, "VideoEdge4.0 Integration driver Unknown error: InvalidCamera on computer '" + Environment.MachineName + "'"));
            }
        }
    }
}

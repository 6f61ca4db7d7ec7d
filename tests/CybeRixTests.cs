/*
 * Runs the wrapper W's static SDK calls and the motion-search manager against units described in
 * the Units text. The static UnitFile is written once. Each test's constructor points
 * CYBERIX_UNIT_FILE at it, opens an SDK session and initializes u, and Dispose cancels searches
 * and closes the session, so xUnit's new instance per test gets fresh unit state. Callbacks, which
 * may arrive on other threads, append to seen through Saw, and assertions read a locked snapshot
 * through Seen, so the expected arrays check both content and arrival order. Tests that start
 * asynchronous work wait on an event or SpinWait before reading Seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using CybeRix.CSharpWrapper.VideoSearch;
using CybeRix.CSharpWrapper.VideoSearch.Arguments;
using Xunit;
using W = CybeRix.CSharpWrapper.CybeRixCSharpWrapper;

namespace VideoEdge4.Tests
{
    // 009's DVR SDK wrapper and motion search on the SDK stand-in (stubs/CybeRix): a fresh SDK session and unit per test.
    public class CybeRixTests : IDisposable
    {
        /// <summary>
        /// Two units: the first has a name, version, timezone, serial ports, two cameras, one user,
        /// one PTZ handler and four clips, three on camera 1 lasting 150 s, 20 s and 300 s and one
        /// of 60 s on camera 2; the second has only its connection line. Tests below depend on
        /// these lengths, names and counts.
        /// </summary>
        const string Units = "unit 127.0.0.1 5000 admin secret\nname Test unit\nversion 4.3\ntimezone 5 -300\nports COM1;COM2\n" +
            "camera 1 Entrance 30 1\ncamera 2 Yard 15 0\nuser admin 1234 255\nhandler PelcoP.Handler Pelco P\n" +
            "clip 1 2026-12-18T08:00:00Z 2026-12-18T08:02:30Z 0 0 40 40\nclip 1 2026-12-18T09:15:00Z 2026-12-18T09:15:20Z 60 60 100 100\n" +
            "clip 1 2026-12-18T11:40:00Z 2026-12-18T11:45:00Z 10 50 30 90\nclip 2 2026-12-18T08:30:00Z 2026-12-18T08:31:00Z 0 0 100 100\n" +
            "unit 127.0.0.2 5000 admin secret\n";
        /// <summary>
        /// Static, so every test instance shares one file, created on first use of the class.
        /// </summary>
        static readonly string UnitFile = WriteUnits();
        /// <summary>
        /// Connection data of the first unit. Tests change copies such as bad and other, and
        /// PerUnitCallbacksOutliveTheCallersReferences relies on u keeping its own address after
        /// its copy is changed.
        /// </summary>
        W.VELNERIO_UNIT_INFO u = new W.VELNERIO_UNIT_INFO { szIP = "127.0.0.1", usPort = 5000, szUserName = "admin", szPassword = "secret" };
        /// <summary>
        /// Callback events in arrival order, touched by Saw, Seen and the clear in the motion test,
        /// each under a lock on the list itself.
        /// </summary>
        readonly List<string> seen = new List<string>();

        static string WriteUnits()
        {
            // GetTempFileName creates an empty file with a unique name, which WriteAllText then
            // overwrites with Units.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Units);
            return path;
        }

        /// <summary>
        /// The variable is set before SDKInitialize so the new session loads this unit file; 1 is
        /// the success result checked throughout, and a failing setup fails the test before its
        /// body runs.
        /// </summary>
        public CybeRixTests()
        {
            Environment.SetEnvironmentVariable("CYBERIX_UNIT_FILE", UnitFile);
            Assert.Equal(1, W.SDKInitialize(1000, "", 0));
            Assert.Equal(1, W.UnitInitialize(ref u));
        }

        /// <summary>
        /// Searches are cancelled before SDKUnInitialize, so none is left running when the session
        /// closes and the next test's constructor opens a new one.
        /// </summary>
        public void Dispose()
        {
            W.CancelAllSearch();
            W.SDKUnInitialize();
        }

        /// <summary>
        /// Every callback writes through Saw; holding the lock keeps concurrent callbacks from
        /// corrupting the list.
        /// </summary>
        void Saw(string e) { lock (seen) seen.Add(e); }
        /// <summary>
        /// Returns a copy, so an assertion compares a fixed array even while callbacks keep adding.
        /// </summary>
        string[] Seen { get { lock (seen) return seen.ToArray(); } }

        [Fact]
        public void SdkLifetimeIsCountedAcrossManagers()
        {
            int status;
            // The managers nest on top of the constructor's session. Disposing the inner one
            // leaves the unit online, but disposing the outer one ends the SDK even though
            // SDKInitialize was also called directly, and calls then report SDK_QUITED rather than
            // an offline unit.
            using (new W.SDKInitializeManager(1000, "", 0))
            {
                using (new W.SDKInitializeManager(500, "", 0)) { }
                Assert.Equal(1, W.GetCommunicationStatus(ref u, out status));
                Assert.Equal(W.UNIT_STATUS_ONLINE, status);
            }
            Assert.Equal(W.VELNERIO_ERROR_SDK_QUITED, W.GetCommunicationStatus(ref u, out status));
            // A new session does not keep u's UnitInitialize, so unit calls such as BeginRecording
            // fail with NEED_INIT_UNIT until the unit is initialized again; Dispose closes this
            // session.
            Assert.Equal(1, W.SDKInitialize(1000, "", 0));
            Assert.Equal(W.VELNERIO_ERROR_NEED_INIT_UNIT, W.BeginRecording(ref u));
        }

        [Fact]
        public void UnitSessionRaisesConnectionEventsAndRefusesOverlongAddress()
        {
            // The three global callbacks record each event; the error callback logs the address
            // length and the message, which lets the 64-character address be checked without
            // spelling it out.
            W.RegisterOnConnectedCallback((ip, n, p) => { Saw("connected " + ip); return 0; });
            W.RegisterOnDisconnectedCallback((ip, n, p) => { Saw("disconnected " + ip); return 0; });
            W.RegisterOnConnectErrorCallback((ip, n, e, m, p) => { Saw(ip.Length + " " + e); return 0; });
            W.OnDisconnectedCallback own = (ip, n, p) => { Saw("own disconnected " + p); return 0; };
            // Only the per-unit disconnected slot is filled. The user pointer 7 comes back as p,
            // as the expected entry "own disconnected 7" shows, and this callback runs after the
            // global disconnected one.
            Assert.Equal(1, W.RegisterUserPtrAll(ref u, null, own, null, null, null, null, (IntPtr)7));
            int status;
            // GetCommunicationStatus still succeeds after the unit is uninitialized and reports
            // OFFLINE; initializing again raises the connected callback.
            Assert.Equal(1, W.UnitUnInitialize(ref u));
            Assert.Equal(1, W.GetCommunicationStatus(ref u, out status));
            Assert.Equal(W.UNIT_STATUS_OFFLINE, status);
            Assert.Equal(1, W.UnitInitialize(ref u));
            // bad is a copy of u, so the failing logins below leave u usable for Dispose.
            var bad = u;
            bad.szPassword = "wrong";
            // A wrong password is reported both as the return code and through the connect-error
            // callback, with the nine-character address.
            Assert.Equal(W.VELNERIO_ERROR_INVALID_AUTHENTICATION, W.UnitInitialize(ref bad));
            // Sixty-four characters plus the terminator fill the field exactly, so the call gets
            // as far as connecting and fails with "unit not found".
            bad.szIP = new string('1', 64);
            Assert.Equal(W.VELNERIO_ERROR_CONNECT_ERROR, W.UnitInitialize(ref bad));
            bad.szIP += "1";   // 65 characters leave no room for the terminator of the 65-byte field
            // Unlike the two failures above, this one is refused before any connection attempt, so
            // no connect-error entry is added and Seen ends with five entries.
            Assert.Equal(W.VELNERIO_ERROR_INVALID_REQUEST_DATA, W.UnitInitialize(ref bad));
            Assert.Equal(new[] { "disconnected 127.0.0.1", "own disconnected 7", "connected 127.0.0.1",
                "9 invalid user name or password", "64 unit not found" }, Seen);
            // Keeps own reachable to the end of the test, so the garbage collector can't reclaim a
            // delegate the SDK may still call.
            GC.KeepAlive(own);
        }

        [Fact]
        public void UnitAndCameraStatusAndClock()
        {
            // Slot i of each camera array holds camera i+1. cams[1] is the second camera, Yard,
            // and slot 2, with no third camera behind it, reads as not connected.
            var st = new W.VELNERIO_UNITSTATUS();
            var cams = new W.VELNERIO_CAMSTATUS[16];
            var remote = new W.VELNERIO_REMOTEUNIT_INFO();
            var remoteCams = new W.VELNERIO_REMOTECAM_STATUS[16];
            Assert.Equal(1, W.GetUnitCamStatus(ref u, ref st, cams));
            Assert.Equal(1, W.GetRemoteUnitInfo(ref u, ref remote));
            Assert.Equal(1, W.GetRemoteCamStatus(ref u, remoteCams));
            // Name, version and time-zone delta come from the unit file's name, version and
            // timezone lines; ucNumCameras counts its two camera lines.
            Assert.Equal(("Test unit", "4.3", -300, 2, "Yard", true, false), (st.szName, st.szIntellexVersion, st.lTimeZoneDelta,
                (int)st.ucNumCameras, cams[1].szCamName, cams[1].bConnected, cams[2].bConnected));
            Assert.Equal(("Test unit", 5000, true, false), (remote.szName, remote.lMainPort, remoteCams[1].bConnected, remoteCams[2].bConnected));
            short sync;
            int tz, y, mo, d, h, mi, s;
            // SyncTime sets the unit clock from these fields. GetIntellexCurrentTime, called with
            // the address and port instead of u, reads the clock back along with the timezone
            // value 5 from the unit file; seconds are not compared.
            Assert.Equal(1, W.SyncTime(ref u, new W.VELNERIO_SYNCTIME { nYear = 2030, nMonth = 1, nDay = 2, nHour = 3, nMinute = 4 }, out sync));
            Assert.Equal((short)W.TimeSyncStatus.eSyncSuccessful, sync);
            Assert.Equal(1, W.GetIntellexCurrentTime("127.0.0.1", out tz, out y, out mo, out d, out h, out mi, out s, 5000));
            Assert.Equal((5, 2030, 1, 2, 3, 4), (tz, y, mo, d, h, mi));
        }

        [Fact]
        public void RecordingModeRatesAndRetention()
        {
            // The system event callback logs id and message. The recording start event is already
            // in Seen right after BeginRecording and GetUnitCamStatus, without any wait.
            W.RegisterSystemEventCallback((ip, n, id, t, tn, msg, mn, p) => { Saw(id + " " + msg); return 0; });
            int mode, limit;
            // Mode 2 and limit 10 are read back unchanged; BeginRecording then sets the unit's
            // ucRecState to 1.
            Assert.Equal(1, W.SetRecordMode(ref u, 2, 10));
            Assert.Equal(1, W.GetRecordMode(ref u, out mode, out limit));
            Assert.Equal((2, 10), (mode, limit));
            Assert.Equal(1, W.BeginRecording(ref u));
            var st = new W.VELNERIO_UNITSTATUS();
            W.GetUnitCamStatus(ref u, ref st, new W.VELNERIO_CAMSTATUS[16]);
            Assert.Equal((byte)1, st.ucRecState);
            Assert.Equal(new[] { "1 Recording started" }, Seen);

            var rate = new W.VELNERIO_RATE_INFO { lCamIndex = 1 };
            var caps = new float[16];
            var valid = new List<float>();
            // The callback receives each valid rate for camera index 1, each half of the one
            // before: 30, 15, 7.5, 3.75 and 1.875.
            Assert.Equal(1, W.GetCamRateInfo(ref u, ref rate, caps, (f, p) => { valid.Add(f); return 0; }, IntPtr.Zero));
            Assert.Equal(new[] { 30f, 15f, 7.5f, 3.75f, 1.875f }, valid);
            // Only the first normal rate is changed. Reading back through GetCamRateInfoBase,
            // which takes no callback, shows the second rate still 0 and caps[1] at 15.
            rate.NormalRate[0] = 15;
            Assert.Equal(1, W.SetCamRateInfo(ref u, ref rate));
            Assert.Equal(1, W.GetCamRateInfoBase(ref u, ref rate, caps));
            Assert.Equal((15f, 0f, 15f), (rate.NormalRate[0], rate.NormalRate[1], caps[1]));

            var auto = new W.VELNERIO_AUTORATE_INFO { nNormalRate = 5, nAlarmRate = 25, nSingleCamRate = 30 };
            // The per-camera arrays get 16 entries, the size used for every camera array in these
            // tests; entry 1 is given 30 days.
            var life = new W.VELNERIO_DATALIFETIME { ucDatalifetimeMode = 1, nDatalifetimeDays = new int[16], ucCameraEnabled = new byte[16], nHour = 6 };
            life.nDatalifetimeDays[1] = 30;
            Assert.Equal(1, W.SetAutoRateInfo(ref u, ref auto));
            Assert.Equal(1, W.SetDataLifetime(ref u, ref life));
            // Fresh structs before the reads ensure the compared values come from the unit and not
            // from what was set.
            auto = new W.VELNERIO_AUTORATE_INFO();
            life = new W.VELNERIO_DATALIFETIME();
            Assert.Equal(1, W.GetAutoRateInfo(ref u, ref auto));
            Assert.Equal(1, W.GetDataLifetime(ref u, ref life));
            Assert.Equal((25, (byte)1, 30, 6), (auto.nAlarmRate, life.ucDatalifetimeMode, life.nDatalifetimeDays[1], life.nHour));
        }

        [Fact]
        public void CameraConfigurationAndDisplay()
        {
            var set = new W.VELNERIO_CAMERA_SET[16];
            var devices = new List<string>();
            // GetCameraSettingsBase fills set without a callback. GetCameraSettings then reports
            // device information exactly once, only for the second camera whose slot was changed,
            // as camera=2 with its two types.
            Assert.Equal(1, W.GetCameraSettingsBase(ref u, set));
            set[1].szIPType = "ONVIF";
            set[1].szServerType = "RTSP";
            Assert.Equal(1, W.SetCameraSettings(ref u, set));
            Assert.Equal(1, W.GetCameraSettings(ref u, set, (info, n, p) => { devices.Add(info); return 0; }, IntPtr.Zero));
            Assert.Equal(new[] { "camera=2;type=ONVIF;server=RTSP" }, devices);

            var names = new W.VELNERIO_CAMNAME[16];
            Assert.Equal(1, W.GetCamNames(ref u, names));
            // "Front door" has 10 characters and fits with its terminator.
            names[0].szChar = "Front door";
            Assert.Equal(1, W.SetCamNames(ref u, names));
            names[1].szChar = "Back garden";   // 11 characters don't fit an 11-byte name
            // The refused call changes nothing: the first name keeps the earlier change and the
            // second still reads Yard.
            Assert.Equal(W.VELNERIO_ERROR_INVALID_REQUEST_DATA, W.SetCamNames(ref u, names));
            Assert.Equal(1, W.GetCamNames(ref u, names));
            Assert.Equal(new[] { "Front door", "Yard" }, names.Take(2).Select(n => n.szChar));

            var gains = new int[16];
            var audio = new short[16];
            int covert, term;
            // The test sets covert flags to 4, the gain of slot 3 to 2 and termination to 3.
            // gains[3] is then cleared locally, so the 2 read back must come from the unit.
            // audio[0] is never set here and is expected to read 1.
            gains[3] = 2;
            Assert.Equal(1, W.SetCamCovertFlags(ref u, 4));
            Assert.Equal(1, W.SetCamGainModes(ref u, gains));
            Assert.Equal(1, W.SetCamTermination(ref u, 3));
            gains[3] = 0;
            Assert.Equal(1, W.GetCamCovertFlags(ref u, out covert));
            Assert.Equal(1, W.GetCamGainModes(ref u, gains));
            Assert.Equal(1, W.GetCamTermination(ref u, out term));
            Assert.Equal(1, W.GetAudioAssociations(ref u, audio));
            Assert.Equal((4, 2, 3, (short)1), (covert, gains[3], term, audio[0]));

            // View2X2, View3X3 and View4X4 get 4, 9 and 16 entries, one per cell of each layout.
            var disp = new W.VELNERIO_DISPLAYINFO { nDwellTime = 5, bOverlay = true, View2X2 = new byte[] { 1, 2, 3, 4 }, View3X3 = new byte[9], View4X4 = new byte[16], sCallCameraID = 2 };
            Assert.Equal(1, W.SetDisplayInfo(ref u, ref disp));
            disp = new W.VELNERIO_DISPLAYINFO();
            Assert.Equal(1, W.GetDisplayInfo(ref u, ref disp));
            Assert.Equal((5, true, (byte)3, (short)2), (disp.nDwellTime, disp.bOverlay, disp.View2X2[2], disp.sCallCameraID));
        }

        [Fact]
        public void PtzHandlerConfiguration()
        {
            int count, id;
            var info = new W.VELNERIO_HANDLERINFO();
            var ports = new char[W.STR_LEN];
            // The unit file's single handler line gives a count of 1, and handler 0 carries its
            // program id and display name. Ports arrive in a char buffer of STR_LEN, padded with
            // NULs that are trimmed before comparing.
            Assert.Equal(1, W.GetNumCameraControlHandlers(ref u, out count));
            Assert.Equal(1, W.GetCameraControlHandlerInfo(ref u, 0, ref info));
            Assert.Equal(1, W.GetCameraControlAvailablePorts(ref u, ports));
            Assert.Equal((1, "Pelco P", "PelcoP.Handler", "COM1;COM2"), (count, info.szDisplayName, info.szProgramID, new string(ports).TrimEnd('\0')));

            var conf = new W.VELNERIO_STANDARDCONFINFO { sCameraAddress = 3, szCommPort = "COM2", sMonitorNum = 1 };
            // Camera numbers in these calls start at 1 while the handlers array starts at 0, so
            // camera 1 appears as handlers[0]; after the save, remote.unCamControlFlag reads 1.
            Assert.Equal(1, W.AssociateCameraControlHandler(ref u, 1, 0));
            Assert.Equal(1, W.SetCameraControlStandardConfigurationInfo(ref u, 1, ref conf));
            Assert.Equal(1, W.SaveCameraControlConfiguration(ref u));
            var handlers = new W.VELNERIO_CAMHANDLERCONF[16];
            var remote = new W.VELNERIO_REMOTEUNIT_INFO();
            Assert.Equal(1, W.GetCamHandlers(ref u, handlers));
            Assert.Equal(1, W.GetRemoteUnitInfo(ref u, ref remote));
            Assert.Equal((true, "PelcoP.Handler", "COM2", (short)3, 1u), (handlers[0].bCamAssocFound, handlers[0].szProgramID,
                handlers[0].szSerialPort, handlers[0].sCameraAddress, remote.unCamControlFlag));

            handlers[0].szProgramID = "";   // the handler moves to camera 2
            handlers[1].szProgramID = "PelcoP.Handler";
            handlers[1].sMonitorNum = 2;
            // Slot 0's empty program id removes camera 1's association, which then reads -1. Slot
            // 1 associates camera 2 with monitor 2, read back through its standard configuration.
            Assert.Equal(1, W.SetCamHandlers(ref u, handlers));
            Assert.Equal(1, W.GetCameraControlAssociation(ref u, 1, out id));
            Assert.Equal(-1, id);
            Assert.Equal(1, W.GetCameraControlStandardConfigurationInfo(ref u, 2, out conf));
            Assert.Equal((short)2, conf.sMonitorNum);
            // After camera 2 is disassociated, both cameras read -1.
            Assert.Equal(1, W.DisassociateCameraControlHandler(ref u, 2));
            Assert.Equal(1, W.GetCameraControlAssociation(ref u, 2, out id));
            Assert.Equal(-1, id);
        }

        [Fact]
        public void AlarmsAreConfiguredTriggeredAndNotified()
        {
            W.VELNERIO_ALARM_SET alarm;
            // The name, recording duration and alarm output set on input 0 survive a set and a
            // second get.
            Assert.Equal(1, W.GetAlarmSettings(ref u, out alarm));
            alarm.AlarmInName[0].szChar = "Door";
            alarm.unAlarmInRecDuration[0] = 30;
            alarm.bUnitAlarmOut = true;
            Assert.Equal(1, W.SetAlarmSettings(ref u, ref alarm));
            Assert.Equal(1, W.GetAlarmSettings(ref u, out alarm));
            Assert.Equal(("Door", 30u, true), (alarm.AlarmInName[0].szChar, alarm.unAlarmInRecDuration[0], alarm.bUnitAlarmOut));

            W.RegisterAlarmBeginCallback((ip, n, cam, t, tn, type, yn, p) => { Saw("begin " + cam + " " + type); return 0; });
            W.RegisterAlarmEndCallback((ip, n, cam, t, tn, type, yn, p) => { Saw("end " + cam); return 0; });
            // Only the first six characters are kept, so each XML entry compares as "<Alarm"
            // regardless of the rest of the document.
            W.RegisterAlarmXMLCallback((ip, n, xml, xn, p) => { Saw(xml.Substring(0, 6)); return 0; });
            W.RegisterAlarmPosInfoCallback((ip, n, cam, a, an, b, bn, c, cn, pre, start, end, type, yn, p) => { Saw("pos " + cam); return 0; });
            Assert.Equal(1, W.GenerateAlarm(ref u, 2, 0));   // no listener yet: begin and end only
            // Begin and end arrive asynchronously, so the test spins for up to 5 s until both are
            // in.
            Assert.True(SpinWait.SpinUntil(() => Seen.Length == 2, 5000));

            int status = 0;
            var st = new W.VELNERIO_UNITSTATUS();
            var cams = new W.VELNERIO_CAMSTATUS[16];
            // With the listener on port 5002, XML callbacks join the begin and end ones. Starting
            // it again on the same address and port is refused with LISTEN_RUNON.
            Assert.Equal(1, W.StartAlarmNotification("127.0.0.1", 5002));
            Assert.Equal(W.VELNERIO_ERROR_ALERT_LISTEN_RUNON, W.StartAlarmNotification("127.0.0.1", 5002));
            Assert.Equal(1, W.GetAlarmNotifyStatusWithPort("127.0.0.1", 5002, ref status));
            Assert.Equal(1, status);
            // The camera reads as alarmed right after GenerateAlarm and clears once the end has
            // arrived. With the listener, five more entries come: begin, its XML, end, its XML and
            // a position entry, which brings Seen to 7.
            Assert.Equal(1, W.GenerateAlarm(ref u, 2, 1));
            W.GetUnitCamStatus(ref u, ref st, cams);
            Assert.True(cams[1].bIsAlarmed);
            Assert.True(SpinWait.SpinUntil(() => Seen.Length == 7, 5000));
            W.GetUnitCamStatus(ref u, ref st, cams);
            Assert.False(cams[1].bIsAlarmed);
            Assert.Equal(new[] { "begin 2 Manual", "end 2", "begin 2 Manual", "<Alarm", "end 2", "<Alarm", "pos 2" }, Seen);
            // Ending with the port closes the listener, so EndAlarmNotification without a port
            // finds none and returns NOTEXIST.
            Assert.Equal(1, W.EndAlarmNotificationWithPort("127.0.0.1", 5002));
            Assert.Equal(W.VELNERIO_ERROR_ALERT_LISTEN_NOTEXIST, W.EndAlarmNotification("127.0.0.1"));
        }

        [Fact]
        public void SecurityAndUsersRefuseOverlongName()
        {
            // bob and eve start with the same PIN 42. eve gets 43 before being added, so the
            // refusal below comes from the 65-character name and not from a repeated PIN.
            var bob = new W.VELNERIO_USERENTRY { szUserName = "bob", lPin = 42, unPrivilege = 3 };
            var eve = new W.VELNERIO_USERENTRY { szUserName = "eve", lPin = 42 };
            Assert.Equal(1, W.AddUser(ref u, ref bob));
            eve.lPin = 43;
            eve.szUserName = new string('e', 65);   // cut to 64 on the way it would be added
            Assert.Equal(W.VELNERIO_ERROR_INVALID_REQUEST_DATA, W.AddUser(ref u, ref eve));
            bob.szUserName = "robert";
            // EditUser finds the entry by its old name bob and renames it; GetUserPrivilege then
            // finds it by PIN 42 and returns privilege 3.
            Assert.Equal(1, W.EditUser(ref u, "bob", ref bob));
            uint privilege;
            var users = new List<string>();
            Assert.Equal(1, W.GetUserPrivilege(ref u, 42, out privilege));
            Assert.Equal(3u, privilege);
            // The lister reports the unit file's user first, then robert. eve is absent, so the
            // refused add stored nothing.
            Assert.Equal(1, W.GetAllUsersEntry(ref u, (ref W.VELNERIO_USERENTRY e, IntPtr p) => { users.Add(e.szUserName + ":" + e.lPin); return 0; }, IntPtr.Zero));
            Assert.Equal(new[] { "admin:1234", "robert:42" }, users);
            Assert.Equal(1, W.DeleteUser(ref u, "robert"));

            int mode;
            // EnableSecurity is called with the PIN of the unit file's user entry, and mode 1 is
            // read back.
            Assert.Equal(1, W.EnableSecurity(ref u, 1, 1234));
            Assert.Equal(1, W.GetSecurityMode(ref u, out mode));
            Assert.Equal(1, mode);
        }

        [Fact]
        public void SchedulesAndHolidays()
        {
            var reg = new W.VELNERIO_REGULAR_SCHEDULEINFO { nDayStartHour = 7, nNightStartHour = 19, nRecordRes = W.eRecResolution.RES_704x576 };
            var custom = new W.VELNERIO_CUSTOM_SCHEDULEINFO { bIncludeHoliday = true, nFirstDay = 1, nLastDay = 5 };
            // Each set is checked by a get into the same variable passed as out, so the compared
            // fields come from the unit.
            Assert.Equal(1, W.SetRegularScheduleInfo(ref u, ref reg));
            Assert.Equal(1, W.SetCustomScheduleInfo(ref u, ref custom));
            Assert.Equal(1, W.GetRegularScheduleInfo(ref u, out reg));
            Assert.Equal(1, W.GetCustomScheduleInfo(ref u, out custom));
            Assert.Equal((19, W.eRecResolution.RES_704x576, true, 5), (reg.nNightStartHour, reg.nRecordRes, custom.bIncludeHoliday, custom.nLastDay));

            // Only element 1 is filled. The read goes into a fresh array and reports 2 segments,
            // with element 1's end position and pre-alarm time intact.
            var list = new W.VELNERIO_CUSTOM_SCHEDULELIST[W.TIME_INTER_NUM];
            int segments;
            list[1] = new W.VELNERIO_CUSTOM_SCHEDULELIST { usType = 1, fStartPos = 8, fEndPos = 18, nPreAlarmTime = 5 };
            Assert.Equal(1, W.SetScheduleList(ref u, 1, list, 2, 2));
            list = new W.VELNERIO_CUSTOM_SCHEDULELIST[W.TIME_INTER_NUM];
            Assert.Equal(1, W.GetScheduleList(ref u, 1, list, 2, out segments));
            Assert.Equal((2, 18f, 5), (segments, list[1].fEndPos, list[1].nPreAlarmTime));

            int first, second;
            var holidays = new List<string>();
            var day = new W.VELNERIO_HOLIDAYLSTDATE { nYear = 2026, nMonth = 12, nDay = 25 };
            // Each add returns an index through out. Removing the first by its index leaves only
            // the second day, listed with the index it was given.
            Assert.Equal(1, W.AddHolidayDateTime(ref u, ref day, out first));
            day.nDay = 26;
            Assert.Equal(1, W.AddHolidayDateTime(ref u, ref day, out second));
            Assert.Equal(1, W.RemoveHolidayDateTime(ref u, first));
            Assert.Equal(1, W.GetHolidayList(ref u, (ref W.VELNERIO_HOLIDAYLSTDATE h, int i, IntPtr p) => { holidays.Add(i + " " + h.nMonth + "/" + h.nDay); return 0; }, IntPtr.Zero));
            Assert.Equal(new[] { second + " 12/26" }, holidays);
        }

        [Fact]
        public void RawSearchReportsTheRecordedClipsOfRangeAndDuration()
        {
            var done = new ManualResetEvent(false);
            var all = Enumerable.Repeat((byte)1, 16).ToArray();
            W.ClipFoundCallback found = (s, sn, e, en, cam, p) => { Saw(cam + " " + s + " " + e); return 0; };
            W.SearchCompleteCallback complete = p => { done.Set(); return 0; };
            // clips of 60 s at least: the 20 s one at 09:15 is left out
            Assert.True(W.StartVideoSearching(ref u, "2026-12-18T00:00:00Z", "2026-12-19T00:00:00Z", 60, 1, 4, 4, all, 5, found, null, complete, IntPtr.Zero) > 0);
            // A positive return means the search started; the completion callback sets done.
            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { "1 2026-12-18T08:00:00Z 2026-12-18T08:02:30Z", "1 2026-12-18T11:40:00Z 2026-12-18T11:45:00Z" }, Seen);
            // Reset so the second search's completion is waited on separately.
            done.Reset();
            Assert.True(W.StartVideoSearching(ref u, "2026-12-17T00:00:00Z", "2026-12-17T23:59:59Z", 0, 1, 4, 4, all, 5, found, null, complete, IntPtr.Zero) > 0);
            Assert.True(done.WaitOne(5000));   // nothing recorded that day: complete, no clip
            Assert.Equal(2, Seen.Length);
            // The argument after the minimum duration picks the camera. It is 1 in the searches
            // above, which is why camera 2's clip, though long enough at 60 s, was not reported.
            // Camera 3 is not in the unit file, so this search is refused at once.
            Assert.Equal(W.VELNERIO_ERROR_NO_CAMERA_AVAILABLE, W.StartVideoSearching(ref u, "2026-12-18T00:00:00Z", "2026-12-19T00:00:00Z", 0, 3, 4, 4, all, 5, found, null, complete, IntPtr.Zero));
            // Both delegates were handed to native code; KeepAlive holds them until the searches
            // are over.
            GC.KeepAlive(found);
            GC.KeepAlive(complete);
        }

        /// <summary>
        /// NoInlining keeps the lambda inside this method's frame, so once it returns the test
        /// holds no reference to the delegate and only the wrapper can keep it alive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RegisterUnheld(W.VELNERIO_UNIT_INFO unit)
        {
            Assert.Equal(1, W.RegisterUserPtrAll(ref unit, null, (ip, n, p) => { Saw("own disconnected " + ip); return 0; }, null, null, null, null, IntPtr.Zero));
        }

        [Fact]
        public void PerUnitCallbacksOutliveTheCallersReferences()
        {
            // other is a copy of u with the second unit's address, which the unit file also lists,
            // so it initializes.
            var other = u;
            other.szIP = "127.0.0.2";
            Assert.Equal(1, W.UnitInitialize(ref other));
            RegisterUnheld(u);
            RegisterUnheld(other);   // registering a second unit must not drop the first one's callbacks
            // Three rounds of collection and finalizers give the garbage collector every chance to
            // reclaim unheld delegates before the callback is needed.
            for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            // Only the first unit is uninitialized, so a single disconnected entry with its
            // address is expected, logged from ip instead of the user pointer.
            Assert.Equal(1, W.UnitUnInitialize(ref u));
            Assert.Equal(new[] { "own disconnected 127.0.0.1" }, Seen);
        }

        /// <summary>
        /// Starts two searches whose delegates are held nowhere else. The raw search covers camera
        /// 1 with a 60 s minimum; the motion search covers camera 2 over an hour that holds its one
        /// clip, with a 1×1 grid whose only cell is chosen. Each completion signals done once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SearchUnheld(CountdownEvent done)
        {
            var all = Enumerable.Repeat((byte)1, 16).ToArray();
            Assert.True(W.StartVideoSearching(ref u, "2026-12-18T00:00:00Z", "2026-12-19T00:00:00Z", 60, 1, 4, 4, all, 5,
                (s, sn, e, en, cam, p) => { Saw("raw " + s); return 0; }, null, p => { done.Signal(); return 0; }, IntPtr.Zero) > 0);
            Assert.True(new IntellexVideoRecorderManager().ExecuteMotionDetectionSearch(new MotionDetectionSearchArgs
            {
                UnitInfo = u, CameraIndexList = new[] { 2 }, StartTime = "2026-12-18T08:00:00Z", EndTime = "2026-12-18T09:00:00Z",
                DurationTime = 0, MotionSensitivity = 5, GridRegion = new GridRegionCollection<bool>(1, 1) { [0, 0] = true }, SearchId = 4,
                ClipFound = (o, e) => Saw("clip " + e.UtcStartDateTime), CompleteCallback = (o, e) => done.Signal(),
            }) > 0);
        }

        [Fact]
        public void SearchCallbacksOutliveTheCallersReferences()
        {
            // Count 2, one signal per search completion.
            var done = new CountdownEvent(2);
            SearchUnheld(done);
            for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            Assert.True(done.Wait(5000));
            // Events of the two searches can interleave, so Seen is sorted before comparing:
            // camera 2's clip and camera 1's two clips of at least 60 s.
            Assert.Equal(new[] { "clip 2026-12-18T08:30:00Z", "raw 2026-12-18T08:00:00Z", "raw 2026-12-18T11:40:00Z" }, Seen.OrderBy(e => e));
        }

        [Fact]
        public void SecondSearchOnARunningManagerIsRefused()
        {
            // The same manager runs all three searches, since a refusal comes from the manager
            // that has a search running.
            var manager = new IntellexVideoRecorderManager();
            var done = new ManualResetEvent(false);
            var grid = new GridRegionCollection<bool>(1, 1) { [0, 0] = true };
            // Builds fresh arguments for each id over camera 1's whole recording day, with no
            // minimum duration and the whole frame chosen.
            Func<int, MotionDetectionSearchArgs> search = id => new MotionDetectionSearchArgs
            {
                UnitInfo = u, CameraIndexList = new[] { 1 }, StartTime = "2026-12-18T00:00:00Z", EndTime = "2026-12-19T00:00:00Z",
                DurationTime = 0, MotionSensitivity = 5, GridRegion = grid, SearchId = id,
                ClipFound = (o, e) => Saw("clip " + e.SearchId), CompleteCallback = (o, e) => { Saw("complete " + e.SearchId); done.Set(); },
            };
            Assert.True(manager.ExecuteMotionDetectionSearch(search(1)) > 0);
            // While search 1 runs, the same manager refuses search 2 with IN_VIDEO_SEARCHING, and
            // no callback carries id 2.
            Assert.Equal(W.VELNERIO_ERROR_IN_VIDEO_SEARCHING, manager.ExecuteMotionDetectionSearch(search(2)));
            Assert.True(done.WaitOne(5000));
            // Search 1 finds all three camera 1 clips because there is no duration minimum; after
            // its completion the manager accepts search 3.
            Assert.Equal(new[] { "clip 1", "clip 1", "clip 1", "complete 1" }, Seen);
            Assert.True(manager.ExecuteMotionDetectionSearch(search(3)) > 0);
        }

        [Fact]
        public void GridRegionPtrHoldsTheCellsRowByRow()
        {
            // The indexer takes column, then row. A 3×2 grid with [2,0] and [0,1] set gives row 0
            // as 0,0,1 and row 1 as 1,0,0.
            var grid = new GridRegionCollection<bool>(3, 2) { [2, 0] = true, [0, 1] = true };
            IntPtr cells = grid.GridRegionPtr;
            var bytes = new byte[6];
            Marshal.Copy(cells, bytes, 0, bytes.Length);
            // The test frees the block itself with FreeHGlobal, treating the returned pointer as
            // its own unmanaged memory.
            Marshal.FreeHGlobal(cells);
            Assert.Equal(new byte[] { 0, 0, 1, 1, 0, 0 }, bytes);
        }

        [Fact]
        public void MotionSearchFindsTheChosenCellsAndStopsOnCancel()
        {
            var manager = new IntellexVideoRecorderManager();
            var done = new ManualResetEvent(false);
            // 4 columns and 2 rows. The expected result shows that the one set cell matches only
            // the third camera 1 clip.
            var grid = new GridRegionCollection<bool>(4, 2);
            grid[0, 1] = true;   // the left quarter of the lower half
            var args = new MotionDetectionSearchArgs
            {
                UnitInfo = u, CameraIndexList = new[] { 1 }, StartTime = "2026-12-18T00:00:00Z", EndTime = "2026-12-19T00:00:00Z",
                DurationTime = 0, MotionSensitivity = 5, GridRegion = grid, SearchId = 9,
                ClipFound = (o, e) => Saw("clip " + e.SearchId + " " + e.CameraIndex + " " + e.UtcStartDateTime),
                ProgressCallback = (o, e) => Saw("progress " + e.Value),
                CompleteCallback = (o, e) => { Saw("complete " + e.SearchId); done.Set(); },
            };
            Assert.True(manager.ExecuteMotionDetectionSearch(args) > 0);
            Assert.True(done.WaitOne(5000));
            // Progress is an integer percentage over camera 1's three clips: 0 before any, 1/3
            // gives 33, 2/3 gives 66, then 100. The match is reported between 66 and 100, and
            // completion comes last.
            Assert.Equal(new[] { "progress 0", "progress 33", "progress 66", "clip 9 1 2026-12-18T11:40:00Z", "progress 100", "complete 9" }, Seen);

            // Cleared under the same lock that Saw uses.
            lock (seen) seen.Clear();
            done.Reset();
            // Adding cell [0,0] makes the first camera 1 clip match too, so ClipFound fires early.
            grid[0, 0] = true;
            int id = 0, cancelled = 0;
            var started = new ManualResetEvent(false);
            var stopped = new ManualResetEvent(false);
            // The callback may run before ExecuteMotionDetectionSearch has returned the id. It
            // therefore waits on started, which is set only after id is assigned, and then cancels
            // from inside the callback.
            args.ClipFound = (o, e) => { Saw("clip"); started.WaitOne(5000); cancelled = manager.CancelSearch(id); stopped.Set(); };
            id = manager.ExecuteMotionDetectionSearch(args);
            started.Set();
            Assert.True(stopped.WaitOne(5000));
            // A cancelled search never signals complete. Together with the single clip entry, 500
            // ms without it shows that no further clip or progress came, and the running search's
            // cancel returned 1.
            Assert.False(done.WaitOne(500));
            Assert.Equal(1, cancelled);
            Assert.Equal(new[] { "progress 0", "clip" }, Seen);
            // The cancelled id no longer names a search, so a second cancel is refused.
            Assert.Equal(W.VELNERIO_ERROR_INVALID_REQUEST_DATA, manager.CancelSearch(id));

            // A 65-character address is refused before the search starts, so no callback adds to
            // Seen.
            args.UnitInfo.szIP = new string('1', 65);
            Assert.Equal(W.VELNERIO_ERROR_INVALID_REQUEST_DATA, manager.ExecuteMotionDetectionSearch(args));
            Assert.Equal(2, Seen.Length);
        }
    }
}

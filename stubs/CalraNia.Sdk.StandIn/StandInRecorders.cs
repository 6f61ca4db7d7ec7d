// Stands in for the recorders (network video recorders) that the SDK's native COM server talks to:
// each configured recorder has an address, port, user, password, name and cameras, and raises the
// notifications a recorder sends.
//
// Input: a file named by the environment variable CALRANIA_SDK_STANDIN (read on first use), or
// StandInRecorders.Load(path), or StandInRecorders.Add(...) from a test. File lines ('#' starts a comment):
//   recorder <address> <port> <user> <password> [name]
//   camera <index> <ptz|fixed> <name>          (a camera of the recorder above it)
namespace CalraNia.Sdk.StandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public static partial class StandInRecorders
    {
        static readonly List<StandInDevice> _devices = new List<StandInDevice>();

        static StandInRecorders()
        {
            string file = Environment.GetEnvironmentVariable("CALRANIA_SDK_STANDIN");
            if (!string.IsNullOrEmpty(file))
                Load(file);
        }

        public static StandInDevice Add(string address, int port, string user, string password, string name = null)
        {
            var device = new StandInDevice { Address = address, Port = port, User = user, Password = password, Name = name ?? address };
            lock (_devices)
            {
                _devices.RemoveAll(d => d.Address == address && d.Port == port);
                _devices.Add(device);
            }
            return device;
        }

        public static void Remove(StandInDevice device)
        {
            lock (_devices)
                _devices.Remove(device);
        }

        public static StandInDevice Find(string address, int port)
        {
            lock (_devices)
                return _devices.FirstOrDefault(d => d.Address == address && d.Port == port);
        }

        public static void Load(string path)
        {
            StandInDevice device = null;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#"))
                    continue;
                if (f[0] == "recorder" && f.Length >= 5)
                    device = Add(f[1], int.Parse(f[2]), f[3], f[4], f.Length > 5 ? string.Join(" ", f.Skip(5)) : null);
                else if (f[0] == "camera" && f.Length >= 4 && device != null)
                    device.AddCamera(int.Parse(f[1]), string.Join(" ", f.Skip(3)), f[2].Equals("ptz", StringComparison.OrdinalIgnoreCase));
                else
                    throw new FormatException(path + ": " + line);
            }
        }
    }

    /// <summary>One recorder: what it accepts, its cameras, and the notifications it sends.</summary>
    public partial class StandInDevice
    {
        public string Address, User, Password, Name;
        public int Port;
        /// <summary>False: the recorder does not answer (ResultCode.ConnectionFailed).</summary>
        public bool Online = true;
        readonly SortedDictionary<int, StandInCamera> _cameras = new SortedDictionary<int, StandInCamera>();
        readonly List<StandInRecorder> _listeners = new List<StandInRecorder>();

        public StandInCamera GetCamera(int index)
        {
            lock (_cameras)
            {
                StandInCamera camera;
                _cameras.TryGetValue(index, out camera);
                return camera;
            }
        }

        public int[] CameraIndices
        {
            get { lock (_cameras) return _cameras.Keys.ToArray(); }
        }

        /// <summary>Adds (or replaces) a camera; connected recorders get the CameraStatus ADD notification.</summary>
        public StandInCamera AddCamera(int index, string name, bool ptz)
        {
            var camera = new StandInCamera { Index = index, Name = name, IsControlable = ptz };
            lock (_cameras)
                _cameras[index] = camera;
            RaiseCameraStatus(index, "ADD");
            return camera;
        }

        /// <summary>Removes a camera; connected recorders get the CameraStatus REMOVE notification.</summary>
        public void RemoveCamera(int index)
        {
            lock (_cameras)
                _cameras.Remove(index);
            RaiseCameraStatus(index, "REMOVE");
        }

        public void RaiseCameraNotification(int cameraIndex, CameraAlertStatus alarmType, bool isBegin)
        {
            var e = new CameraNotificationEventArgs { cameraIndex = cameraIndex, AlarmType = alarmType, IsBegin = isBegin };
            Notify((s, r) => s.CameraNotificationEvent(r, e));
        }

        public void RaiseConnectionStatus(RecorderConnectionStatus status)
        {
            var e = new ConnectionStatusChangedEventArgs { ConnectionStatus = status };
            Notify((s, r) => s.ConnectionStatusChangedEvent(r, e));
        }

        public void RaiseRecorderStatus(RecorderStatus status)
        {
            var e = new RecorderStatusNotificationEventArgs { AlarmType = status };
            Notify((s, r) => s.RecorderStatusNotificationEvent(r, e));
        }

        public void RaiseStorageStatus(RecorderStorageStatus status)
        {
            var e = new StorageStatusNotificationEventArgs { AlarmType = status };
            Notify((s, r) => s.StorageStatusNotificationEvent(r, e));
        }

        public void RaiseProtectionStatus(RecorderProtectionStatus status)
        {
            var e = new ProtectionStatusNotificationEventArgs { AlarmType = status };
            Notify((s, r) => s.ProtectionStatusNotificationEvent(r, e));
        }

        void RaiseCameraStatus(int index, string status)
        {
            var e = new PropertyChangedNotificationEventArgs { PropertyName = "CameraStatus", PropertyValue = new[] { status } };
            e.Parameters = new KeyValuePair[] { new Pair { Key = "camera", Value = index.ToString() } };
            Notify((s, r) => s.PropertyChangedNotificationEvent(r, e));
        }

        /// <summary>Sends a notification over the notification stream of each recorder object that connected it.</summary>
        void Notify(Action<NotificationEvents, StandInRecorder> call)
        {
            StandInRecorder[] listeners;
            lock (_listeners)
                listeners = _listeners.ToArray();
            foreach (var recorder in listeners)
                recorder.Fire<NotificationEvents>(sink => call(sink, recorder));
        }

        internal void Listen(StandInRecorder recorder, bool connect)
        {
            lock (_listeners)
            {
                _listeners.Remove(recorder);
                if (connect)
                    _listeners.Add(recorder);
            }
        }
    }

    /// <summary>A camera of a recorder, and what the recorder was sent for it.</summary>
    public partial class StandInCamera : ICameraInfo
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public bool IsControlable { get; set; }
        /// <summary>Sessions started and not yet stopped, and sessions started in all.</summary>
        public int OpenSessions, SessionCount;
        /// <summary>Preset and pattern indices run, in order (as sent: 0-based).</summary>
        public readonly List<int> Presets = new List<int>(), Patterns = new List<int>();
        /// <summary>GenerateAlarm calls, and the alarm record buffers set (seconds).</summary>
        public int Alarms, PreBuffer, PostBuffer;
    }
}

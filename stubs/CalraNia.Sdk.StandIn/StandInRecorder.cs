// Stands in for the recorder COM object (RecorderClass) that the SDK's native factory creates: it
// answers the calls the driver (004) and the client (001) make for a recorder configured in
// StandInRecorders, and, as the COM object does, it is the connection-point container of its
// source interfaces. A ComImport class cannot be constructed without COM, so Create makes it with
// FormatterServices.GetUninitializedObject; its overrides then run as plain managed calls.
namespace CalraNia.Sdk.StandIn
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.Serialization;
    using System.Threading;
    using CalraNia.Sdk.Recorders;

    public partial class StandInRecorder : RecorderClass, IConnectionPointContainer
    {
        string _address, _user, _password;
        int _port;
        Dictionary<Guid, StandInConnectionPoint> _points;
        Dictionary<Type, object> _providers;
        HashSet<string> _clips;

        internal static StandInRecorder Create(string address, string user, string password, int port)
        {
            var r = (StandInRecorder)FormatterServices.GetUninitializedObject(typeof(StandInRecorder));
            r._address = address;
            r._user = user;
            r._password = password;
            r._port = port;
            r._providers = new Dictionary<Type, object>();
            r._clips = new HashSet<string>();
            // One connection point per source interface that the coclass names.
            var sources = (ComSourceInterfacesAttribute)Attribute.GetCustomAttribute(typeof(RecorderClass), typeof(ComSourceInterfacesAttribute));
            r._points = sources.Value.Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(name => typeof(RecorderClass).Assembly.GetType(name, true))
                .ToDictionary(t => t.GUID, t => new StandInConnectionPoint(r, t));
            return r;
        }

        // __ComObject's Equals and GetHashCode need a COM object behind it: this one is compared as a managed object.
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>The recorder if it is configured at this address and port, online, and takes these credentials.</summary>
        ResultCode Device(out StandInDevice device)
        {
            device = StandInRecorders.Find(_address, _port);
            if (device == null || !device.Online)
                return ResultCode.ConnectionFailed;
            if (device.User != _user || device.Password != _password)
            {
                device = null;
                return ResultCode.AuthenticationFailed;
            }
            return ResultCode.NoError;
        }

        ResultCode Camera(int index, out StandInCamera camera)
        {
            StandInDevice device;
            camera = null;
            var ret = Device(out device);
            if (ret == ResultCode.NoError && (camera = device.GetCamera(index)) == null)
                ret = ResultCode.InvalidCamera;
            return ret;
        }

        ResultCode OnCamera(int index, Func<StandInCamera, ResultCode> action)
        {
            StandInCamera camera;
            var ret = Camera(index, out camera);
            if (ret == ResultCode.NoError)
                lock (camera)
                    ret = action(camera);
            return ret;
        }

        public override ResultCode GetRecorderName(out string recorderName)
        {
            StandInDevice device;
            var ret = Device(out device);
            recorderName = device?.Name;
            return ret;
        }

        public override ResultCode GetCameraList(out Array cameraList)
        {
            StandInDevice device;
            var ret = Device(out device);
            cameraList = device?.CameraIndices;
            return ret;
        }

        public override ResultCode GetCamera(int cameraIndex, out ICameraInfo info)
        {
            StandInCamera camera;
            var ret = Camera(cameraIndex, out camera);
            info = camera;
            return ret;
        }

        public override ResultCode StartSession(int cameraIndex)
        {
            return OnCamera(cameraIndex, c => { c.OpenSessions++; c.SessionCount++; return ResultCode.NoError; });
        }

        public override ResultCode StopSession(int cameraIndex)
        {
            return OnCamera(cameraIndex, c =>
            {
                if (c.OpenSessions == 0)
                    return ResultCode.NoSession;
                c.OpenSessions--;
                return ResultCode.NoError;
            });
        }

        public override ResultCode RunPreset(int cameraIndex, int presetIndex)
        {
            return OnCamera(cameraIndex, c => Record(c, c.Presets, presetIndex));
        }

        public override ResultCode RunPattern(int cameraIndex, bool repeat, int patternIndex)
        {
            return OnCamera(cameraIndex, c => Record(c, c.Patterns, patternIndex));
        }

        static ResultCode Record(StandInCamera camera, List<int> list, int index)
        {
            if (camera.OpenSessions == 0)
                return ResultCode.NoSession;
            list.Add(index);
            return ResultCode.NoError;
        }

        public override ResultCode GenerateAlarm(int cameraIndex)
        {
            return OnCamera(cameraIndex, c => { c.Alarms++; return ResultCode.NoError; });
        }

        public override ResultCode SetCameraAlarmPreBuffer(int cameraIndex, int AlarmRecordPreTime)
        {
            return OnCamera(cameraIndex, c => { c.PreBuffer = AlarmRecordPreTime; return ResultCode.NoError; });
        }

        public override ResultCode SetCameraAlarmPostBuffer(int cameraIndex, int AlarmRecordPostTime)
        {
            return OnCamera(cameraIndex, c => { c.PostBuffer = AlarmRecordPostTime; return ResultCode.NoError; });
        }

        /// <summary>Opens the notification stream: the recorder's notifications now reach the advised sinks.</summary>
        public override void ConnectNotificationStream()
        {
            StandInDevice device;
            if (Device(out device) == ResultCode.NoError)
                device.Listen(this, true);
        }

        public override void DisconnectNotificationStream()
        {
            StandInRecorders.Find(_address, _port)?.Listen(this, false);
        }

        public override string RetrieveClips(RetrieveClipArgs args)
        {
            return RetrieveClips(args, Path.GetTempFileName());
        }

        /// <summary>Starts a clip retrieval into storePath; progress and completion (or an error) follow as clip events.</summary>
        public override string RetrieveClips(RetrieveClipArgs args, string storePath)
        {
            string sourceId = Guid.NewGuid().ToString();
            lock (_clips)
                _clips.Add(sourceId);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (!CancelRetrieveClips(sourceId))
                    return;
                StandInDevice device;
                if (Device(out device) != ResultCode.NoError)
                {
                    var error = new ClipRetrieveErrorEventArgs { ClipRetrievalError = ClipRetrievalError.ClipRetrievalError_SocketConnectFail, SourceId = sourceId };
                    Fire<ClipRetrieveEvents>(s => s.ClipRetrieveErrorEvent(this, error));
                    return;
                }
                File.WriteAllBytes(storePath, new byte[0]);
                var progress = new ClipRetrieveProgressEventArgs { PercentageComplete = 100 };
                Fire<ClipRetrieveEvents>(s => s.ClipRetrieveProgressEvent(this, progress));
                var complete = new ClipRetrieveCompleteEventArgs { FileName = storePath, AvailableCameraChannel = args.CameraIndices, RecorderIp = _address, recorderName = device.Name, SourceId = sourceId };
                Fire<ClipRetrieveEvents>(s => s.ClipRetrieveCompleteEvent(this, complete));
            });
            return sourceId;
        }

        /// <summary>True if the retrieval was still pending (it is then dropped).</summary>
        public override bool CancelRetrieveClips(string SourceId)
        {
            lock (_clips)
                return SourceId != null && _clips.Remove(SourceId);
        }

        // The events, as the COM runtime joins them: the event interface's [ComEventInterface] names
        // the provider, made once per recorder with this container; the provider advises its sinks here.
        T Events<T>() where T : class
        {
            lock (_providers)
            {
                object provider;
                if (!_providers.TryGetValue(typeof(T), out provider))
                {
                    var a = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
                    _providers[typeof(T)] = provider = Activator.CreateInstance(a.EventProvider, this);
                }
                return (T)provider;
            }
        }

        public override event NotificationEvents_ConnectionStatusChangedEventEventHandler ConnectionStatusChangedEvent { add { Events<NotificationEvents_Event>().ConnectionStatusChangedEvent += value; } remove { Events<NotificationEvents_Event>().ConnectionStatusChangedEvent -= value; } }
        public override event NotificationEvents_RecorderStatusNotificationEventEventHandler RecorderStatusNotificationEvent { add { Events<NotificationEvents_Event>().RecorderStatusNotificationEvent += value; } remove { Events<NotificationEvents_Event>().RecorderStatusNotificationEvent -= value; } }
        public override event NotificationEvents_StorageStatusNotificationEventEventHandler StorageStatusNotificationEvent { add { Events<NotificationEvents_Event>().StorageStatusNotificationEvent += value; } remove { Events<NotificationEvents_Event>().StorageStatusNotificationEvent -= value; } }
        public override event NotificationEvents_CameraNotificationEventEventHandler CameraNotificationEvent { add { Events<NotificationEvents_Event>().CameraNotificationEvent += value; } remove { Events<NotificationEvents_Event>().CameraNotificationEvent -= value; } }
        public override event NotificationEvents_ProtectionStatusNotificationEventEventHandler ProtectionStatusNotificationEvent { add { Events<NotificationEvents_Event>().ProtectionStatusNotificationEvent += value; } remove { Events<NotificationEvents_Event>().ProtectionStatusNotificationEvent -= value; } }
        public override event NotificationEvents_PropertyChangedNotificationEventEventHandler PropertyChangedNotificationEvent { add { Events<NotificationEvents_Event>().PropertyChangedNotificationEvent += value; } remove { Events<NotificationEvents_Event>().PropertyChangedNotificationEvent -= value; } }
        public override event ClipRetrieveEvents_ClipRetrieveProgressEventEventHandler ClipRetrieveProgressEvent { add { Events<ClipRetrieveEvents_Event>().ClipRetrieveProgressEvent += value; } remove { Events<ClipRetrieveEvents_Event>().ClipRetrieveProgressEvent -= value; } }
        public override event ClipRetrieveEvents_ClipRetrieveErrorEventEventHandler ClipRetrieveErrorEvent { add { Events<ClipRetrieveEvents_Event>().ClipRetrieveErrorEvent += value; } remove { Events<ClipRetrieveEvents_Event>().ClipRetrieveErrorEvent -= value; } }
        public override event ClipRetrieveEvents_ClipRetrieveCompleteEventEventHandler ClipRetrieveCompleteEvent { add { Events<ClipRetrieveEvents_Event>().ClipRetrieveCompleteEvent += value; } remove { Events<ClipRetrieveEvents_Event>().ClipRetrieveCompleteEvent -= value; } }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            StandInConnectionPoint point;
            if (!_points.TryGetValue(riid, out point))
                throw new COMException("No connection point for " + riid, unchecked((int)0x80040200)); // CONNECT_E_NOCONNECTION
            ppCP = point;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            // Throws NotImplementedException, unlike the COM IConnectionPointContainer contract,
            // under which EnumConnectionPoints hands back an enumerator over the container's
            // connection points (here the one per source interface held in _points); only
            // FindConnectionPoint reaches them.
            throw new NotImplementedException();
        }

        /// <summary>Calls each sink advised on the connection point of source interface T.</summary>
        internal void Fire<T>(Action<T> call) where T : class
        {
            foreach (T sink in _points[typeof(T).GUID].Sinks)
                call(sink);
        }

        /// <summary>Number of sinks advised on the connection point of source interface T.</summary>
        public int AdvisedSinks<T>() where T : class
        {
            return _points[typeof(T).GUID].Sinks.Length;
        }
    }

    /// <summary>A connection point: keeps the advised sinks under the cookies it hands out.</summary>
    public partial class StandInConnectionPoint : IConnectionPoint
    {
        readonly StandInRecorder _container;
        readonly Type _source;
        readonly SortedDictionary<int, object> _sinks = new SortedDictionary<int, object>();
        int _lastCookie;

        public StandInConnectionPoint(StandInRecorder container, Type source)
        {
            _container = container;
            _source = source;
        }

        public object[] Sinks
        {
            get { lock (_sinks) return _sinks.Values.ToArray(); }
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            if (!_source.IsInstanceOfType(pUnkSink))
                throw new COMException("The sink does not implement " + _source, unchecked((int)0x80040202)); // CONNECT_E_CANNOTCONNECT
            lock (_sinks)
                _sinks.Add(pdwCookie = ++_lastCookie, pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            lock (_sinks)
                if (!_sinks.Remove(dwCookie))
                    throw new COMException("No connection for cookie " + dwCookie, unchecked((int)0x80040200)); // CONNECT_E_NOCONNECTION
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = _source.GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = _container;
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            // Throws NotImplementedException, unlike the COM IConnectionPoint contract, under
            // which EnumConnections hands back an enumerator of the current sink connections and
            // their cookies; here the advised sinks can be read only through Sinks.
            throw new NotImplementedException();
        }
    }
}

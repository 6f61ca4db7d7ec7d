/*
 * Runs one session with a VideoEdge NVR for one video server. It builds the SDK recorder from the
 * server's address and credentials, polls it for reachability, runs camera presets and patterns,
 * and turns recorder notifications into database updates. Each SDK event handler only queues its
 * work on the thread pool. The queued method logs and either forwards the event args to the object
 * processor or updates online state and camera records. Online state is kept under
 * _lockerOnlineChanged, and only a change to online registers recorder events and queues a full
 * camera import, which shares _lockerRefreshCameras with single-camera add and remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Threading;

using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Shared;
using SoftwareHouse.CrossFire.Common.Objects;
using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Server.VideoServerComponent.Core;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;

using CalmeLio.Common.VideoEdge4.Common;
using CalmeLio.Common.VideoEdge4.Objects;

using CalraNia.Sdk.Recorders;
using CalraNia.Sdk;


namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
    partial class VideoEdge4SessionProcessor
    {
        /// <summary>
        /// Receives the protection, storage, recorder-status and camera-alarm notifications, each
        /// tagged with the server's ObjectKey.
        /// </summary>
        private VideoEdge4VideoObjectProcessor _serverProcessor;

        /// <summary>
        /// Supplies the address, credentials, ObjectID and Online flag used throughout;
        /// ResetRecorder swaps it together with _recorder.
        /// </summary>
        private VideoEdge4VideoServer _server;

        /// <summary>
        /// Built from _server's connection settings with an "as" cast, so it is null if the factory
        /// returns any other type.
        /// </summary>
        private RecorderClass _recorder;
        /// <summary>
        /// Static, so one factory is shared by every session processor in the process.
        /// </summary>
        private static RecorderFactory _recorderFactory = new RecorderFactoryClass();

        /// <summary>
        /// Last online state acted on. Starting at false makes the first successful poll count as a
        /// change, so events get registered and cameras imported.
        /// </summary>
        private bool _isOnline = false;
        /// <summary>
        /// OnlineChanged runs on the polling caller's thread and on pool threads from connection
        /// events, so it is serialized here.
        /// </summary>
        private readonly object _lockerOnlineChanged = new object();
        /// <summary>
        /// Held by the full camera import and by a CameraStatus add or remove, so a single-camera
        /// change cannot interleave with an import.
        /// </summary>
        private readonly object _lockerRefreshCameras = new object();

        public VideoEdge4SessionProcessor(VideoEdge4VideoObjectProcessor serverProcessor, VideoEdge4VideoServer server)
        {
            this._serverProcessor = serverProcessor;

            this._server = server;
            // No connection is checked and no events are registered here; that waits until
            // OnlineChanged sees the first change to online.
            this._recorder = _recorderFactory.CreateVideoEdgeNvr(_server.IPAddress, _server.UserID, _server.DecodedPassword, _server.RemotePort) as RecorderClass;
        }

        /// <summary>
        /// Order matters. Events are closed on the old recorder before it is replaced.
        /// OnlineChanged(false) then resets _isOnline, so a successful poll right after counts as a
        /// change and registers events on the new recorder.
        /// </summary>
        public void ResetRecorder(VideoEdge4VideoServer server)
        { 
            CloseRecorderEvents();

            this._server = server;
            this._recorder = _recorderFactory.CreateVideoEdgeNvr(_server.IPAddress, _server.UserID, _server.DecodedPassword,_server.RemotePort) as RecorderClass;

            OnlineChanged(false);

            DoServerPoll(server);
        }

        /// <summary>
        /// Only recorder events are closed; the trace lines bracket that call with the server
        /// address.
        /// </summary>
        public void Close()
        {
            VideoEdge4ServerComponentTrace.WriteLine("[begin] VideoEdge4SessionProcessor Close on VideoEdge4:" + _server.IPAddress);

            CloseRecorderEvents();

            VideoEdge4ServerComponentTrace.WriteLine("[end] VideoEdge4SessionProcessor Close on VideoEdge4:" + _server.IPAddress);
        }

        /// <summary>
        /// Uses GetRecorderName purely as a reachability probe and discards the name. Returns
        /// _server.Online as OnlineChanged just set it, so NoError gives true and any other code
        /// gives false.
        /// </summary>
        internal bool DoServerPoll(VideoEdge4VideoServer server)
        {
            bool newStatus = false;
            string name;
            var ret = _recorder.GetRecorderName(out name);
            if (ret == ResultCode.NoError)
            {
                newStatus = true;
                VideoEdge4ServerComponentTrace.WriteLine("server:" + _server.IPAddress + " is online");
            }
            else
            {
                newStatus = false;
                VideoEdge4ServerComponentTrace.WriteLine("server:" + _server.IPAddress + " is offline. reslutCode=" + ret);
            }

            // Called on every poll, not just on a change, so the Online column is written to the
            // database each time.
            OnlineChanged(newStatus);

            return _server.Online;
        }

        /// <summary>
        /// Wraps one command in its own session. If StartSession fails, CheckResultCode throws
        /// before the try, so StopSession only runs after a successful start.
        /// </summary>
        internal void DoCameraPreset(VideoEdge4VideoServer server, VideoCamera camera)
        {
            var ret = _recorder.StartSession(camera.Number);
            CheckResultCode(ret);

            try
            {
                // CurrentPreset is passed minus one. For example, a camera whose CurrentPreset is
                // 3 sends 2 to RunPreset.
                ret = _recorder.RunPreset(camera.Number, camera.CurrentPreset - 1);
                CheckResultCode(ret);
            }
            finally
            {
                _recorder.StopSession(camera.Number);
            }
        }

        /// <summary>
        /// Same session pattern as DoCameraPreset. RunPattern gets false as its second argument and
        /// CurrentPattern minus one, so pattern 1 is sent as 0.
        /// </summary>
        internal void DoCameraPattern(VideoEdge4VideoServer server, VideoCamera camera)
        {
            var ret = _recorder.StartSession(camera.Number);
            CheckResultCode(ret);

            try
            {
                ret = _recorder.RunPattern(camera.Number, false, camera.CurrentPattern - 1);
                CheckResultCode(ret);
            }
            finally
            {
                _recorder.StopSession(camera.Number);
            }
        }

        /// <summary>
        /// Returns to the SDK at once and hands the event args to a pool thread as state, so
        /// database and processor work does not run on the SDK's callback thread.
        /// </summary>
        private void _recorder_ProtectionStatusNotificationEvent(Recorder recorder, IProtectionStatusNotificationEventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(_recorder_ProtectionStatusNotificationEvent_N, e);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Runs on a pool thread. Every exception is caught and logged, because an unhandled
        /// exception on a pool thread would end the process.
        /// </summary>
        private void _recorder_ProtectionStatusNotificationEvent_N(object state)
        {
            try
            {
                IProtectionStatusNotificationEventArgs e = state as IProtectionStatusNotificationEventArgs;

                VideoEdge4ServerComponentTrace.WriteLine("[Begin] _recorder_ProtectionStatusNotificationEvent. server:" + _server.IPAddress + " AlarmType=" + e.AlarmType);
                _serverProcessor.ReceiveRecorderProtectionStatusNotification(_server.ObjectKey, _recorder, e);
                VideoEdge4ServerComponentTrace.WriteLine("[End] _recorder_ProtectionStatusNotificationEvent. server:" + _server.IPAddress + " AlarmType=" + e.AlarmType);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }

        /// <summary>
        /// Same queueing pattern as the protection handler, for storage notifications.
        /// </summary>
        private void _recorder_StorageStatusNotificationEvent(Recorder recorder, IStorageStatusNotificationEventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(_recorder_StorageStatusNotificationEvent_N, e);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Forwards storage status to the object processor, bracketed by Begin and End trace lines.
        /// </summary>
        private void _recorder_StorageStatusNotificationEvent_N(object state)
        {
            try
            {
                IStorageStatusNotificationEventArgs e = state as IStorageStatusNotificationEventArgs;

                VideoEdge4ServerComponentTrace.WriteLine("[Begin] _recorder_StorageStatusNotificationEvent. server:" + _server.IPAddress + " AlarmType=" + e.AlarmType);
                _serverProcessor.ReceiveRecorderStorageStatusNotification(_server.ObjectKey, _recorder, e);
                VideoEdge4ServerComponentTrace.WriteLine("[End] _recorder_StorageStatusNotificationEvent. server:" + _server.IPAddress + " AlarmType=" + e.AlarmType);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel
                    .Error);
            }
        }

        /// <summary>
        /// Queues connection changes so OnlineChanged, and any import it triggers, never runs on
        /// the SDK callback thread.
        /// </summary>
        private void _recorder_ConnectionStatusChangedEvent(Recorder recorder, IConnectionStatusChangedEventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(_recorder_ConnectionStatusChangedEvent_N, e);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        private void _recorder_ConnectionStatusChangedEvent_N(object state)
        {
            try
            {
                IConnectionStatusChangedEventArgs e = state as IConnectionStatusChangedEventArgs;

                VideoEdge4ServerComponentTrace.WriteLine("[Begin] _recorder_ConnectionStatusChangedEvent. server:" + _server.IPAddress + " ConnectionStatus=" + e.ConnectionStatus);
                {
                    // Only Connected counts as online; every other ConnectionStatus value is
                    // treated as offline.
                    bool newOnlineStatus = (e.ConnectionStatus == RecorderConnectionStatus.Connected);

                    OnlineChanged(newOnlineStatus);
                }
                VideoEdge4ServerComponentTrace.WriteLine("[End] _recorder_ConnectionStatusChangedEvent. server:" + _server.IPAddress + " ConnectionStatus=" + e.ConnectionStatus);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }

        /// <summary>
        /// Same queueing pattern, for recorder status notifications.
        /// </summary>
        private void _recorder_RecorderStatusNotificationEvent(Recorder recorder, IRecorderStatusNotificationEventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(_recorder_RecorderStatusNotificationEvent_N, e);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Forwards recorder status to the object processor, tagged with the server key.
        /// </summary>
        private void _recorder_RecorderStatusNotificationEvent_N(object state)
        {
            try
            {
                IRecorderStatusNotificationEventArgs e = state as IRecorderStatusNotificationEventArgs;

                VideoEdge4ServerComponentTrace.WriteLine("[Begin] _recorder_RecorderStatusNotificationEvent. server:" + _server.IPAddress + " AlarmType=" + e.AlarmType);
                _serverProcessor.ReceiveRecorderStatusNotification(_server.ObjectKey, _recorder, e);
                VideoEdge4ServerComponentTrace.WriteLine("[End] _recorder_RecorderStatusNotificationEvent. server:" + _server.IPAddress + " AlarmType=" + e.AlarmType);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }

        /// <summary>
        /// Queues property-change notifications; the camera add and remove they trigger can hit the
        /// database.
        /// </summary>
        private void _recorder_PropertyChangedNotificationEvent(Recorder recorder, IPropertyChangedNotificationEventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(_recorder_PropertyChangedNotificationEvent_N, e);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Builds log text from the property values and parameters and copies the parameters into a
        /// dictionary for lookup. A duplicate parameter key makes Dictionary.Add throw, which the
        /// outer catch logs.
        /// </summary>
        private void _recorder_PropertyChangedNotificationEvent_N(object state)
        {
            try
            {
                IPropertyChangedNotificationEventArgs e = state as IPropertyChangedNotificationEventArgs;

                StringBuilder propertyValueText = new StringBuilder();
                foreach (var item in e.PropertyValue)
                {
                    propertyValueText.Append(item.ToString() + ", ");
                }

                StringBuilder parameterText = new StringBuilder();
                {
                    var parameters = e.Parameters as KeyValuePair[];
                    Dictionary<string, string> parameterValues = new Dictionary<string, string>();
                    foreach (var item in parameters)
                    {
                        parameterValues.Add(item.Key, item.Value);
                        parameterText.Append(item.Key + "=" + item.Value + ", ");
                    }

                    VideoEdge4ServerComponentTrace.WriteLine("[Begin] _recorder_PropertyChangedNotificationEvent. server:" + _server.IPAddress + " " + e.PropertyName + "=[" + propertyValueText.ToString() + "] Parameters: " + parameterText.ToString());

                    switch (e.PropertyName)
                    {
                        // Name changes fall through to break and only produce the trace lines.
                        case "UnitDisplayName":
                        case "CameraName":
                            break;
                        case "CameraStatus":
                            lock (_lockerRefreshCameras) // not while a refresh imports the cameras
                            {
                                // CameraStatus needs a "camera" parameter holding an integer. A
                                // missing key or non-numeric text throws, and the outer catch logs
                                // it.
                                string cameraText = parameterValues["camera"];
                                int cameraIndex = int.Parse(cameraText);

                                // Only the first value is checked, without regard to case. For
                                // example, camera=5 with value "add" calls AddSingleCamera(5);
                                // values other than ADD or REMOVE change nothing.
                                if (e.PropertyValue.GetValue(0).ToString().ToUpper() == "ADD")
                                {
                                    AddSingleCamera(cameraIndex);
                                }
                                else if (e.PropertyValue.GetValue(0).ToString().ToUpper() == "REMOVE")
                                {
                                    DeleteSingleCamera(cameraIndex);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    

                }

                VideoEdge4ServerComponentTrace.WriteLine("[End] _recorder_PropertyChangedNotificationEvent. server:" + _server.IPAddress + " " + e.PropertyName + "=[" + propertyValueText.ToString() + "] Parameters: " + parameterText.ToString());
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }

        private void _recorder_CameraNotificationEvent(Recorder recorder, ICameraNotificationEventArgs e)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(_recorder_CameraNotificationEvent_N, e);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Forwards camera alarms to the object processor with the camera index, alarm type and
        /// begin/end flag in the trace.
        /// </summary>
        private void _recorder_CameraNotificationEvent_N(object state)
        {
            try
            {
                ICameraNotificationEventArgs e = state as ICameraNotificationEventArgs;

                VideoEdge4ServerComponentTrace.WriteLine("[Begin] _recorder_CameraNotificationEvent. server:" + _server.IPAddress + " cameraIndex=" + e.cameraIndex + " AlarmType=" + e.AlarmType + " IsBegin=" + e.IsBegin);
                _serverProcessor.ReceiveCameraAlarm(_server.ObjectKey, _recorder, e);
                VideoEdge4ServerComponentTrace.WriteLine("[End] _recorder_CameraNotificationEvent. server:" + _server.IPAddress + " cameraIndex=" + e.cameraIndex + " AlarmType=" + e.AlarmType + " IsBegin=" + e.IsBegin);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }

        /// <summary>
        /// Finds the stored camera by this server's ObjectID and the recorder's camera number.
        /// Returns null when none matches or the object is not a VideoEdge4VideoCamera.
        /// </summary>
        private VideoEdge4VideoCamera GetDBCameraByIndex(int index)
        {
            return ClientServerConnection.Instance.FindObject(typeof(VideoEdge4VideoCamera), "ServerID=? and number=?", new object[]{_server.ObjectID,index}, false) as VideoEdge4VideoCamera;
        }

        #region Online

        /// <summary>
        /// Writes Online to the in-memory server and the database on every call. Registering events
        /// and importing cameras happen only on an offline-to-online change; going offline just
        /// records and logs the new state.
        /// </summary>
        private void OnlineChanged(bool newOnlineStatus)
        {
            lock (_lockerOnlineChanged)
            {
                _server.Online = newOnlineStatus;
                Helper.UpdateObjectToDb(_server.ObjectKey, new string[] { "Online" }, new object[] { _server.Online });

                if (_isOnline != newOnlineStatus)
                {
                    _isOnline = newOnlineStatus;

                    VideoEdge4ServerComponentTrace.WriteLine("Server " + _server.IPAddress + " Online status changed to " + newOnlineStatus);

                    if (_server.Online)
                    {
                        VideoEdge4ServerComponentTrace.WriteLine("Server " + _server.IPAddress + " RegesterRecorderEvents");
                        RegesterRecorderEvents();

                        // The import is queued, so this lock is released before the import takes
                        // _lockerRefreshCameras.
                        RefreshVideoServerAndCameras();
                    }
                }
            }
        }

        #endregion

        #region Camera

        /// <summary>
        /// Reads the camera from the recorder first, so a failed GetCamera throws before anything
        /// is written. It then updates the matching record or creates one, and persists that camera
        /// directly.
        /// </summary>
        private void AddSingleCamera(int rCameraIndex)
        {
            
            ICameraInfo rCamera;
            var ret = _recorder.GetCamera(rCameraIndex, out rCamera);
            CheckResultCode(ret);

            var lCamera = GetDBCameraByIndex(rCameraIndex);
            string oper = null;
            if (null == lCamera)
            {
                lCamera = ClientServerConnection.Instance.CreateObject(typeof(VideoEdge4VideoCamera)) as VideoEdge4VideoCamera;
                oper = "ADD";
            }
            else {
                oper = "Update";
            }
            // Set on both paths, so re-adding a camera re-enables an existing record.
            lCamera.Enabled = true;

            SetCameraProperties(lCamera, rCamera);

            Helper.PersistObject(lCamera);
            VideoEdge4ServerComponentTrace.WriteLine("NVR server: " + _server.Name + " "+ oper +" Camera. name:" + lCamera.Name);
        }

        /// <summary>
        /// Marks the stored camera for deletion and persists it at once. An unknown number only
        /// logs a message.
        /// </summary>
        private void DeleteSingleCamera(int rCameraIndex)
        {
            var lCamera = GetDBCameraByIndex(rCameraIndex);

            if (lCamera != null)
            {
                lCamera.MarkForDeletion = true;

                Helper.PersistObject(lCamera);
                VideoEdge4ServerComponentTrace.WriteLine("NVR server: " + _server.Name + " Delete Camera. name:" + lCamera.Name);
            }
            else
            {
                VideoEdge4ServerComponentTrace.WriteLine("Can't find camera in DB ServerID: " + this._server.ObjectID + " number:" + rCameraIndex);
            }
        }

        /// <summary>
        /// Queued so the caller, usually OnlineChanged under its lock, does not wait for the whole
        /// import.
        /// </summary>
        private void RefreshVideoServerAndCameras()
        {
            try
            {
                ThreadPool.QueueUserWorkItem(RefreshVideoServerAndCameras_N);
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Syncs stored cameras with the recorder's list. Records absent from the list are marked
        /// for deletion, listed cameras are updated or created, and every change is added to
        /// dbServer's Container and saved by one PersistObject call. For example, recorder [1,2,4]
        /// and stored {1,2,3}: 3 is deleted, 1 and 2 are updated, 4 is created.
        /// </summary>
        private void RefreshVideoServerAndCameras_N(object state)
        {
            try
            {
                lock (_lockerRefreshCameras)
                {
                    VideoEdge4ServerComponentTrace.WriteLine("[Begin] ImportCamera: NVR server: " + _server.Name);
                    ResultCode ret;
                    Array cameras; 
                    ret = _recorder.GetCameraList(out cameras);
                    CheckResultCode(ret);
                    // Cast<int> requires the SDK array to hold ints; any other element type throws
                    // and the import is logged and skipped.
                    var cameraIndexList = cameras.Cast<int>().ToList();
                    
                    VideoEdge4VideoServer dbServer;
                    Dictionary<int, VideoEdge4VideoCamera> dbCameras;
                    GetServerAndCamerasFromDB(out dbServer, out dbCameras);

                    // dbServer is a fresh copy from the database, so Online is set again here or
                    // persisting it could write back a stale value.
                    dbServer.Online = true;

                    foreach (var lCamera in dbCameras.Values)
                    {
                        if (cameraIndexList.All(x=>x != lCamera.Number))
                        {
                            lCamera.MarkForDeletion = true;
                            dbServer.Container.Add(lCamera); // the cameras are copies: the server's persist stores them
                            VideoEdge4ServerComponentTrace.WriteLine("NVR server: " + _server.Name + " Delete Camera. name:" + lCamera.Name);
                        }
                    }

                    foreach (var rCameraIndex in cameraIndexList)
                    {
                        ICameraInfo rCamera;
                        ret = _recorder.GetCamera(rCameraIndex, out rCamera);
                        // A failing GetCamera throws before PersistObject, so none of this
                        // import's container changes are saved.
                        CheckResultCode(ret);

                        VideoEdge4VideoCamera lCamera;
                        // The dictionary is keyed by Number, so this check matches exactly the key
                        // read on the next line.
                        if (dbCameras.Values.Any(x=>x.Number == rCameraIndex))
                        {
                            lCamera = dbCameras[rCameraIndex];

                            SetCameraProperties(lCamera, rCamera);
                            dbServer.Container.Add(lCamera);
                            VideoEdge4ServerComponentTrace.WriteLine("NVR server: " + dbServer.Name + " Update Camera. name:" + lCamera.Name);
                        }
                        else
                        {
                            // Only new records get Enabled = true; existing records keep their
                            // current Enabled value.
                            lCamera = ClientServerConnection.Instance.CreateObject(typeof(VideoEdge4VideoCamera)) as VideoEdge4VideoCamera;

                            lCamera.Enabled = true;

                            SetCameraProperties(lCamera, rCamera);

                            dbServer.Container.Add(lCamera);
                            VideoEdge4ServerComponentTrace.WriteLine("NVR server: " + dbServer.Name + " Add Camera. name:" + lCamera.Name);
                        }
                    }

                    Helper.PersistObject(dbServer);

                    VideoEdge4ServerComponentTrace.WriteLine("[End] ImportCamera: NVR server: " + _server.Name);
                }
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
            }
        }

        /// <summary>
        /// Ties the camera to _server by parent type, parent ID and ServerID, and copies the
        /// server's address and the recorder's index. The SDK name is only used when the camera has
        /// no name yet, so an existing name is kept.
        /// </summary>
        private void SetCameraProperties(VideoEdge4VideoCamera lCamera, ICameraInfo rCameraInfo)
        {
            lCamera.ParentObjectType = this._server.GetType();
            lCamera.ParentObjectID = this._server.ObjectID;

            lCamera.ServerID = _server.ObjectID;

            lCamera.IPAddress = _server.IPAddress;
            lCamera.Number = rCameraInfo.Index;

            if(string.IsNullOrEmpty(lCamera.Name))
            {
                lCamera.Name = rCameraInfo.Name;
                // Makes the name unique per server by adding a counter. For example, if "Lobby" is
                // taken it tries "Lobby_(2)", then "Lobby_(3)", until FindObject returns null.
                int i = 2;
                while (true)
                {
                    VideoEdge4VideoCamera sameNameCamera = ClientServerConnection.Instance.FindObject(typeof(VideoEdge4VideoCamera), "Name=? and ServerID=?", new object[] { lCamera.Name, _server.ObjectID }) as VideoEdge4VideoCamera;
                    if (null == sameNameCamera)
                    {
                        break;
                    }
                    lCamera.Name = rCameraInfo.Name + "_(" + i + ")";
                    ++i;
                }
            }
            
            // Controllable cameras are stored as PTZ and all others as Fixed.
            lCamera.CameraType = rCameraInfo.IsControlable ? VideoCameraType.PTZ : VideoCameraType.Fixed;
        }

        /// <summary>
        /// Reloads the server by key and builds a Number-to-camera map of its stored cameras. Items
        /// that are not VideoEdge4VideoCamera are logged as warnings and skipped.
        /// </summary>
        private void GetServerAndCamerasFromDB(out VideoEdge4VideoServer server, out Dictionary<int, VideoEdge4VideoCamera> cameras)
        {
            server = ClientServerConnection.Instance.FindObject(this._server.ObjectKey, false) as VideoEdge4VideoServer;

            cameras = new Dictionary<int, VideoEdge4VideoCamera>();
            IDataServiceCollection lDBCameras = ClientServerConnection.Instance.FindCollection(typeof(VideoEdge4VideoCamera), "ServerID = ?", new object[] { this._server.ObjectID }) as IDataServiceCollection;
            foreach (DataServiceObject item in lDBCameras)
            {
                // Each item has its own try, so one bad item, such as a duplicate Number making
                // Add throw, is logged and the rest still load.
                try
                {
                    VideoEdge4VideoCamera camera = item as VideoEdge4VideoCamera;
                    if (null != camera)
                    {
                        cameras.Add(camera.Number, camera);
                    }
                    else
                    {
                        VideoEdge4ServerComponentTrace.WriteLine("Error camer type: " + item.GetType() + " ObjectKey=" + item.ObjectKey, TraceLevel.Warning);
                    }

                }
                catch (Exception ex)
                {
                    VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
                }

            }

            VideoEdge4ServerComponentTrace.WriteLine("DB camera count: " + cameras.Count);
        }

        #endregion

        /// <summary>
        /// Turns any code other than NoError into a plain Exception whose message is the code's
        /// name, after logging it as an error.
        /// </summary>
        private void CheckResultCode(ResultCode ret)
        {
            if (ret != ResultCode.NoError)
            {
                VideoEdge4ServerComponentTrace.WriteLine("ResultCode: " + ret, TraceLevel.Error);
                throw new Exception(ret.ToString());
            }
        }
    }
}

/*
 * Connects the video server framework to VideoEdge4 recorders. It keeps one
 * VideoEdge4SessionProcessor per server object ID and turns framework calls and recorder
 * notifications into session calls, journal entries and database writes. Polls create sessions on
 * demand through GetOrCreateSessionProcessor, while preset, pattern and record requests only look
 * up an existing session, so those requests are skipped with a warning until the server has been
 * polled. Start registers change and delete callbacks for server objects: a delete, a disabling
 * change and Shutdown close and drop sessions, while a change of address, port, user or password
 * resets the session's recorder. The Receive methods take the server's object key, update camera
 * or server alarm fields, journal them, and store the changed data. Every access to the session
 * dictionary happens under a lock on the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Globalization;

using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.Shared;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

using CalmeLio.Common.VideoEdge4.Common;
using CalmeLio.Common.VideoEdge4.Objects;
using SoftwareHouse.CrossFire.Common.Objects;

namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
	/// <summary>
	/// This is the VideoEdge4 Edge 4 object processor.
	/// </summary>
	public class VideoEdge4VideoObjectProcessor : SoftwareHouse.CrossFire.Server.VideoServerComponent.VideoObjectProcessor
	{
        /// <summary>
		/// Store the session processor by video object id
		/// </summary>
        private Dictionary<int, VideoEdge4SessionProcessor> _sessionProcessorDict = new Dictionary<int, VideoEdge4SessionProcessor>();

		/// <summary>
		/// The constructor;
		/// </summary>
		public VideoEdge4VideoObjectProcessor() : base(typeof(VideoEdge4VideoServer), typeof(VideoEdge4VideoCamera))
        {
        }

		#region Overrides

        /// <summary>
		/// This method called when driver starts.
		/// </summary>
		public override void Start()
		{
			// If either registration throws, control jumps to the catch, so base.Start never runs;
			// the error is traced and journaled rather than rethrown.
			try
			{
				// Both callbacks are filtered by the full type name of VideoEdge4VideoServer, so
				// the handlers below only receive that server type as sender.
				ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new String[] { typeof(VideoEdge4VideoServer).FullName },
					new System.EventHandler(VideoEdge4VideoServerChanged), NotificationReturn.AfterCrossFireDALDidChange);
				ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new String[] { typeof(VideoEdge4VideoServer).FullName },
					new System.EventHandler(VideoEdge4VideoServerDeleted), NotificationReturn.AfterCrossFireDALDidChange);

				base.Start();
				VideoEdge4ServerComponentTrace.WriteLine("VideoEdge4 video driver is started", TraceLevel.Info);
			}
			catch (Exception ex)
			{
				VideoEdge4ServerComponentTrace.WriteLine(ex.ToString(), TraceLevel.Error);
				Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
			}
		}

		/// <summary>
		/// This method called when driver stops.
		/// </summary>
		public override void Shutdown()
		{
			try
			{
				ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), new System.EventHandler(VideoEdge4VideoServerChanged));
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), new System.EventHandler(VideoEdge4VideoServerDeleted));

				// Each session is closed and then the dictionary is cleared, all under the lock,
				// so a concurrent poll cannot add a session during the loop; the loop only calls
				// Close, so iterating Keys does not modify the collection.
				lock (_sessionProcessorDict)
				{
					foreach(int serverKey in _sessionProcessorDict.Keys)
					{
						_sessionProcessorDict[serverKey].Close();
					}

					_sessionProcessorDict.Clear();
				}

				// base.Shutdown runs only after every session is closed; an exception from any
				// Close skips the remaining sessions, the Clear and base.Shutdown, and goes to the
				// catch.
				base.Shutdown();
				VideoEdge4ServerComponentTrace.WriteLine("VideoEdge4 video driver is stopped", TraceLevel.Info);
			}
			catch (Exception ex)
			{
				VideoEdge4ServerComponentTrace.WriteLine(ex.ToString(), TraceLevel.Error);
				Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
			}
		}

		/// <summary>
		/// Move the camera to a preset.
		/// </summary>
		/// <param name="server">Information about the server we are communicating with.</param>
		/// <param name="camera">Change the camera to a new preset.</param>
		protected override void DoCameraPreset(VideoServer server, VideoCamera camera)
		{
			try
			{
				VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] Preset called on {0} server, cameraID {1} with preset {2}", server.IPAddress, camera.Number, camera.CurrentPreset), TraceLevel.Info);

				// The cast yields null for other server types, and that null is passed on as is.
				// The session is looked up by server.ObjectID and never created here, so a preset
				// sent before the first poll is dropped after GetSessionProcessor traces a
				// warning.
				VideoEdge4VideoServer videoEdge4VideoServer = server as VideoEdge4VideoServer;
                VideoEdge4SessionProcessor sessionProcessor = GetSessionProcessor(server.ObjectID);
                if (null != sessionProcessor)
                {
                    sessionProcessor.DoCameraPreset(videoEdge4VideoServer, camera);
                }

				// The end trace is written whether or not a session was found.
				VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] Preset called on {0} server, cameraID {1} with preset {2}", server.IPAddress, camera.Number, camera.CurrentPreset), TraceLevel.Info);
			}
			catch (Exception ex)
			{
				VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
				Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
			}
		}

		/// <summary>
		/// Move the camera to a pattern.
		/// </summary>
		/// <param name="server">Information about the server we are communicating with.</param>
		/// <param name="camera">Place the camera into a new pattern.</param>
		protected override void DoCameraPattern(VideoServer server, VideoCamera camera)
		{
			try
			{
				VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] Pattern called on {0} server, cameraID {1} with Pattern {2}", server.IPAddress, camera.Number, camera.CurrentPattern), TraceLevel.Info);

				// Same lookup as DoCameraPreset: with no session the pattern request is skipped,
				// leaving only the warning trace.
				VideoEdge4VideoServer videoEdge4VideoServer = server as VideoEdge4VideoServer;
                VideoEdge4SessionProcessor sessionProcessor = GetSessionProcessor(server.ObjectID);
                if (null != sessionProcessor)
                {
                    sessionProcessor.DoCameraPattern(videoEdge4VideoServer, camera);
                }

				VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] Pattern called on {0} server, cameraID {1} with Pattern {2}", server.IPAddress, camera.Number, camera.CurrentPattern), TraceLevel.Info);
			}
			catch (Exception ex)
			{
				VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
				Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
			}
		}
        /// <summary>
        /// Returns the session's poll result, or false when the server is not a
        /// VideoEdge4VideoServer or any step throws. Besides the change handler, this is the only
        /// caller of GetOrCreateSessionProcessor, so polling a server is what makes later preset,
        /// pattern and record requests reach it.
        /// </summary>
        protected override bool DoServerPoll(VideoServer server)
        {
            try
            {
                VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] VideoEdge4 video driver DoServerPoll {0} ({1})", server.Name, server.IPAddress));

                VideoEdge4VideoServer videoEdge4VideoServer = server as VideoEdge4VideoServer;

                bool result = false;
                if (null != videoEdge4VideoServer)
                {
                    VideoEdge4SessionProcessor sessionProcessor = GetOrCreateSessionProcessor(videoEdge4VideoServer);
                    result = sessionProcessor.DoServerPoll(videoEdge4VideoServer);
                }

                VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] VideoEdge4 video driver DoServerPoll {0} ({1})", server.Name, server.IPAddress));

                return result;
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
                Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The check and the insert happen under one lock, so two concurrent polls of the same
        /// server get the same session and only one is constructed. The key is
        /// videoServer.ObjectID, the same key every other method uses to find or remove the
        /// session.
        /// </summary>
        private VideoEdge4SessionProcessor GetOrCreateSessionProcessor(VideoEdge4VideoServer videoServer)
        {
            VideoEdge4SessionProcessor sessionProcessor;
            lock (_sessionProcessorDict)
            {
                if (!_sessionProcessorDict.ContainsKey(videoServer.ObjectID))
                {
                    sessionProcessor = new VideoEdge4SessionProcessor(this, videoServer); //create an Edge4 session

                    _sessionProcessorDict.Add(videoServer.ObjectID, sessionProcessor); //add to the session dictionary
                }
                else
                {
                    sessionProcessor = _sessionProcessorDict[videoServer.ObjectID];
                }
            }

            return sessionProcessor;
        }

        /// <summary>
        /// Looks up without creating: returns null and traces a warning when no session exists for
        /// the ID, as happens before the first poll and after a delete, a disable or Shutdown.
        /// </summary>
        private VideoEdge4SessionProcessor GetSessionProcessor(int serverId)
        {
            VideoEdge4SessionProcessor sessionProcessor;
            lock (_sessionProcessorDict)
            {
                if (_sessionProcessorDict.ContainsKey(serverId))
                {
                    sessionProcessor = _sessionProcessorDict[serverId];
                }
                else
                {
                    VideoEdge4ServerComponentTrace.WriteLine("SessionProcessor can't be found with key=" + serverId, TraceLevel.Warning);
                    sessionProcessor = null;
                }
            }

            return sessionProcessor;
        }
		
		protected override void DoCameraRecord(VideoCamera camera, VideoServer server, int postAlarmTime, int preAlarmTime)
		{
			try
			{
				VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] DoCameraRecord on {0} server, cameraID {1} with preAlarmTime of {2} and postAlarmTime of {3}", server.IPAddress, camera.Number, preAlarmTime, postAlarmTime));

                // The session is keyed by camera.ServerID here, which must equal the server
                // ObjectID used when DoServerPoll created the session.
                VideoEdge4SessionProcessor sessionProcessor = GetSessionProcessor(camera.ServerID);
                if (null != sessionProcessor)
                {
                    // postAlarmTime is passed before preAlarmTime, the same order as this
                    // override's own parameters.
                    sessionProcessor.DoCameraRecord(camera, postAlarmTime, preAlarmTime);
                }

				VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] DoCameraRecord on {0} server, cameraID {1} with preAlarmTime of {2} and postAlarmTime of {3}", server.IPAddress, camera.Number, preAlarmTime, postAlarmTime));
			}
			catch (Exception ex)
			{
				VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
				Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
			}
		}

		protected override bool DoEndCameraRecord(VideoCamera camera)
		{
			try
			{
				VideoEdge4ServerComponentTrace.WriteLine("[begin] DoEndCameraRecord camera number:" + camera.Number);

                // The result only reports whether a session exists for the camera's server: true
                // if one does, false before the first poll or after the session has been closed.
                VideoEdge4SessionProcessor sessionProcessor = GetSessionProcessor(camera.ServerID);
                // The recorder ends an alarm recording by itself after its post-alarm buffer; there is nothing to send.
                bool result = null != sessionProcessor;

				VideoEdge4ServerComponentTrace.WriteLine("[end] DoEndCameraRecord camera number:" + camera.Number);

				return result;
			}
			catch (Exception ex)
			{
				VideoEdge4ServerComponentTrace.WriteLine(ex, TraceLevel.Error);
				Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
				return false;
			}
		}

        /// <summary>
        /// Closes the deleted server's session and removes it, so lookups by its ID return null
        /// until a poll creates a new one. The sender is cast with as and used at once; a sender of
        /// another type raises an exception that the catch traces and journals.
        /// </summary>
        private void VideoEdge4VideoServerDeleted(object sender, EventArgs e)
        {
            try
            {
                VideoEdge4VideoServer videoServer = sender as VideoEdge4VideoServer;
                VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] VideoEdge4VideoServerDeleted server: {0} ({1}) {2}", videoServer.Name, videoServer.IPAddress, videoServer.Enabled));

                lock (_sessionProcessorDict)
                {
                    if (_sessionProcessorDict.ContainsKey(videoServer.ObjectID))
                    {
                        _sessionProcessorDict[videoServer.ObjectID].Close();

                        _sessionProcessorDict.Remove(videoServer.ObjectID);
                    }
                }

                VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] VideoEdge4VideoServerDeleted server: {0} ({1}) {2}", videoServer.Name, videoServer.IPAddress, videoServer.Enabled));
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex.ToString(), TraceLevel.Error);
                Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
            }
        }

        private void VideoEdge4VideoServerChanged(object sender, EventArgs e)
        {
            try
            {
                VideoEdge4VideoServer videoServer = sender as VideoEdge4VideoServer;
                ObjectChangedEventArgs changedEventArgs = e as ObjectChangedEventArgs;

                // SingleOrDefault yields null when Enabled is not among the changed properties and
                // throws if it appears twice, which the catch handles.
                PropertyChangedEventArgs eventArgs = changedEventArgs.ChangedProperties.SingleOrDefault(x => x.Property == "Enabled");
                if (null != eventArgs && eventArgs.NewValue != eventArgs.OldValue)
                {
                    VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] VideoEdge4VideoServerEnabledChanged server: {0} ({1}) {2}", videoServer.Name, videoServer.IPAddress, videoServer.Enabled));

                    // Only a switch to disabled closes and removes the session; re-enabling
                    // creates nothing here, and the next DoServerPoll builds a new session.
                    if (!videoServer.Enabled)
                    {
                        lock (_sessionProcessorDict)
                        {
                            if (_sessionProcessorDict.ContainsKey(videoServer.ObjectID))
                            {
                                _sessionProcessorDict[videoServer.ObjectID].Close();

                                _sessionProcessorDict.Remove(videoServer.ObjectID);
                            }
                        }
                    }

                    VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] VideoEdge4VideoServerEnabledChanged server: {0} ({1}) {2}", videoServer.Name, videoServer.IPAddress, videoServer.Enabled));
                }

                // This check runs after the Enabled block and independently of it, so an event
                // that both disables the server and changes its address ends with a new session
                // created by GetOrCreateSessionProcessor.
                if (changedEventArgs.ChangedProperties.Any(x => x.Property == "DecodedPassword" || x.Property == "UserID" || x.Property == "RemotePort" || x.Property == "IPAddress"))
                {
                    //crosscert or others changed, restart the process processor
                    string changedPropertyStr = changedEventArgs.ChangedProperties.Aggregate<PropertyChangedEventArgs, String>("", (seed, next) => seed = seed + ", " + next.Property); 
                    // changedPropertyStr lists every changed property, not only the four tested,
                    // each preceded by a comma: for IPAddress and RemotePort it is ", IPAddress,
                    // RemotePort".
                    VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[begin] VideoEdge4VideoServer UserId or password Changed server: {0} ({1}), changedProperties={2}, userId={3}, remotePort={4}",
                        videoServer.Name, videoServer.IPAddress, changedPropertyStr, videoServer.UserID, videoServer.RemotePort));

                    // GetOrCreateSessionProcessor is used so a server that has not been polled yet
                    // still gets a session, which is then reset with the new settings.
                    VideoEdge4SessionProcessor sessionProcessor = GetOrCreateSessionProcessor(videoServer);
                    if (null != sessionProcessor)
                    {
                        sessionProcessor.ResetRecorder(videoServer);
                    }

                    VideoEdge4ServerComponentTrace.WriteLine(string.Format(CultureInfo.InvariantCulture, "[end] VideoEdge4VideoServer UserId or password Changed server: {0} ({1}), changedProperties={2}", videoServer.Name, videoServer.IPAddress, changedPropertyStr));
                }
            }
            catch (Exception ex)
            {
                VideoEdge4ServerComponentTrace.WriteLine(ex.ToString(), TraceLevel.Error);
                Journal.JournalDriverError(JournalLogSystemErrorCodes.Unknown, ex.Message);
            }
        }

		/// <summary>
		/// Ignores occurTime and returns true, so every guard written as NeedJournalAlarm(...)
		/// &amp;&amp; X reduces to X.
		/// </summary>
		private bool NeedJournalAlarm(DateTime occurTime)
		{
			return true;
		}

		/// <summary>
		/// Decides whether an alert status is journaled by matching it against the camera's
		/// ActionItems and their schedules; a camera with an empty Container always gives false.
		/// </summary>
		private bool IsCameraAlarmConfiged(VideoEdge4VideoCamera camera, CalraNia.Sdk.CameraAlertStatus alarmStatus)
		{
			if(camera.Container.Count>0)
			{
				string alarmName="";
				string alarmValue="";

				// Motion and Normal share the name videocameraalarm and differ only in value, 2
				// versus 1; any other status, such as UserAlarm, leaves both strings empty, so
				// only an action with empty name and value can match.
				switch(alarmStatus)
				{
					case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_DryContact:
						alarmName="drycontact";
						alarmValue="true";
						break;
					case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_Motion:
						alarmName="videocameraalarm";
						alarmValue="2";
						break;
					case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_Normal:
						alarmName="videocameraalarm";
						alarmValue="1";
						break;
					case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_VideoLoss:
						alarmName="videoloss";
						alarmValue="true";
						break;
				}

				// The first ActionItem whose property name and value match, compared after
				// ToLower, decides the result: true if its schedule exists and is active,
				// otherwise false, and later matches are never checked. Example: Motion against an
				// action with PropertyName "VideoCameraAlarm" and PropertyValue "2" matches and
				// returns that schedule's Active flag.
				for(int i=0;i<camera.Container.Count;i++)
				{
					ActionItem action=camera.Container[i] as ActionItem;
					if(null!=action)
					{
						// The schedule is looked up for every ActionItem, before the name and
						// value test, so each non-matching item also costs one FindObject call.
						ScheduleItem schedule=ClientServerConnection.Instance.FindObject(typeof(ScheduleItem), "ObjectID = ?", new object[]{action.ScheduleID}, false) as ScheduleItem;

						if(action.PropertyName.ToLower().CompareTo(alarmName)==0 && action.PropertyValue.ToLower().CompareTo(alarmValue)==0)
						{
							if(null!=schedule && schedule.Active)
							{
								return true;
							}
							else
							{
								return false;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Handles one camera alarm notification: finds the camera by the server's ObjectID and by
		/// the notification's cameraIndex as its number, sets the matching flag, journals it when
		/// IsCameraAlarmConfiged allows, and writes only that field back with UpdateObjectToDb.
		/// Missing or disabled cameras are skipped with a warning trace, and alarm types without a
		/// case change nothing.
		/// </summary>
		internal void ReceiveCameraAlarm(SoftwareHouse.CrossFire.Common.Core.ObjectKey serverObjectKey,
			CalraNia.Sdk.Recorders.Recorder recorder,
			CalraNia.Sdk.ICameraNotificationEventArgs e)
		{
			VideoEdge4VideoServer video4Server = ClientServerConnection.Instance.FindObject(serverObjectKey, false) as VideoEdge4VideoServer;
			VideoEdge4VideoCamera camera = ClientServerConnection.Instance.FindObject(typeof(VideoEdge4VideoCamera), "ServerID=? and number=?", new object[] { video4Server.ObjectID, e.cameraIndex }, true) as VideoEdge4VideoCamera;
			if (null == camera)
			{
				VideoEdge4ServerComponentTrace.WriteLine("camera == null", TraceLevel.Warning);
				return;
			}

			if (!camera.Enabled)
			{
				VideoEdge4ServerComponentTrace.WriteLine("camera disabled", TraceLevel.Warning);
				return;
			}

			switch (e.AlarmType)
			{
				// Dry contact is journaled through Journal.JournalDeviceActivity with the server
				// and camera, while motion and video loss go through WriteToCameraJournalLog with
				// activity codes.
				case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_DryContact:
					{
						if (e.IsBegin)
						{
							camera.DryContact = true;

							// log message
							if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, e.AlarmType))
							{
								Journal.JournalDeviceActivity(video4Server, camera, JournalLogDeviceStateCodes.BeginDryContact);
							}
						}
                        else
                        {
                            camera.DryContact = false;

							// log message
							if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, e.AlarmType))
							{
								Journal.JournalDeviceActivity(video4Server, camera, JournalLogDeviceStateCodes.EndDryContact);
							}
						}

						// Only the DryContact field is written, whether or not a journal entry was
						// made.
						Helper.UpdateObjectToDb(camera.ObjectKey, new string[] { "DryContact" }, new object[] { camera.DryContact });
						break;
					}
				case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_Motion:
					{
						if (e.IsBegin)
						{
							camera.VideoCameraAlarm = VideoCameraAlarm.Alarm;
							
							// log message
							if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, e.AlarmType))
							{
								WriteToCameraJournalLog(camera, JournalLogNetVideoActivityCode.VideoCameraAlarmAlarm, "");
							}
						}
						else
						{
							camera.VideoCameraAlarm = VideoCameraAlarm.NoAlarm;

							//log message
							if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, e.AlarmType))
							{
								WriteToCameraJournalLog(camera, JournalLogNetVideoActivityCode.VideoCameraAlarmNoAlarm, "");
							}
						}

						Helper.UpdateObjectToDb(camera.ObjectKey, new string[] { "VideoCameraAlarm" }, new object[] { camera.VideoCameraAlarm });
						break;
					}
				// A Normal notification has no begin or end: it always clears Videoloss and checks
				// the configuration for the VideoLoss status rather than Normal, so the
				// back-to-normal entry follows the same action as signal loss.
				case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_Normal:
					{
						camera.Videoloss = false;

						//log message
						if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_VideoLoss))
                        {
							WriteToCameraJournalLog(camera, JournalLogNetVideoActivityCode.VideoLossNormalVideo, "");
						}

						Helper.UpdateObjectToDb(camera.ObjectKey, new string[] { "Videoloss" }, new object[] { camera.Videoloss });
						break;
					}
				// User alarms are journaled on both begin and end without consulting
				// NeedJournalAlarm or IsCameraAlarmConfiged.
				case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_UserAlarm:
					{
						if (e.IsBegin)
						{
							camera.UserAlarm = true;
							Journal.JournalDeviceActivity(video4Server, camera, JournalLogDeviceStateCodes.BeginUserAlarm);
						}
                        else
                        {
                            camera.UserAlarm = false;
							Journal.JournalDeviceActivity(video4Server, camera, JournalLogDeviceStateCodes.EndUserAlarm);
                        }

						Helper.UpdateObjectToDb(camera.ObjectKey, new string[] { "UserAlarm" }, new object[] { camera.UserAlarm });
						break;
					}

				case CalraNia.Sdk.CameraAlertStatus.CameraAlertStatus_VideoLoss:
					{
						if (e.IsBegin)
						{
							camera.Videoloss = true;
							// log message
							if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, e.AlarmType))
							{
								WriteToCameraJournalLog(camera, JournalLogNetVideoActivityCode.VideoLossSignalOff, "");
							}
						}
						else
						{
							camera.Videoloss = false;
							// log message
							if (NeedJournalAlarm(e.Time) && IsCameraAlarmConfiged(camera, e.AlarmType))
							{
								WriteToCameraJournalLog(camera, JournalLogNetVideoActivityCode.VideoLossNormalVideo, "");
							}
						}

						Helper.UpdateObjectToDb(camera.ObjectKey, new string[] { "Videoloss" }, new object[] { camera.Videoloss });
						break;
					}
			}
		}

        /// <summary>
        /// Only RC_STATUS_ONLINE produces a journal entry; offline and any other status journal
        /// nothing, but the whole server object is persisted in every case.
        /// </summary>
        internal void ReceiveRecorderStatusNotification(SoftwareHouse.CrossFire.Common.Core.ObjectKey serverObjectKey,
            CalraNia.Sdk.Recorders.Recorder recorder,
            CalraNia.Sdk.IRecorderStatusNotificationEventArgs e)
        {
            VideoEdge4VideoServer video4Server = ClientServerConnection.Instance.FindObject(serverObjectKey, false) as VideoEdge4VideoServer;

            switch (e.AlarmType)
            {
                case CalraNia.Sdk.RecorderStatus.RC_STATUS_OFFLINE:
                    break;
                case CalraNia.Sdk.RecorderStatus.RC_STATUS_ONLINE:
                    Journal.JournalDeviceActivity(video4Server, null, JournalLogDeviceStateCodes.RecorderStateNormal);
                    break;
            }

			Helper.PersistObject(video4Server); 

        }

        /// <summary>
        /// Only RC_STORAGE_AMPLE journals anything; the other listed storage states and any
        /// unlisted one fall through to the same PersistObject call on the whole server object.
        /// </summary>
        internal void ReceiveRecorderStorageStatusNotification(SoftwareHouse.CrossFire.Common.Core.ObjectKey serverObjectKey,
            CalraNia.Sdk.Recorders.RecorderClass recorder,
            CalraNia.Sdk.IStorageStatusNotificationEventArgs e)
        {
            VideoEdge4VideoServer video4Server = ClientServerConnection.Instance.FindObject(serverObjectKey, false) as VideoEdge4VideoServer;
			
			switch (e.AlarmType)
            {
                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_AMPLE:
                    Journal.JournalDeviceActivity(video4Server, null, JournalLogDeviceStateCodes.StorageStatusNormal);
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_BROKEN:
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_CREATING:
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_ERROR:
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_FULL:
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_INSUFFICIENT:
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_RECOVERING:
                    break;

                case CalraNia.Sdk.RecorderStorageStatus.RC_STORAGE_SUSPENDED:
                    break;
            }

			Helper.PersistObject(video4Server);
        }

        /// <summary>
        /// PROTECTED_PEER sets Monitor before journaling ProtectionStatusMonitor, and NOT_PROTECTED
        /// journals ProtectionStatusNone before clearing it. Any other status leaves Monitor as it
        /// was, yet its current value is still written to the database.
        /// </summary>
        internal void ReceiveRecorderProtectionStatusNotification(SoftwareHouse.CrossFire.Common.Core.ObjectKey serverObjectKey, 
            CalraNia.Sdk.Recorders.RecorderClass recorder,
            CalraNia.Sdk.IProtectionStatusNotificationEventArgs e)
        {
            VideoEdge4VideoServer video4Server = ClientServerConnection.Instance.FindObject(serverObjectKey, false) as VideoEdge4VideoServer;
            switch (e.AlarmType)
            {
                case CalraNia.Sdk.RecorderProtectionStatus.NVR_SERVER_PROTECTED_PEER:
                    {
                        video4Server.Monitor = true;
                        if (NeedJournalAlarm(e.Time))
                        {
                            Journal.JournalDeviceActivity(video4Server, null, JournalLogDeviceStateCodes.ProtectionStatusMonitor);
                        }

                    }
                    break;

                case CalraNia.Sdk.RecorderProtectionStatus.NVR_SERVER_NOT_PROTECTED:
                    {
                        if (NeedJournalAlarm(e.Time))
                        {
                            Journal.JournalDeviceActivity(video4Server, null, JournalLogDeviceStateCodes.ProtectionStatusNone);
                        }

                        video4Server.Monitor = false;
                    }
                    break;
            }

            Helper.UpdateObjectToDb(video4Server.ObjectKey, new string[] { "Monitor" }, new object[] { video4Server.Monitor });

        }

		#endregion
	}
}

/*
 * Attaches six handlers to the recorder's notification events and then connects its notification
 * stream; CloseRecorderEvents detaches them and disconnects, guarded by the _eventsRegistered
 * flag. DoCameraRecord sets a camera's alarm pre-buffer and post-buffer times, then raises an
 * alarm on it, passing each result to CheckResultCode.
 */
using SoftwareHouse.CrossFire.Common.VideoObjects;

namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
    partial class VideoEdge4SessionProcessor
    {
        /// <summary>
        /// Set once the handlers are attached; a close without a registration, or a second close,
        /// returns at once.
        /// </summary>
        private bool _eventsRegistered = false;

        private void RegesterRecorderEvents()
        {
            // Closing first means a repeated registration does not attach every handler twice.
            CloseRecorderEvents();

            _recorder.ConnectionStatusChangedEvent += _recorder_ConnectionStatusChangedEvent;
            _recorder.RecorderStatusNotificationEvent += _recorder_RecorderStatusNotificationEvent;
            _recorder.StorageStatusNotificationEvent += _recorder_StorageStatusNotificationEvent;
            _recorder.CameraNotificationEvent += _recorder_CameraNotificationEvent;
            _recorder.ProtectionStatusNotificationEvent += _recorder_ProtectionStatusNotificationEvent;
            _recorder.PropertyChangedNotificationEvent += _recorder_PropertyChangedNotificationEvent;
            _eventsRegistered = true;

            // Connected after the handlers are attached, so they are in place when notifications
            // start.
            _recorder.ConnectNotificationStream();
        }

        private void CloseRecorderEvents()
        {
            if (!_eventsRegistered)
            {
                return;
            }
            _eventsRegistered = false;

            _recorder.ConnectionStatusChangedEvent -= _recorder_ConnectionStatusChangedEvent;
            _recorder.RecorderStatusNotificationEvent -= _recorder_RecorderStatusNotificationEvent;
            _recorder.StorageStatusNotificationEvent -= _recorder_StorageStatusNotificationEvent;
            _recorder.CameraNotificationEvent -= _recorder_CameraNotificationEvent;
            _recorder.ProtectionStatusNotificationEvent -= _recorder_ProtectionStatusNotificationEvent;
            _recorder.PropertyChangedNotificationEvent -= _recorder_PropertyChangedNotificationEvent;

            _recorder.DisconnectNotificationStream();
        }

        internal void DoCameraRecord(VideoCamera camera, int postAlarmTime, int preAlarmTime)
        {
            // Both buffer times are sent before GenerateAlarm; the pre-buffer is set first even
            // though postAlarmTime is the first parameter.
            CheckResultCode(_recorder.SetCameraAlarmPreBuffer(camera.Number, preAlarmTime));
            CheckResultCode(_recorder.SetCameraAlarmPostBuffer(camera.Number, postAlarmTime));
            CheckResultCode(_recorder.GenerateAlarm(camera.Number));
        }
    }
}

// Stands in for the event-argument objects that the recorder SDK's native COM server sends with its
// notifications and clip events.
namespace CalraNia.Sdk.StandIn
{
    using System;

    public partial class NotificationEventArgs : INotificationEventArgs
    {
        public DateTime Time { get; set; } = DateTime.Now;
        public Array Parameters { get; set; } = new KeyValuePair[0];
    }

    public partial class CameraNotificationEventArgs : NotificationEventArgs, ICameraNotificationEventArgs
    {
        public int cameraIndex { get; set; }
        public CameraAlertStatus AlarmType { get; set; }
        public bool IsBegin { get; set; }
    }

    public partial class ConnectionStatusChangedEventArgs : NotificationEventArgs, IConnectionStatusChangedEventArgs
    {
        public RecorderConnectionStatus ConnectionStatus { get; set; }
    }

    public partial class RecorderStatusNotificationEventArgs : NotificationEventArgs, IRecorderStatusNotificationEventArgs
    {
        public RecorderStatus AlarmType { get; set; }
    }

    public partial class StorageStatusNotificationEventArgs : NotificationEventArgs, IStorageStatusNotificationEventArgs
    {
        public RecorderStorageStatus AlarmType { get; set; }
    }

    public partial class ProtectionStatusNotificationEventArgs : NotificationEventArgs, IProtectionStatusNotificationEventArgs
    {
        public RecorderProtectionStatus AlarmType { get; set; }
    }

    public partial class PropertyChangedNotificationEventArgs : NotificationEventArgs, IPropertyChangedNotificationEventArgs
    {
        public string PropertyName { get; set; }
        public Array PropertyValue { get; set; }
    }

    public partial class Pair : KeyValuePair
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public partial class ClipRetrieveProgressEventArgs : IClipRetrieveProgressEventArgs
    {
        public int PercentageComplete { get; set; }
    }

    public partial class ClipRetrieveErrorEventArgs : IClipRetrieveErrorEventArgs
    {
        public ClipRetrievalError ClipRetrievalError { get; set; }
        public string SourceId { get; set; }
    }

    public partial class ClipRetrieveCompleteEventArgs : IClipRetrieveCompleteEventArgs
    {
        public string FileName { get; set; }
        public Array AvailableCameraChannel { get; set; }
        public string RecorderIp { get; set; }
        public string recorderName { get; set; }
        public string SourceId { get; set; }
    }
}

// Stand-in for the media renderer "Pipeline" (the native decoder/renderer wrapper behind DorraRa.MediaPipeline):
// its enums, delegates, feature list, event arguments and exception, with the members DorraRa.MediaPipeline uses.
using System;

namespace Pipeline
{
    public enum PipelineResult { Failure = -1, OperationOK = 0 }

    // Numbered like DorraRa.MediaPipeline.MediaSourceState (0..9), which receives these values by cast.
    public enum SourceState { Unknown, Disconnected, Connected, Live, Trick, Idle, PendingLive, PendingTrick, Retrieve, InTrickPlay, Connecting, Disconnected2, Cached }

    public enum RecorderType { UnknownRecorder, NetworkTransformPlayback, NetworkVideoRecorder, LocalMotionJpegRecorder }

    public enum EDirection { ROTATECAMRIGHT, ROTATECAMLEFT, TILTCAMUP, TILTCAMDOWN, DIAGUP, DIAGDN, DIAGUPR, DIAGDNR }

    public enum EPlaySpeed { _1X, _2X, _4X, _16X }

    public enum ENotificationAudio { ENoAudioStreamPlaying, EhwAudioFree, EhwAudioUnAvailable1 }

    public delegate void CameraInfoHandler(int sourceId, int cameraId, string cameraName, string systemName, int alarmState, bool streamingAvailable, bool isDomeCamera);
    public delegate void CameraControlSessionHandler(int sourceId, int cameraId, int sessionId, PipelineResult result, CameraFeatureList featureList);
    public delegate void FileTransferHandlerOut(int sourceId, PipelineResult result, string file, string system, string streams, int percent, ValueType started, ValueType estimatedEnd);
    public delegate void NotifyDateTimeHandler(string dateTimeXml, string dateTimeLocal);
    public delegate void PlaybackHandler(int current, int duration);
    public delegate void NotifySourceErrorHandler(int sourceId, string errorCode, string errorText);
    public delegate void StateChangeHandler(int sourceId, SourceState state);
    public delegate void FileDecompressHandler(PipelineResult result, string source, string destination, int percent);
    public delegate void ConnectionUpHandler(int sourceId);
    public delegate void ConnectionDownHandler(int sourceId);
    public delegate void AudioNotificationEventHandler(AudioNotificationEventArgs e);
    public delegate void InitialConnectFailHandler(int sourceId, int error);

    public partial class AudioNotificationEventArgs : EventArgs
    {
        public ENotificationAudio NotificationEvent { get; private set; }
    }

    public partial class PipelineException : Exception
    {
        public PipelineException(string message) : base(message) { }
    }

    // PTZ abilities of a camera.
    public partial class CameraFeatureList
    {
        public bool Alarm { get; set; }
        public bool ConfigUI { get; set; }
        public bool Flip { get; set; }
        public bool Focus { get; set; }
        public bool Iris { get; set; }
        public bool Pan { get; set; }
        public bool Pattern { get; set; }
        public bool PatternDefine { get; set; }
        public bool PatternOnDemand { get; set; }
        public bool PatternRepeat { get; set; }
        public int PatternMax { get; set; }
        public int PatternMin { get; set; }
        public bool QuickView { get; set; }
        public bool QuickViewDefine { get; set; }
        public bool QuickViewModify { get; set; }
        public bool QuickViewOnDemand { get; set; }
        public int QuickViewMax { get; set; }
        public int QuickViewMin { get; set; }
        public bool Rail { get; set; }
        public bool Sequence { get; set; }
        public bool SequenceDefine { get; set; }
        public bool SequenceOnDemand { get; set; }
        public int SequenceMax { get; set; }
        public int SequenceMin { get; set; }
        public int SequenceMinDwell { get; set; }
        public bool Serial { get; set; }
        public bool Speed { get; set; }
        public int SpeedMax { get; set; }
        public int SpeedMin { get; set; }
        public bool Tilt { get; set; }
        public bool Zoom { get; set; }
    }
}

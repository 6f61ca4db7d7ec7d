// Stand-in for the media renderer "Pipeline" (the native decoder/renderer wrapper behind DorraRa.MediaPipeline):
// PipelineManager, plain. It keeps which source each pane shows, the source states, time zones and modes, and raises
// OnSourceStateChange when a source starts, stops or enters or leaves trick play; it decodes and renders nothing and
// accepts every playback, PTZ and audio request with OperationOK. No native callback raises its other events here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("CalraNia.Sdk.ControlsLib")]

namespace Pipeline
{
    public partial class PipelineManager
    {
        readonly Dictionary<int, string> _sources = new Dictionary<int, string>();
        readonly Dictionary<int, int> _paneSource = new Dictionary<int, int>();
        readonly Dictionary<int, SourceState> _states = new Dictionary<int, SourceState>();
        readonly Dictionary<int, string> _zones = new Dictionary<int, string>();
        DateTime? _playFrom;
        int _nextSource;

        public event CameraInfoHandler OnCameraInfo;
        public event CameraControlSessionHandler OnCameraControlSession;
        public event FileTransferHandlerOut OnFileTransferInfo;
        public event NotifyDateTimeHandler OnNotifyDateTime;
        public event PlaybackHandler OnPlaybackInfo;
        public event NotifySourceErrorHandler OnNotifySourceError;
        public event StateChangeHandler OnSourceStateChange;
        public event FileDecompressHandler OnFileDecompressProgress;
        public event ConnectionDownHandler OnConnectionDown;
        public event ConnectionUpHandler OnConnectionUp;
        public event AudioNotificationEventHandler OnAudioNotificationEvent;
        public event InitialConnectFailHandler OnInitialConnectFail;

        public bool Investigator { get; private set; }
        public bool? IsAudioAvailable { get; private set; }
        bool _videoHiding;

        // Renders a URL into a pane: a URL already shown keeps its source id. Called by MediaPipelineBase.
        internal int Render(string url, int paneId)
        {
            if (string.IsNullOrEmpty(url)) return -1;
            int id = _sources.Where(s => s.Value == url).Select(s => s.Key).DefaultIfEmpty(-1).First();
            if (id < 0) { id = _nextSource++; _sources[id] = url; SetState(id, SourceState.Connecting); }
            if (paneId >= 0) _paneSource[paneId] = id;
            return id;
        }

        // Takes the pane off its source; the source runs until it is stopped.
        internal int ClearPane(int paneId) { return _paneSource.Remove(paneId) ? 0 : -1; }

        internal int StopSource(int sourceId)
        {
            if (!_sources.Remove(sourceId)) return -1;
            foreach (int pane in _paneSource.Where(p => p.Value == sourceId).Select(p => p.Key).ToList()) _paneSource.Remove(pane);
            _zones.Remove(sourceId);
            SetState(sourceId, SourceState.Disconnected);
            return 0;
        }

        void SetState(int sourceId, SourceState state)
        {
            _states[sourceId] = state;
            OnSourceStateChange?.Invoke(sourceId, state);
        }

        public PipelineResult GetSourceState(int sourceId, out SourceState state)
        {
            return _states.TryGetValue(sourceId, out state) ? PipelineResult.OperationOK : PipelineResult.Failure;
        }

        public PipelineResult GetPaneIdsFromSourceId(int sourceId, out int[] paneIds)
        {
            paneIds = _paneSource.Where(p => p.Value == sourceId).Select(p => p.Key).ToArray();
            return paneIds.Length > 0 ? PipelineResult.OperationOK : PipelineResult.Failure;
        }

        public void SetTimeZone(int sourceId, string timeZone) { if (_sources.ContainsKey(sourceId)) _zones[sourceId] = timeZone; }

        public string GetTimeZoneNameFromTZI(int index)
        {
            var zones = TimeZoneInfo.GetSystemTimeZones();
            return index >= 0 && index < zones.Count ? zones[index].Id : string.Empty;
        }

        // 1 when the local epoch time falls in a daylight-saving overlap of the zone, 0 when not, -1 for an unknown zone.
        public int IsDateTimeAmbiguous(uint epoch, string timeZone)
        {
            TimeZoneInfo zone = FindZone(timeZone);
            return zone == null ? -1 : zone.IsAmbiguousTime(FromEpoch(epoch)) ? 1 : 0;
        }

        // The UTC epoch of a local epoch time in the zone, with or without daylight saving; -1 if it can't be converted.
        public int GetUtcTimeFromLocal(uint epoch, string timeZone, bool applyDst)
        {
            TimeZoneInfo zone = FindZone(timeZone);
            if (zone == null) return -1;
            DateTime local = FromEpoch(epoch);
            try
            {
                DateTime utc = applyDst ? TimeZoneInfo.ConvertTimeToUtc(local, zone) : local - zone.BaseUtcOffset;
                return (int)(utc - new DateTime(1970, 1, 1)).TotalSeconds;
            }
            catch (ArgumentException) { return -1; }
        }

        static DateTime FromEpoch(uint epoch) { return DateTime.SpecifyKind(new DateTime(1970, 1, 1).AddSeconds(epoch), DateTimeKind.Unspecified); }

        static TimeZoneInfo FindZone(string id)
        {
            try { return TimeZoneInfo.FindSystemTimeZoneById(id); }
            catch (Exception) { return null; }
        }

        public void SetPlayFromTime(DateTime time) { _playFrom = time; }
        public bool PlayFromTimeSet() { return _playFrom.HasValue; }
        public void ResetPlayFromTime() { _playFrom = null; }
        public void EnableInvestigator() { Investigator = true; }
        public void DisableInvestigator() { Investigator = false; }
        public void EnableVideoHiding() { _videoHiding = true; }
        public void DisableVideoHiding() { _videoHiding = false; }
        public void HideVideo() { }
        public void RestoreVideo() { }
        public void ShutdownMediaPipeline() { foreach (int id in _sources.Keys.ToList()) StopSource(id); }
        public void SetIntellexMaxBandwidth(int mbit) { }

        // Trick play on the selected group of sources.
        public void SelectTrickPlaySourceGroup(int[] sourceIds) { foreach (int id in sourceIds) if (_sources.ContainsKey(id)) SetState(id, SourceState.InTrickPlay); }
        public void ExitTrickPlay() { foreach (int id in _states.Where(s => s.Value == SourceState.InTrickPlay).Select(s => s.Key).ToList()) SetState(id, SourceState.Live); }
        public PipelineResult Play() { return PipelineResult.OperationOK; }
        public PipelineResult PlayFrom(string location) { return PipelineResult.OperationOK; }
        public PipelineResult PlayFrom(string location, bool forensic) { return PipelineResult.OperationOK; }
        public PipelineResult Pause() { return PipelineResult.OperationOK; }
        public PipelineResult Rewind(EPlaySpeed speed) { return PipelineResult.OperationOK; }
        public PipelineResult FastForward(EPlaySpeed speed) { return PipelineResult.OperationOK; }
        public PipelineResult FrameStep(int frames) { return PipelineResult.OperationOK; }
        public PipelineResult EnableSyncTrickPlay(bool enable) { return PipelineResult.OperationOK; }

        // Audio.
        public void RenderAudioStream(Uri url, out int sourceId) { sourceId = Render(url.ToString(), -1); IsAudioAvailable = sourceId >= 0; }
        public void SetAudioVolume(string url, int volume, out int result) { result = 0; }
        public void AssignAudioToVideo(int audioSourceId, int videoSourceId) { }

        // PTZ.
        public void StartPtzSession(int sourceId, int cameraId, bool dome) { }
        public void EndPtzSession(int sourceId, int cameraId, int sessionId) { }
        public void SendPtzAction(int sourceId, int sessionId, int action, bool start, int speed) { }
        public void MoveCamera(int sourceId, int sessionId, EDirection direction, int speed) { }
        public void MoveCamera(int sourceId, int sessionId, EDirection direction, int speed, int optionalSpeed) { }
        public void StopCamera(int sourceId, int sessionId) { }
        public void ZoomCameraIn(int sourceId, int sessionId) { }
        public void ZoomCameraOut(int sourceId, int sessionId) { }
        public void FlipCamera(int sourceId, int cameraId, int sessionId) { }
        public void IrisAutoCamera(int sourceId, int cameraId, int sessionId) { }
        public void ShowCameraMenu(int sourceId, int cameraId, int sessionId) { }
        public void RunPreset(int sourceId, int cameraId, int sessionId, int preset, string name) { }
        public void SetPreset(int sourceId, int cameraId, int sessionId, int preset, string name) { }
        public void RunPattern(int sourceId, int cameraId, int sessionId, bool repeat, int pattern, string name) { }
        public void DefinePattern(int sourceId, int cameraId, int sessionId, bool start, int pattern, string name) { }
        public void CancelDefinePattern(int sourceId, int cameraId, int sessionId, int pattern) { }
    }
}

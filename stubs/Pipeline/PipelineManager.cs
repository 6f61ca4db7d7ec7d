// Stand-in for the media renderer "Pipeline" (the native decoder/renderer wrapper behind DorraRa.MediaPipeline):
// PipelineManager, plain. It keeps which source each pane shows and the source states; it raises OnSourceStateChange
// when a source starts, stops or enters or leaves trick play, OnConnectionUp/Down when a source connects or stops, a
// retrieval's OnFileTransferInfo, a clip's OnFileDecompressProgress and a PTZ session's OnCameraControlSession. It
// decodes and renders nothing: a retrieved clip holds the URL and the time range, and every playback, PTZ and audio
// request is accepted with OperationOK. No native callback raises its other events here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

[assembly: InternalsVisibleTo("CalraNia.Sdk.ControlsLib")]

namespace Pipeline
{
    public partial class PipelineManager
    {
        readonly Dictionary<int, string> _sources = new Dictionary<int, string>();
        readonly Dictionary<int, int> _paneSource = new Dictionary<int, int>();
        readonly Dictionary<int, SourceState> _states = new Dictionary<int, SourceState>();
        readonly ConcurrentDictionary<int, string> _transfers = new ConcurrentDictionary<int, string>();
        DateTime? _playFrom;
        int _nextSource, _lastSession;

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

        // Renders a URL into a pane: a URL already shown keeps its source id. Called by MediaPipelineBase.
        internal int Render(string url, int paneId)
        {
            if (string.IsNullOrEmpty(url)) return -1;
            int id = _sources.Where(s => s.Value == url).Select(s => s.Key).DefaultIfEmpty(-1).First();
            bool added = id < 0;
            if (added) { id = _nextSource++; _sources[id] = url; SetState(id, SourceState.Connecting); }
            if (paneId >= 0) _paneSource[paneId] = id;
            if (added) { SetState(id, SourceState.Connected); OnConnectionUp?.Invoke(id); }
            return id;
        }

        // Takes the pane off its source; the source runs until it is stopped.
        internal int ClearPane(int paneId) { return _paneSource.Remove(paneId) ? 0 : -1; }

        // Stops a source, or cancels a retrieval that has not completed.
        internal int StopSource(int sourceId)
        {
            if (_transfers.TryRemove(sourceId, out string _)) return 0;
            if (!_sources.Remove(sourceId)) return -1;
            OnConnectionDown?.Invoke(sourceId);
            foreach (int pane in _paneSource.Where(p => p.Value == sourceId).Select(p => p.Key).ToList()) _paneSource.Remove(pane);
            SetState(sourceId, SourceState.Disconnected);
            return 0;
        }

        // A retrieval is a source of its own; when it completes, its clip (URL, start and end epochs, time zone) is written
        // to the temporary folder and OnFileTransferInfo reports it. Called by MediaPipelineBase.
        internal int Retrieve(string url, DateTime start, DateTime end, string timeZone)
        {
            if (string.IsNullOrEmpty(url) || end < start) return -1;
            int id = _nextSource++;
            _transfers[id] = url;
            Task.Delay(200).ContinueWith(t =>
            {
                if (!_transfers.TryRemove(id, out string _)) return;
                string clip = Path.Combine(Path.GetTempPath(), "clip" + id + "-" + Guid.NewGuid().ToString("N") + ".clip");
                File.WriteAllLines(clip, new[] { url, Epoch(start).ToString(), Epoch(end).ToString(), string.IsNullOrEmpty(timeZone) ? "UTC" : timeZone });
                string system = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.Host : string.Empty;
                OnFileTransferInfo?.Invoke(id, PipelineResult.OperationOK, clip, system, "0=0;", 100, DateTime.Now, DateTime.Now);
            });
            return id;
        }

        internal int CancelRetrievals() { _transfers.Clear(); return 0; }

        // A retrieved clip's info: "start,end,startSecondsWest,endSecondsWest,startZone,endZone|0,camera,0;"; empty for another file.
        internal string ClipInfo(string clip)
        {
            string[] lines;
            try { lines = File.ReadAllLines(clip); }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException) { return string.Empty; }
            if (lines.Length != 4 || !uint.TryParse(lines[1], out uint start) || !uint.TryParse(lines[2], out uint end)) return string.Empty;
            TimeZoneInfo zone = FindZone(lines[3]) ?? TimeZoneInfo.Utc;
            string path = lines[0].Split('?')[0].TrimEnd('/');
            return string.Join(",", start, end, -(int)zone.GetUtcOffset(FromEpoch(start)).TotalSeconds, -(int)zone.GetUtcOffset(FromEpoch(end)).TotalSeconds, lines[3], lines[3])
                + "|0," + path.Substring(path.LastIndexOf('/') + 1) + ",0;";
        }

        // Decompressing a retrieved clip copies it into the location.
        internal bool Decompress(string clip, string location)
        {
            if (ClipInfo(clip).Length == 0) return false;
            string destination = Path.Combine(Directory.CreateDirectory(location).FullName, Path.GetFileName(clip));
            File.Copy(clip, destination, true);
            OnFileDecompressProgress?.Invoke(PipelineResult.OperationOK, clip, destination, 100);
            return true;
        }

        static long Epoch(DateTime time) { return (long)(time - new DateTime(1970, 1, 1)).TotalSeconds; }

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

        public void SetTimeZone(int sourceId, string timeZone) { }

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
                return (int)Epoch(utc);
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
        public void EnableVideoHiding() { }
        public void DisableVideoHiding() { }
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
        // 008 passes the pane and its source; a known source gets a new session with pan/tilt (for a dome) and zoom.
        public void StartPtzSession(int paneId, int sourceId, bool dome)
        {
            bool known = _sources.ContainsKey(sourceId);
            OnCameraControlSession?.Invoke(sourceId, 0, known ? ++_lastSession : -1, known ? PipelineResult.OperationOK : PipelineResult.Failure,
                new CameraFeatureList { Pan = dome, Tilt = dome, Zoom = true });
        }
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

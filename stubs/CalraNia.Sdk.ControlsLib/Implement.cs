// Stand-in for the vendor WPF controls library CalraNia.Sdk.ControlsLib: the VideoEdge device manager that carries PTZ
// commands for VideoEdge dome cameras (namespace ...Implement) and the date/time list of the pipeline's notifications
// (namespace ...Schema), with the members 008 uses. Plain: it keeps the registered devices and, per PTZ session, the
// presets, patterns and sequences set on it, answers their lists, and moves nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using CalraNia.Sdk.ControlsLib.Common;
using Pipeline;

namespace CalraNia.Sdk.ControlsLib.Implement
{
    // The VideoEdge manager's own feature list, with the same abilities as the pipeline's.
    public partial class CameraFeatureList : Pipeline.CameraFeatureList { }

    public partial class VideoEdgeCameraInfoEventArgs : EventArgs
    {
        public int SourceId { get; set; }
        public int CameraId { get; set; }
        public int SessionId { get; set; }
        public PipelineResult Result { get; set; }
        public CameraFeatureList FeatureList { get; set; }
    }

    public partial class VideoEdgeDeviceManager : IDisposable
    {
        // Source id -> (pane id, URL, admin port or -1).
        readonly Dictionary<int, Tuple<int, string, int>> _devices = new Dictionary<int, Tuple<int, string, int>>();
        readonly Dictionary<int, PtzSession> _sessions = new Dictionary<int, PtzSession>();
        int _lastSession;
        public event EventHandler<VideoEdgeCameraInfoEventArgs> VideoEdgeCameraInfoEvent;

        // What was set on a session: presets and patterns (number -> name), sequences (number -> the set value, or the
        // steps added: position -> preset and dwell).
        sealed class PtzSession
        {
            public readonly SortedDictionary<int, string> Presets = new SortedDictionary<int, string>(), Patterns = new SortedDictionary<int, string>();
            public readonly SortedDictionary<int, object> Sequences = new SortedDictionary<int, object>();
        }

        // An unknown session answers empty lists and keeps nothing.
        PtzSession Session(int sessionId) { lock (_sessions) return _sessions.TryGetValue(sessionId, out PtzSession s) ? s : new PtzSession(); }
        void Answer(object result, RunWorkerCompletedEventHandler callback) { callback?.Invoke(this, new RunWorkerCompletedEventArgs(result, null, false)); }
        SortedDictionary<int, Tuple<int, int>> Steps(int sessionId, int sequence) { return Session(sessionId).Sequences.TryGetValue(sequence, out object steps) ? steps as SortedDictionary<int, Tuple<int, int>> : null; }

        public void AddVideoEdgeDevice(int paneId, int sourceId, string url) { AddVideoEdgeDevice(paneId, sourceId, url, -1); }
        public void AddVideoEdgeDevice(int paneId, int sourceId, string url, int adminPort) { _devices[sourceId] = Tuple.Create(paneId, url, adminPort); }
        public void RemoveVideoEdgeDevice(string url, int sourceId) { Tuple<int, string, int> d; if (_devices.TryGetValue(sourceId, out d) && d.Item2 == url) _devices.Remove(sourceId); }
        // A registered dome gets a new session with pan, tilt and zoom; an unknown one is refused.
        public void GetCameraFeatureList(int sourceId, string url)
        {
            bool known;
            int session = -1;
            lock (_sessions)
                if (known = _devices.TryGetValue(sourceId, out Tuple<int, string, int> d) && d.Item2 == url)
                    _sessions[session = ++_lastSession] = new PtzSession();
            VideoEdgeCameraInfoEvent?.Invoke(this, new VideoEdgeCameraInfoEventArgs { SourceId = sourceId, CameraId = 0, SessionId = session,
                Result = known ? PipelineResult.OperationOK : PipelineResult.Failure, FeatureList = new CameraFeatureList { Pan = true, Tilt = true, Zoom = true } });
        }
        public void GetPresetList(int sessionId, RunWorkerCompletedEventHandler callback) { Answer(new SortedDictionary<int, string>(Session(sessionId).Presets), callback); }
        public void GetSequenceList(int sessionId, RunWorkerCompletedEventHandler callback) { Answer(Session(sessionId).Sequences.Keys.ToList(), callback); }
        public void GetSequenceDetails(int sessionId, int requestId, RunWorkerCompletedEventHandler callback) { Answer(Session(sessionId).Sequences.TryGetValue(requestId, out object details) ? details : new SortedDictionary<int, Tuple<int, int>>(), callback); }
        public void GetPatternList(int sessionId, RunWorkerCompletedEventHandler callback) { Answer(new SortedDictionary<int, string>(Session(sessionId).Patterns), callback); }
        public void SendPtzSpeed(int sessionId, CameraAction action, bool start, int speed) { }
        public void SendPtzSpeed(int sessionId, CameraAction action, bool start, int speed, int optionalSpeed) { }
        public void SendCameraFlipAction(int sessionId) { }
        public void SendSetLensAutoIris(int sessionId, bool on) { }
        public void SendRunPresetAction(int sessionId, int preset, string name) { }
        public void SendSetPresetAction(int sessionId, int preset, string name) { Session(sessionId).Presets[preset] = name; }
        // A new preset takes the next number.
        public void SendAddPresetAction(int sessionId) { var presets = Session(sessionId).Presets; presets[presets.Keys.DefaultIfEmpty(0).Max() + 1] = string.Empty; }
        public MediaResultCode SendRemovePresetAction(int sessionId, int preset) { Session(sessionId).Presets.Remove(preset); return MediaResultCode.OperationOK; }
        public void SendRunPatternAction(int sessionId, bool repeat, int pattern, string name) { }
        public void SendDefinePatternAction(int sessionId, bool start, int pattern, string name) { if (start) Session(sessionId).Patterns[pattern] = name; }
        public MediaResultCode SendCancelDefinePatternAction(int sessionId, int pattern) { Session(sessionId).Patterns.Remove(pattern); return MediaResultCode.OperationOK; }
        public void SendAddPatternAction(int sessionId, int pattern) { var patterns = Session(sessionId).Patterns; if (!patterns.ContainsKey(pattern)) patterns[pattern] = string.Empty; }
        public void SendRemovePatternAction(int sessionId, int pattern) { Session(sessionId).Patterns.Remove(pattern); }
        public void SendRunSequenceAction(int sessionId, int sequence, string name) { }
        public void SendSetSequenceAction(int sessionId, int sequence, object presetDwell) { Session(sessionId).Sequences[sequence] = presetDwell; }
        public void SendAddToSequenceAction(int sessionId, int sequence, int position, int preset, int dwell)
        {
            var steps = Steps(sessionId, sequence) ?? new SortedDictionary<int, Tuple<int, int>>();
            steps[position] = Tuple.Create(preset, dwell);
            Session(sessionId).Sequences[sequence] = steps;
        }
        public void SendRemoveFromSequenceAction(int sessionId, int sequence, int position) { Steps(sessionId, sequence)?.Remove(position); }
        public void SendRemoveSequenceAction(int sessionId, int sequence) { Session(sessionId).Sequences.Remove(sequence); }
        public void Dispose() { _devices.Clear(); lock (_sessions) _sessions.Clear(); VideoEdgeCameraInfoEvent = null; }
    }
}

namespace CalraNia.Sdk.ControlsLib.Schema
{
    // The pipeline's date/time notification: one Source element per source.
    public partial class SourceList
    {
        [XmlElement("Source")]
        public Source[] Source { get; set; }
    }

    public partial class Source
    {
        public int SourceId { get; set; }
        public DateTime DateTimeLocal { get; set; }
        public DateTime DateTimeUTC { get; set; }
        public double IPS { get; set; }
        public string zone { get; set; }
    }
}

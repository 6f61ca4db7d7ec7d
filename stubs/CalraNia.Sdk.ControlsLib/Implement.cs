// Stand-in for the vendor WPF controls library CalraNia.Sdk.ControlsLib: the VideoEdge device manager that carries PTZ
// commands for VideoEdge dome cameras (namespace ...Implement) and the date/time list of the pipeline's notifications
// (namespace ...Schema), with the members 008 uses. Plain: it keeps the registered devices and sends nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
        public event EventHandler<VideoEdgeCameraInfoEventArgs> VideoEdgeCameraInfoEvent;

        public void AddVideoEdgeDevice(int paneId, int sourceId, string url) { AddVideoEdgeDevice(paneId, sourceId, url, -1); }
        public void AddVideoEdgeDevice(int paneId, int sourceId, string url, int adminPort) { _devices[sourceId] = Tuple.Create(paneId, url, adminPort); }
        public void RemoveVideoEdgeDevice(string url, int sourceId) { Tuple<int, string, int> d; if (_devices.TryGetValue(sourceId, out d) && d.Item2 == url) _devices.Remove(sourceId); }
        public void GetCameraFeatureList(int sourceId, string url) { }
        public void GetPresetList(int sessionId, RunWorkerCompletedEventHandler callback) { }
        public void GetSequenceList(int sessionId, RunWorkerCompletedEventHandler callback) { }
        public void GetSequenceDetails(int sessionId, int requestId, RunWorkerCompletedEventHandler callback) { }
        public void GetPatternList(int sessionId, RunWorkerCompletedEventHandler callback) { }
        public void SendPtzSpeed(int sessionId, CameraAction action, bool start, int speed) { }
        public void SendPtzSpeed(int sessionId, CameraAction action, bool start, int speed, int optionalSpeed) { }
        public void SendCameraFlipAction(int sessionId) { }
        public void SendSetLensAutoIris(int sessionId, bool on) { }
        public void SendRunPresetAction(int sessionId, int preset, string name) { }
        public void SendSetPresetAction(int sessionId, int preset, string name) { }
        public void SendAddPresetAction(int sessionId) { }
        public MediaResultCode SendRemovePresetAction(int sessionId, int preset) { return MediaResultCode.OperationOK; }
        public void SendRunPatternAction(int sessionId, bool repeat, int pattern, string name) { }
        public void SendDefinePatternAction(int sessionId, bool start, int pattern, string name) { }
        public MediaResultCode SendCancelDefinePatternAction(int sessionId, int pattern) { return MediaResultCode.OperationOK; }
        public void SendAddPatternAction(int sessionId, int pattern) { }
        public void SendRemovePatternAction(int sessionId, int pattern) { }
        public void SendRunSequenceAction(int sessionId, int sequence, string name) { }
        public void SendSetSequenceAction(int sessionId, int sequence, object presetDwell) { }
        public void SendAddToSequenceAction(int sessionId, int sequence, int position, int preset, int dwell) { }
        public void SendRemoveFromSequenceAction(int sessionId, int sequence, int position) { }
        public void SendRemoveSequenceAction(int sessionId, int sequence) { }
        public void Dispose() { _devices.Clear(); VideoEdgeCameraInfoEvent = null; }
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

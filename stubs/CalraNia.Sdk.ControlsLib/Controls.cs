// Stand-in for the vendor WPF controls library CalraNia.Sdk.ControlsLib: its media surfaces, pane overlay, trick-play bar,
// camera control and audio icon, with the members 001 and 008 use. Plain: it draws no video and no buttons; it keeps
// what it is told (layout, panes and their streams, modes, flags) and leaves the pipeline work to the Pipeline stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Xml.Linq;
using CalraNia.Sdk.ControlsLib.Common;
using CalraNia.Sdk.ControlsLib.Icons;
using CalraNia.Sdk.ControlsLib.UserControls;
using Pipeline;

namespace CalraNia.Sdk.ControlsLib.Controls
{
    // The media surface of DorraRa.MediaPipeline: panes from a layout, each showing a pipeline source.
    public partial class MediaPipelineBase : FrameworkElement, IDisposable
    {
        readonly PipelineManager _pipeline = new PipelineManager();
        int _nextTransfer;

        public PipelineException LastError { get; private set; }
        public Overlay.OverlayManager OverlayInstance { get; private set; }
        public PipelineManager GetPipelineManager() { return _pipeline; }

        // Layout XML: <Presentation rows= cols=><Pane Id= Row= Col= RowSpan= ColSpan=/>...; the overlay is rebuilt for its panes.
        public MediaResultCode SetPaneLayout(string xml)
        {
            try
            {
                int[] panes = XDocument.Parse(xml).Descendants().Where(e => e.Name.LocalName == "Pane")
                    .Select(e => int.Parse((string)e.Attribute("Id"), CultureInfo.InvariantCulture)).ToArray();
                OverlayInstance = new Overlay.OverlayManager(panes);
                return MediaResultCode.OperationOK;
            }
            catch (Exception e) when (e is System.Xml.XmlException || e is FormatException || e is ArgumentNullException)
            {
                LastError = new PipelineException(e.Message);
                return MediaResultCode.Failure;
            }
        }

        public int RenderVideoStream(string url, int paneId) { return OverlayInstance != null && OverlayInstance.HasPane(paneId) ? _pipeline.Render(url, paneId) : -1; }
        public int ClearPane(int paneId) { return _pipeline.ClearPane(paneId); }
        public int StopMediaStream(int sourceId) { return _pipeline.StopSource(sourceId); }
        public int RetrieveMedia(string url, DateTime start, DateTime end, int timeZoneIndex, bool applyTimeZone) { return string.IsNullOrEmpty(url) || end < start ? -1 : _nextTransfer++; }
        public int CancelAllRetrieveMedia() { return 0; }
        public int GetStreamSyncOffset(int sourceId) { return 0; }
        // No clip can be read here: the info is empty.
        public void GetMediaClipInfo(string clip, out string info) { info = string.Empty; }
        public MediaResultCode DecompressMediaClip(string clip, string location) { return MediaResultCode.Failure; }
        public void RemoveUnusedMediaClips(bool deleteClips) { }
        public void Dispose() { _pipeline.ShutdownMediaPipeline(); OverlayInstance = null; }
    }
}

namespace CalraNia.Sdk.ControlsLib.Overlay
{
    // The overlay over a layout's panes; it makes each pane's camera control, texts, border and audio icon.
    public partial class OverlayManager
    {
        readonly int[] _panes;
        readonly Dictionary<int, string> _monitors = new Dictionary<int, string>();
        readonly HashSet<int> _cameraControls = new HashSet<int>();

        public OverlayManager(int[] panes) { _panes = panes; }
        internal bool HasPane(int paneId) { return _panes.Contains(paneId); }
        bool _grid, _names, _dome, _textBorder;
        public void ToggleGridOverlay(bool on) { _grid = on; }
        public void ToggleNameOverlay(bool on) { _names = on; }
        public void ToggleDomeOverlay(bool on) { _dome = on; }
        public void ToggleTextBorderEffect(bool on) { _textBorder = on; }
        public void ToggleCameraControl(int paneId, bool on) { if (on) _cameraControls.Add(paneId); else _cameraControls.Remove(paneId); }
        public void SetMonitorNumber(int paneId, string number) { _monitors[paneId] = number; }
        // Nothing is drawn here, so no point lies on a pane and no pane is too small.
        public int GetPaneId(Point screenPoint) { return -1; }
        public bool PaneTooSmall(int paneId) { return false; }

        public CameraControl CreateCameraControl(int paneId, bool dome, bool audio, out Rectangle innerRectangle, out Grid paneGrid,
            out TextBlock unitName, out TextBlock cameraName, out TextBlock notSupportedPtz, out AudioPlayIcon audioIcon, out TextBlock dateTime)
        {
            var control = new CameraControl { IsDomeCamera = dome };
            innerRectangle = new Rectangle();
            unitName = new TextBlock(); cameraName = new TextBlock(); notSupportedPtz = new TextBlock(); dateTime = new TextBlock();
            // The pane id is the third part of the icon's name.
            audioIcon = new AudioPlayIcon { Name = "audio_icon_" + paneId, Visibility = audio ? Visibility.Visible : Visibility.Collapsed };
            paneGrid = new Grid();
            foreach (UIElement e in new UIElement[] { innerRectangle, unitName, cameraName, notSupportedPtz, dateTime, audioIcon, control }) paneGrid.Children.Add(e);
            return control;
        }
    }
}

namespace CalraNia.Sdk.ControlsLib.Icons
{
    public partial class AudioPlayIcon : FrameworkElement
    {
        public bool IsAudioEnable { get; private set; }
        public void EnableAudioIcon() { IsAudioEnable = true; }
        public void DisableAudioIcon() { IsAudioEnable = false; }
    }
}

namespace CalraNia.Sdk.ControlsLib.UserControls
{
    // The PTZ widget over a pane; its buttons (not drawn here) raise its events.
    public partial class CameraControl : FrameworkElement, IDisposable
    {
        readonly Dictionary<string, bool> _shown = new Dictionary<string, bool>();
        public event EventHandler<CameraControlEventArgs> BeginSessionEvent;
        public event EventHandler<CameraControlEventArgs> EndSessionEvent;
        public event EventHandler<CameraControlEventArgs> CameraEvent;
        public event EventHandler<CameraRequestEventArgs> CameraRequestEvent;

        public bool IsDomeCamera { get; set; }
        public bool IsMouseOverCameraControls { get { return IsMouseOver; } }
        bool _started;
        int _sourceId = -1, _sessionId = -1;

        public void StartCameraControl(bool start) { _started = start; }
        public void SetCameraSourceId(int sourceId) { _sourceId = sourceId; }
        public void SetCameraControlSessionId(int sessionId) { _sessionId = sessionId; }
        public void DisplayConfigMenu(bool show) { _shown["ConfigMenu"] = show; }
        public void DisplayFlip(bool show) { _shown["Flip"] = show; }
        public void DisplayFocus(bool show) { _shown["Focus"] = show; }
        public void DisplayIris(bool show) { _shown["Iris"] = show; }
        public void DisplayPanTilt(bool show) { _shown["PanTilt"] = show; }
        public void DisplayZoom(bool show) { _shown["Zoom"] = show; }
        public void DisplayPattern(bool show) { _shown["Pattern"] = show; }
        public void DisplayPreset(bool show) { _shown["Preset"] = show; }
        public void DisplaySequence(bool show, bool define, bool onDemand, int min, int max, int minDwell) { _shown["Sequence"] = show; }
        public void SetPatternValue(int min, int max, bool define, bool onDemand, bool repeat) { }
        public void SetPresetValue(int min, int max, bool define, bool onDemand) { }
        public void ToggleSetPattern(bool on) { _shown["SetPattern"] = on; }
        public void ToggleSetPreset(bool on) { _shown["SetPreset"] = on; }
        public void Dispose() { BeginSessionEvent = EndSessionEvent = CameraEvent = null; CameraRequestEvent = null; }
    }

    // The trick-play bar: play, speed, stop, pause and the time slider.
    public partial class TrickPlayControl : UserControl
    {
        public event EventHandler<TrickPlayEventArgs> PlayEvent;
        public event EventHandler<TrickPlayEventArgs> SpeedEvent;
        public event EventHandler<TrickPlayEventArgs> StopEvent;
        public event EventHandler<TrickPlayEventArgs> PauseEvent;
        public event EventHandler<TrickPlayEventArgs> SliderUpdateEvent;

        public PipelineManager PipelineInstance { get; set; }
        public Mode Mode { get; set; }
        public DateTime CurrentDateTime { get; set; }
        public DateTime CurrentLocalDateTime { get; set; }
        public string TimeZone { get; set; }
        public bool IsUtcDateTime { get; set; }
        public bool IsAudioEnabled { get; set; }
        public bool IsAudioMute { get; private set; }
        public int CurrentVolume { get; private set; } = 50;
        public bool IsMouseOverPopup { get { return false; } }
        public bool IsPlaying { get; set; }
        public bool IsPaused { get; set; }
        public int CurrentSpeed { get; set; }
        public bool IsTrickPlayEnabled { get; private set; }
        long _sliderStart, _sliderEnd;

        public void EnableTrickPlay() { IsTrickPlayEnabled = true; }
        public void DisableTrickPlay() { IsTrickPlayEnabled = false; }
        public void ExitTrickPlay() { IsPlaying = IsPaused = false; CurrentSpeed = 0; }
        public void SetSliderTimes(long start, long end) { _sliderStart = start; _sliderEnd = end; }
        public void OnExternalMouseWheel(MouseWheelEventArgs e) { }
        public string GetLocationString(DateTime time) { return time.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture); }
        // Asks to play from a time: a Play with a negative speed carries the location.
        public void ProcessPlayFrom(DateTime time) { ProcessPlayFrom(GetLocationString(time)); }
        public void ProcessPlayFrom(string location) { PlayEvent?.Invoke(this, new TrickPlayEventArgs(TrickPlayAction.Play, -1, location)); }
    }

    // The live-video surface of 001's camera editor and viewer.
    public partial class MediaRenderer : UserControl
    {
        readonly Dictionary<int, string> _panes = new Dictionary<int, string>();
        public event EventHandler<MediaStateChangeEventArgs> MediaStateChangeEvent;
        string _layout;
        OverlayOptions _overlay;
        bool _audioPlaying;

        public MediaResultCode MediaStreamRender(int paneId, string uri) { if (string.IsNullOrEmpty(uri)) return MediaResultCode.Failure; _panes[paneId] = uri; return MediaResultCode.NoError; }
        public MediaResultCode MediaStreamStop(int paneId) { _panes.Remove(paneId); return MediaResultCode.NoError; }
        // Nothing is drawn here, so no point lies on a pane.
        public MediaResultCode GetPaneIdFromPoint(Point point, out int paneId) { paneId = -1; return MediaResultCode.Failure; }
        public void StreamingRemoveAllPanes() { _panes.Clear(); }
        public void SetPaneLayout(string xml) { _layout = xml; }
        public void SetOverlayProperties(OverlayOptions options) { _overlay = options; }
        public void AudioStreamPlay() { _audioPlaying = true; }
        public void AudioStreamPause() { _audioPlaying = false; }
        public void AudioStreamStop() { _audioPlaying = false; }
    }

    // The recorded-clip surface of 001's viewer.
    public partial class MediaPlayback : UserControl
    {
        string _layout;
        OverlayOptions _overlay;
        bool _audioPlaying;
        string _file;

        public void MediaStreamPlayback(int paneId, int streamId, string file) { _file = file; }
        public void PlaybackStop() { _file = null; }
        public void SetPaneLayout(string xml) { _layout = xml; }
        public void SetOverlayProperties(OverlayOptions options) { _overlay = options; }
        public void AudioStreamPlay() { _audioPlaying = true; }
        public void AudioStreamPause() { _audioPlaying = false; }
        public void AudioStreamStop() { _audioPlaying = false; }
    }
}

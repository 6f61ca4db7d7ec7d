// Stand-in for the vendor WPF controls library CalraNia.Sdk.ControlsLib: its media surfaces, pane overlay, trick-play bar,
// camera control and audio icon, with the members 001 and 008 use. Plain: it draws no video and no buttons; it keeps
// the layout (to find the pane under a point) and the playing panes, and leaves the pipeline work to the Pipeline stand-in.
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

        public PipelineException LastError { get; private set; }
        public Overlay.OverlayManager OverlayInstance { get; private set; }
        public PipelineManager GetPipelineManager() { return _pipeline; }

        // Layout XML: <Presentation rows= cols=><Pane Id= Row= Col= RowSpan= ColSpan=/>...; the overlay is rebuilt for its panes.
        public MediaResultCode SetPaneLayout(string xml)
        {
            try
            {
                OverlayInstance = new Overlay.OverlayManager(this, new Overlay.PaneLayout(xml));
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
        public int RetrieveMedia(string url, DateTime start, DateTime end, int timeZoneIndex, bool applyTimeZone) { return _pipeline.Retrieve(url, start, end, applyTimeZone ? _pipeline.GetTimeZoneNameFromTZI(timeZoneIndex) : null); }
        public int CancelAllRetrieveMedia() { return _pipeline.CancelRetrievals(); }
        public int GetStreamSyncOffset(int sourceId) { return 0; }
        // The info of a clip the pipeline wrote; empty for any other file.
        public void GetMediaClipInfo(string clip, out string info) { info = _pipeline.ClipInfo(clip); }
        public MediaResultCode DecompressMediaClip(string clip, string location) { return _pipeline.Decompress(clip, location) ? MediaResultCode.OperationOK : MediaResultCode.Failure; }
        public void RemoveUnusedMediaClips(bool deleteClips) { }
        public void Dispose() { _pipeline.ShutdownMediaPipeline(); OverlayInstance = null; }
    }
}

namespace CalraNia.Sdk.ControlsLib.Overlay
{
    // A layout's panes as cells of its grid, from 008's <Presentation rows= cols=><Pane Id= Row= Col= RowSpan= ColSpan=/>
    // or 001's <Layout Rows= Columns=><Pane Id= RowNumber= ColumnNumber= RowSpan= ColumnSpan=/>; absent cells are 0, spans 1.
    internal sealed class PaneLayout
    {
        readonly int _rows, _columns;
        readonly List<Tuple<int, Rect>> _panes;

        public PaneLayout(string xml)
        {
            XElement root = XDocument.Parse(xml).Root;
            _rows = Number(root, 1, "rows", "Rows");
            _columns = Number(root, 1, "cols", "Columns");
            _panes = root.Descendants().Where(e => e.Name.LocalName == "Pane").Select(e => Tuple.Create(Number(e, -1, "Id"),
                new Rect(Number(e, 0, "Col", "ColumnNumber"), Number(e, 0, "Row", "RowNumber"), Number(e, 1, "ColSpan", "ColumnSpan"), Number(e, 1, "RowSpan")))).ToList();
        }

        static int Number(XElement e, int absent, params string[] names)
        {
            string value = names.Select(n => (string)e.Attribute(n)).FirstOrDefault(v => v != null);
            return value == null ? absent : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public bool HasPane(int paneId) { return _panes.Any(p => p.Item1 == paneId); }

        // The pane under a screen point of the element that shows the layout (the last listed is on top), or -1.
        public int PaneAt(FrameworkElement element, Point screenPoint)
        {
            if (PresentationSource.FromVisual(element) == null) return -1;
            Point p = element.PointFromScreen(screenPoint);
            var cell = new Point(p.X * _columns / element.ActualWidth, p.Y * _rows / element.ActualHeight);
            return _panes.Where(c => c.Item2.Contains(cell)).Select(c => c.Item1).DefaultIfEmpty(-1).Last();
        }
    }

    // The overlay over a layout's panes; it makes each pane's camera control, texts, border and audio icon.
    public partial class OverlayManager
    {
        readonly FrameworkElement _surface;
        readonly PaneLayout _layout;

        internal OverlayManager(FrameworkElement surface, PaneLayout layout) { _surface = surface; _layout = layout; }
        internal bool HasPane(int paneId) { return _layout.HasPane(paneId); }
        public void ToggleGridOverlay(bool on) { }
        public void ToggleNameOverlay(bool on) { }
        public void ToggleDomeOverlay(bool on) { }
        public void ToggleTextBorderEffect(bool on) { }
        public void ToggleCameraControl(int paneId, bool on) { }
        public void SetMonitorNumber(int paneId, string number) { }
        public int GetPaneId(Point screenPoint) { return _layout.PaneAt(_surface, screenPoint); }
        // Nothing is drawn here, so no pane is too small.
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
        public event EventHandler<CameraControlEventArgs> BeginSessionEvent;
        public event EventHandler<CameraControlEventArgs> EndSessionEvent;
        public event EventHandler<CameraControlEventArgs> CameraEvent;
        public event EventHandler<CameraRequestEventArgs> CameraRequestEvent;

        public bool IsDomeCamera { get; set; }
        public bool IsMouseOverCameraControls { get { return IsMouseOver; } }

        public void StartCameraControl(bool start) { }
        public void SetCameraSourceId(int sourceId) { }
        public void SetCameraControlSessionId(int sessionId) { }
        public void DisplayConfigMenu(bool show) { }
        public void DisplayFlip(bool show) { }
        public void DisplayFocus(bool show) { }
        public void DisplayIris(bool show) { }
        public void DisplayPanTilt(bool show) { }
        public void DisplayZoom(bool show) { }
        public void DisplayPattern(bool show) { }
        public void DisplayPreset(bool show) { }
        public void DisplaySequence(bool show, bool define, bool onDemand, int min, int max, int minDwell) { }
        public void SetPatternValue(int min, int max, bool define, bool onDemand, bool repeat) { }
        public void SetPresetValue(int min, int max, bool define, bool onDemand) { }
        public void ToggleSetPattern(bool on) { }
        public void ToggleSetPreset(bool on) { }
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

        public void EnableTrickPlay() { IsTrickPlayEnabled = true; }
        public void DisableTrickPlay() { IsTrickPlayEnabled = false; }
        public void ExitTrickPlay() { IsPlaying = IsPaused = false; CurrentSpeed = 0; }
        public void SetSliderTimes(long start, long end) { }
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
        Overlay.PaneLayout _layout;

        public MediaResultCode MediaStreamRender(int paneId, string uri) { if (string.IsNullOrEmpty(uri)) return MediaResultCode.Failure; _panes[paneId] = uri; return MediaResultCode.NoError; }
        // A pane that was playing reports Stopped.
        public MediaResultCode MediaStreamStop(int paneId)
        {
            if (_panes.Remove(paneId)) MediaStateChangeEvent?.Invoke(this, new MediaStateChangeEventArgs(MediaPaneState.Stopped));
            return MediaResultCode.NoError;
        }
        public MediaResultCode GetPaneIdFromPoint(Point point, out int paneId)
        {
            paneId = _layout == null ? -1 : _layout.PaneAt(this, point);
            return paneId < 0 ? MediaResultCode.Failure : MediaResultCode.NoError;
        }
        public void StreamingRemoveAllPanes() { _panes.Clear(); }
        public void SetPaneLayout(string xml) { _layout = new Overlay.PaneLayout(xml); }
        public void SetOverlayProperties(OverlayOptions options) { }
        public void AudioStreamPlay() { }
        public void AudioStreamPause() { }
        public void AudioStreamStop() { }
    }

    // The recorded-clip surface of 001's viewer.
    public partial class MediaPlayback : UserControl
    {
        public void MediaStreamPlayback(int paneId, int streamId, string file) { }
        public void PlaybackStop() { }
        public void SetPaneLayout(string xml) { }
        public void SetOverlayProperties(OverlayOptions options) { }
        public void AudioStreamPlay() { }
        public void AudioStreamPause() { }
        public void AudioStreamStop() { }
    }
}

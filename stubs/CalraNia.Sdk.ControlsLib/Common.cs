// Stand-in for the vendor WPF controls library CalraNia.Sdk.ControlsLib: its common enums, event arguments and
// data-binding helpers (namespace CalraNia.Sdk.ControlsLib.Common), with the members 001 and 008 use.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CalraNia.Sdk.ControlsLib.Common
{
    // The success codes of the media controls share one value.
    public enum MediaResultCode { Failure = -1, OperationOK = 0, S_OK = 0, NoError = 0, E_CS_CAMERA_BUSY = 1 }

    public enum MediaPaneState { Stopped }

    [Flags]
    public enum OverlayOptions
    {
        None = 0, PaneNumberOverlay = 1, TimeOverlay = 2, CameraOverlay = 4, CoverEntireScreen = 8, ControlUINone = 0x10,
        ShowRetrievalProgress = 0x20, JpgSnapshotEx = 0x40, DeviceNameOverlay = 0x80, LPRPlateOverlay = 0x100,
        EventTimeOverlay = 0x200, HiResolutionSnapshot = 0x400, JpgForceSnapshotWithOverlay = 0x800,
        ShowCommonOperations = 0x1000, ShowPauseButton = 0x2000, ShowForwardButton = 0x4000, ShowBackwardButton = 0x8000,
        ShowStatusBar = 0x10000, ShowPlayControlPanel = 0x20000, ShowControlConfiguration = 0x40000
    }

    public enum TrickPlayAction { Play, Stop, Pause, Speed, FrameStep, AudioVol, SyncOn, SyncOff }

    public enum Mode { Streaming, Investigator }

    // Its numbers are the pipeline's PTZ action codes.
    public enum CameraAction
    {
        None, Stop, Up, Down, Left, Right, LeftUp, LeftDown, RightUp, RightDown, ZoomIn, ZoomOut, Flip, AutoIris, Control,
        RunPreset, CreatePreset, AddPreset, RemovePreset, RunPattern, StartPattern, CancelPattern, AddToPattern,
        RemoveFromPattern, RunSequence, SetSequence, AddToSequence, RemoveFromSequence, RemoveSequence
    }

    public enum CameraRequest { None, PresetList, SequenceList, SequenceDetails, PatternList }

    public partial class MediaStateChangeEventArgs : EventArgs
    {
        public MediaStateChangeEventArgs(MediaPaneState paneState) { PaneState = paneState; }
        public MediaPaneState PaneState { get; private set; }
    }

    public partial class TrickPlayEventArgs : EventArgs
    {
        public TrickPlayEventArgs(TrickPlayAction action, int speed, string location) { Action = action; Speed = speed; Location = location; }
        public TrickPlayAction Action { get; private set; }
        // Also the volume for AudioVol.
        public int Speed { get; set; }
        public string Location { get; private set; }
    }

    public partial class CameraControlEventArgs : EventArgs
    {
        public CameraAction Action { get; set; }
        public bool Start { get; set; }
        public int Speed { get; set; }
        public int OptionalSpeed { get; set; }
        public bool Aggregate { get; set; }
        public bool DomeCamera { get; set; }
        public int PaneId { get; set; }
        public int SessionId { get; set; }
        public int SourceId { get; set; }
        public int Preset { get; set; }
        public int Pattern { get; set; }
        public int Sequence { get; set; }
        public int Position { get; set; }
        public int Dwell { get; set; }
        public bool Repeat { get; set; }
        public object PresetDwell { get; set; }
    }

    public partial class CameraRequestEventArgs : EventArgs
    {
        public CameraRequest Request { get; set; }
        public int RequestId { get; set; }
        public int PaneId { get; set; }
        public int SessionId { get; set; }
        public int SourceId { get; set; }
        public RunWorkerCompletedEventHandler Callback { get; set; }
    }

    // A bindable value holder; WPF passes its change notifications to the bound elements' threads.
    public partial class DataSource : INotifyPropertyChanged
    {
        double _doublePrecision; Brush _colour; Visibility _visibility; string _text; bool _boolean;
        public event PropertyChangedEventHandler PropertyChanged;
        public double DoublePrecision { get { return _doublePrecision; } set { _doublePrecision = value; Changed("DoublePrecision"); } }
        public Brush Colour { get { return _colour; } set { _colour = value; Changed("Colour"); } }
        public Visibility Visibility { get { return _visibility; } set { _visibility = value; Changed("Visibility"); } }
        public string Text { get { return _text; } set { _text = value; Changed("Text"); } }
        public bool Boolean { get { return _boolean; } set { _boolean = value; Changed("Boolean"); } }
        void Changed(string name) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)); }
    }

    // Binds target.property to the property called path on a new DataSource.
    public partial class DataBinding
    {
        public DataBinding(string path, DependencyProperty property, DependencyObject target)
        {
            Source = new DataSource();
            BindingOperations.SetBinding(target, property, new Binding(path) { Source = Source });
        }
        public DataSource Source { get; private set; }
    }
}

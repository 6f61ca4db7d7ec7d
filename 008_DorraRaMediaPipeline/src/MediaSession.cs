/*
 * Binds one video pane's overlay elements to binding sources and updates them from pipeline
 * events. Assigning the TextBlock, rectangle, audio and camera-control properties detaches the
 * previous element and creates new bindings on that element's dispatcher, so those setters must
 * run before the Update methods have any effect. The Update methods record the latest border
 * brush, thickness and dash array. The alarm timer and the blinking animation both return the
 * border to those recorded values when they end. A lock guards the alarm fields, which a
 * thread-pool timer toggles each second, and Dispose clears the bindings and restores the
 * rectangle's original stroke.
 */
using System;
using System.Linq;
using System.Windows.Shapes;
using System.Windows;
using System.Windows.Media;
using System.Threading;
using System.Windows.Controls;
using CalraNia.Sdk.ControlsLib.UserControls;
using CalraNia.Sdk.ControlsLib.Common;
using CalraNia.Sdk.ControlsLib.Icons;
using System.Globalization;
using Pipeline;
using Animation = System.Windows.Media.Animation;
using Dispatcher = System.Windows.Threading.Dispatcher;

namespace DorraRa.MediaPipeline
{
    public enum MediaSourceState
    {
        Unknown,
        Disconnected,
        Connected,
        Live,
        Trick,
        Idle,
        PendingLive,
        PendingTrick,
        Retrieve,
        InTrickPlay
    };

    public enum AlarmType {None, VideoLoss, Motion, Custom};

    public enum CCStatus {None, Requested, Active}; //Track CameraControl status
    
    /// <summary>
    /// Implements IDisposable for managed cleanup only: Dispose(true) stops the alarm timer,
    /// releases the camera control and clears the UI bindings.
    /// </summary>
    internal class MediaSession : IDisposable
    {  
        //Initialized Variables------------------------------------------------------------------------------
        private int _paneId = -1; //Associated pane id
        private int _sourceId = -1; //Associated source id
        private int _sessionId = -1; //Associated session id for video
        private int _camCtrlSessionId = -1; //Associated camera control session id        
        private CameraControl _camCtrl; //Associated camera control for this source
        private CCStatus _camCtrlStatus = CCStatus.None; //Track CameraControl status
        private string _dateTimeString = string.Empty; //Unit date and time               
        private string _incomingPerSecondString = string.Empty; //bytes of video per second        
        private string _cameraName = string.Empty; //Camera name from unit
        private string _unitName = string.Empty; //Unit name for associated video
        private SourceState _sourceState; //Current pipeline state of the source
        private AudioPlayIcon _audioControl; //Audio on/off control
        private bool _audioEnabled = false; //If the client has chose to hear audio
        private DataBinding _cameraNameDataBinding; //Wpf DataBinding for Camera Name display
        private DataBinding _unitNameDataBinding; //Wpf DataBinding for Unit Name display
        private DataBinding _dateTimeDataBinding; //Wpf DataBinding for Date/Time of video display
        private DataBinding _innerRectangleColour; //Wpf DataBinding for selection rectangle color
        private DataBinding _innerRectangleThickness; //Wpf Databinding for selection rectangle thickness
        private DataBinding _cameraNameVisiblityBinding; //Wpf Databinding to show/hide camera name
        private DataBinding _unitNameVisiblityBinding; //Wpf Databinding to show/hide unit name
        private DataBinding _cameraControlVisiblityBinding; //Wpf Databinding to show/hide camera control
        private DataBinding _dateTimeVisiblityBinding; //Wpf Databinding to show/hide the date time text box
        private DataBinding _audioControlVisiblityBinding; //Wpf Databinding to show/hide the audio control icon
        private DataBinding _audioEnabledBinding; //DataBinding to manage programmatic AudioEnabled state
        private DataSource _opacity; //Wpf Source for Name Text label opacity
        private System.Windows.Data.Binding _opacityBinding; //Wpf Binding for Name Text label opacity
        private TextBlock _dateTimeText; //Wpf Textblock object for date and time of video        
        private TextBlock _cameraNameText; //Wpf Textblock object for camera name
        private TextBlock _unitNameText; //Wpf Textblock object for unit name                
        private Rectangle _innerRectangle; //Wpf Rectangle object for selection display
        /// <summary>
        /// Read from the rectangle in the InnerRect setter before any binding replaces them;
        /// Dispose writes these back.
        /// </summary>
        private double _originalInnerThickness; //Original inner rectangle thickness
        private Brush _originalInnerBrush; //Orignial inner rectangle colour brush
        /// <summary>
        /// Last brush passed to UpdateInnerRectangleColour, the rectangle's original brush until
        /// then. It is null while no rectangle is attached, which is why ClearAlarm checks it.
        /// </summary>
        private Brush _currentBrush; //Current brush
        /// <summary>
        /// Last thickness passed to UpdateInnerRectangleThickness, the original until then; alarm
        /// flashes and StopBlinkingHighlight restore the border to it.
        /// </summary>
        private double _currentThickness; //Current border thickness        
        /// <summary>
        /// Last dash array applied through UpdateInnerRectangleDashedArray, applied again when
        /// blinking stops.
        /// </summary>
        private DoubleCollection _currentCollection; //Current StrokeDashArray value
        /// <summary>
        /// Guards _alarmBrush, _alarmThicness, _alarmActive and _timerActive. SetAlarm and
        /// ClearAlarm touch these on the caller's thread while OnTimerTick runs on a thread-pool
        /// thread.
        /// </summary>
        private object _alarmLock = new object();
        private Brush _alarmBrush; //When set the brush to flash
        private double _alarmThicness; //Thickness of the border rectangle
        /// <summary>
        /// True while the last timer tick left the alarm brush and thickness showing; the next tick
        /// restores the normal look and flips this back.
        /// </summary>
        private bool _alarmActive; //Track wether we have flashed the video rectable
        /// <summary>
        /// One brush reused across blinks: StartBlinkingHighlight sets its colour and animates its
        /// opacity. It is created on the constructing thread, so its Dispatcher decides where the
        /// animation work runs.
        /// </summary>
        private SolidColorBrush _animatedBrush = new SolidColorBrush();
        private Timer _timer; // Timer to run alarm flash
        /// <summary>
        /// Checked by OnTimerTick so that a tick already waiting when StopTimer ran does nothing.
        /// </summary>
        private bool _timerActive; //Track if the Timer is active               

        /// <summary>
        /// Starts with every permission flag true and the source in PendingLive, so the first
        /// switch to Live or Trick replays the cached names in UpdateSourceState.
        /// </summary>
        public MediaSession()
        {
            AudioSourceId = -1;
            InnerRect = null;
            StreamingAllowed = true;
            StreamingCapable = true;
            AudioAllowed = true;
            PtzAllowed = true;
            SetPtzAllowed = true;
            Alarm = AlarmType.None;
            TrickPlayState = MediaTrickState.None;
            _sourceState = SourceState.PendingLive;
            Recorder = default(RecorderType);
            ExpectingInfoEvent = true;
            ConnectionUp = true;
            AdminPort = -1;
            // _opacity is one shared source bound to the Opacity of both name TextBlocks; starting
            // at 1 shows them fully until the mouse hovers over either.
            _opacity = new DataSource();
            _opacity.DoublePrecision = 1;
            _opacityBinding = new System.Windows.Data.Binding("DoublePrecision");
            _opacityBinding.Source = _opacity;
        }

        //Background Function Variables----------------------------------------------------------------------
        public string TimeZoneLocation { get; set; }//Unit Time Zone Location
        public bool HasConnected { get; set; } //Whether or not this source has connected
        public bool HideCameraControl { get; set; } //Whether or not to hide the camera control
 
        public int PaneId { get => _paneId; set => _paneId = value; } //Video Pane ID
        public int SourceId //SDK source Id
        {
            get => _sourceId;
            // Forwards the new id to a camera control that is already attached; a control attached
            // later does not get it from this setter.
            set { _sourceId = value; if (CamCtrl != null) { CamCtrl.SetCameraSourceId(_sourceId); } }
        }
        public int AudioSourceId { get; set; } // SDK audio source id and background thread source id

        public int SessionId { get => _sessionId; set => _sessionId = value; }
        public int CamCtrlSessionId { get => _camCtrlSessionId; set => _camCtrlSessionId = value; }
        /// <summary>
        /// Replacing the control first clears the Visibility binding on the old one, then gives the
        /// new one a fresh binding set to Visible. Both steps run synchronously on the control's
        /// own dispatcher.
        /// </summary>
        public CameraControl CamCtrl
        {
            get => _camCtrl;
            set 
            { 
                //Clear old databinding                
                if (_camCtrl != null)
                {
                    InvokeAsNessessary(() => _camCtrl.ClearValue(FrameworkElement.VisibilityProperty), _camCtrl.Dispatcher);
                }

                _camCtrl = value;

                //New camera control setup
                if (_camCtrl != null)
                {
                    InvokeAsNessessary(() => 
                    {
                        _cameraControlVisiblityBinding = new DataBinding("Visibility", FrameworkElement.VisibilityProperty, _camCtrl);
                        _cameraControlVisiblityBinding.Source.Visibility = Visibility.Visible;
                    }, _camCtrl.Dispatcher);                    
                }
            }
        } //SDK camera control associated with this source
        public CCStatus CamCtrlStatus { get => _camCtrlStatus; set => _camCtrlStatus = value; }//Track CameraControl status

        /// <summary>
        /// The old rectangle loses its stroke bindings. For the new one, the current thickness and
        /// brush are read before binding so Dispose can restore them, and the binding sources are
        /// seeded with those same values so the border looks unchanged on attach. The colour,
        /// thickness, alarm and blink code all use the bindings made here, so this must be assigned
        /// before any of them is called.
        /// </summary>
        public Rectangle InnerRect
        {
            get => _innerRectangle;
            set
            {
                //Clear out old Rectangle
                if (_innerRectangle != null)
                {
                    InvokeAsNessessary(() =>
                    {                        
                        _innerRectangle.ClearValue(Shape.StrokeProperty);
                        _innerRectangle.ClearValue(Shape.StrokeThicknessProperty);                        
                    }, _innerRectangle.Dispatcher);
                }

                _innerRectangle = value;

                if (_innerRectangle != null)
                {
                    InvokeAsNessessary(() =>
                    {                       
                        _originalInnerThickness = _innerRectangle.StrokeThickness;                        
                        _originalInnerBrush = _innerRectangle.Stroke;
                        _currentThickness = _originalInnerThickness;
                        _currentBrush = _originalInnerBrush;
                        _innerRectangleThickness = new DataBinding("DoublePrecision", Shape.StrokeThicknessProperty, _innerRectangle);
                        _innerRectangleColour = new DataBinding("Colour", Shape.StrokeProperty, _innerRectangle);
                        _innerRectangleThickness.Source.DoublePrecision = _originalInnerThickness;                        
                        _innerRectangleColour.Source.Colour = _originalInnerBrush;
                    }, _innerRectangle.Dispatcher);
                }
            }
        } //SDK rectangle that indicates selection
        public MediaTrickState TrickPlayState { get; set; }
        public bool StreamingAllowed { get; set; } 
        public bool StreamingCapable { get; set; } 
        public bool IsDomeCamera { get; set; }
        public bool AudioAllowed { get; set; }
        /// <summary>
        /// Stored even with no audio control attached. Once the control exists, the value also
        /// drives its IsEnabled, while its visibility is set only when the control is attached.
        /// </summary>
        public bool AudioEnabled
        {
            get => _audioEnabled;
            set
            {
                _audioEnabled = value;
                if (_audioEnabledBinding != null)
                {
                    _audioEnabledBinding.Source.Boolean = _audioEnabled;
                }
            }
        }
        public bool PtzAllowed { get; set; }
        public bool SetPtzAllowed { get; set; }

        public Grid PaneGrid { get; set; }
        /// <summary>
        /// Write-only. The previous TextBlock has its text, visibility and opacity bindings cleared
        /// and its hover handlers removed, so it no longer affects the shared opacity. The new one
        /// gets fresh bindings, starts Visible and joins the hover fade. A name given to
        /// UpdateUnitName before this is set is not shown until UpdateSourceState replays it.
        /// </summary>
        public TextBlock UnitName
        {
            set
            {
                if (_unitNameText != null)
                {
                    InvokeAsNessessary(() =>
                    {                        
                        this._unitNameText.ClearValue(TextBlock.TextProperty);
                        this._unitNameText.ClearValue(FrameworkElement.VisibilityProperty);
                        this._unitNameText.ClearValue(UIElement.OpacityProperty);
                        this._unitNameText.MouseEnter -= OnTextMouseEnter;
                        this._unitNameText.MouseLeave -= OnTextMouseLeave;
                    }, _unitNameText.Dispatcher);                    
                }

                _unitNameText = value;

                if (_unitNameText != null)
                {
                    InvokeAsNessessary(() =>
                    {
                        _unitNameDataBinding = new DataBinding("Text", TextBlock.TextProperty, _unitNameText);
                        _unitNameVisiblityBinding = new DataBinding("Visibility", FrameworkElement.VisibilityProperty, _unitNameText);
                        _unitNameVisiblityBinding.Source.Visibility = Visibility.Visible;
                        _unitNameText.MouseEnter += OnTextMouseEnter;
                        _unitNameText.MouseLeave += OnTextMouseLeave;
                        _unitNameText.SetBinding(UIElement.OpacityProperty, _opacityBinding);
                    }, _unitNameText.Dispatcher);
                }
            }
        } //Unit Name Textbox object
        /// <summary>
        /// Same detach-then-bind sequence as UnitName, applied to the camera name TextBlock.
        /// </summary>
        public TextBlock CameraName
        {
            set
            {
                //Clear out old TextBlock
                if (_cameraNameText != null)
                {
                    InvokeAsNessessary(() =>
                    {
                        this._cameraNameText.ClearValue(TextBlock.TextProperty);
                        this._cameraNameText.ClearValue(FrameworkElement.VisibilityProperty);
                        this._cameraNameText.ClearValue(UIElement.OpacityProperty);
                        this._cameraNameText.MouseEnter -= OnTextMouseEnter;
                        this._cameraNameText.MouseLeave -= OnTextMouseLeave;
                    }, _cameraNameText.Dispatcher);
                }

                _cameraNameText = value;

                if (_cameraNameText != null)
                {
                    InvokeAsNessessary(() =>
                    {
                        _cameraNameDataBinding = new DataBinding("Text", TextBlock.TextProperty, _cameraNameText);
                        _cameraNameVisiblityBinding = new DataBinding("Visibility", FrameworkElement.VisibilityProperty, _cameraNameText);
                        _cameraNameVisiblityBinding.Source.Visibility = Visibility.Visible;
                        _cameraNameText.MouseEnter += OnTextMouseEnter;
                        _cameraNameText.MouseLeave += OnTextMouseLeave;
                        _cameraNameText.SetBinding(UIElement.OpacityProperty, _opacityBinding);
                    }, _cameraNameText.Dispatcher);
                }
            }
        } //Camera Name Textbox object
        /// <summary>
        /// Unlike the name TextBlocks, this one takes no opacity binding or hover handlers, so it
        /// stays visible while the names fade.
        /// </summary>
        public TextBlock DateTimeText
        {
            set
            {
                if (_dateTimeText != null)
                {
                    InvokeAsNessessary(() =>
                    {
                        this._dateTimeText.ClearValue(TextBlock.TextProperty);
                        this._dateTimeText.ClearValue(FrameworkElement.VisibilityProperty);
                    }, _dateTimeText.Dispatcher);
                }

                _dateTimeText = value;

                if (_dateTimeText != null)
                {
                    InvokeAsNessessary(() =>
                    {
                        _dateTimeDataBinding = new DataBinding("Text", TextBlock.TextProperty, _dateTimeText);
                        _dateTimeVisiblityBinding = new DataBinding("Visibility", FrameworkElement.VisibilityProperty, _dateTimeText);
                        _dateTimeVisiblityBinding.Source.Visibility = Visibility.Visible;
                    }, _dateTimeText.Dispatcher);
                }
            }
        } //Date/Time Textbox object
        /// <summary>
        /// The new control's visibility comes from the AudioEnabled value at attach time: Visible
        /// if true, otherwise Hidden, so the icon keeps its layout space. Its IsEnabled follows
        /// AudioEnabled from then on.
        /// </summary>
        public AudioPlayIcon AudioControl
        {
            get => _audioControl;          
            set
            {
                //Clear old audio control
                if (_audioControl != null)
                {
                    InvokeAsNessessary(() => 
                    {
                        this._audioControl.ClearValue(FrameworkElement.VisibilityProperty);
                        this._audioControl.ClearValue(UIElement.IsEnabledProperty);
                    }, _audioControl.Dispatcher);
                }

                _audioControl = value;

                if (_audioControl != null)
                {
                    InvokeAsNessessary(() =>
                    {
                    _audioControlVisiblityBinding = new DataBinding("Visibility", FrameworkElement.VisibilityProperty, _audioControl);
                    _audioEnabledBinding = new DataBinding("Boolean", UIElement.IsEnabledProperty, _audioControl);
                        _audioControlVisiblityBinding.Source.Visibility = _audioEnabled ? Visibility.Visible : Visibility.Hidden;
                        _audioEnabledBinding.Source.Boolean = _audioEnabled;
                    }, _audioControl.Dispatcher);
                }
            }
        } //Audio on/off icon control
        /// <summary>
        /// Runs the action on the given dispatcher: inline when already on that thread, otherwise
        /// through a blocking Invoke, so the setters above return only after their bindings exist.
        /// Dispatcher.CurrentDispatcher creates a dispatcher for a thread that has none, and that
        /// dispatcher never equals the element's. Nothing runs when either argument is null.
        /// </summary>
        private static void InvokeAsNessessary(Action action, Dispatcher dispatcher)
        {
            if (action != null && dispatcher != null)
            {
                if (Dispatcher.CurrentDispatcher != dispatcher)
                {
                    dispatcher.Invoke(action, System.Windows.Threading.DispatcherPriority.Normal);
                }
                else
                {
                    action?.Invoke();
                }
            }
        }
        

        public AlarmType Alarm { get; set; } //If there is an alarm that needs ack        
        public string StreamUrl { get; set; } //Streaming rtsp url associated with this source (PTZ only)
        public string AudioStreamUrl { get; set; } //Associated audio stream
        public bool ExpectingInfoEvent { get; set; } //Expecting an audio info event
        public RecorderType Recorder { get; set; }      
        public bool ConnectionUp { get; set; }                     
        public int AdminPort { get; set; }

        //State of streaming PTZ source(Only for C1 and up)
        public CameraAction OldPan { get; set; }
        public CameraAction OldTilt { get; set; }
        public int OldPanSpeed { get; set; }
        public int OldTiltSpeed { get; set; }

        /// <summary>
        /// Records the new state. Only on a move from PendingLive or PendingTrick into Live or
        /// Trick does it push the cached camera and unit names through the bindings again. This
        /// covers names that arrived before their TextBlocks were attached, when the Update methods
        /// could only cache them. Repeating the current state does nothing.
        /// </summary>
        public void UpdateSourceState(SourceState state)
        {
            if (state != _sourceState)
            {
                if ((state == SourceState.Live || state == SourceState.Trick) &&
                    (_sourceState == SourceState.PendingLive || _sourceState == SourceState.PendingTrick)) // We hit live so flush date/time and unit/camera names
                {
                    _sourceState = state;
                    UpdateCameraName(_cameraName);
                    UpdateUnitName(_unitName);
                }
                else
                {
                    _sourceState = state;
                }
            }
        }
        /// <summary>
        /// Only a change in the dateTime string updates anything, so a new incomingPerSecond with
        /// an unchanged timestamp is dropped. The shown text puts the rate first, then one space,
        /// then the time: rate "300" and time "T" give "300 T".
        /// </summary>
        public void UpdateDateTime(string dateTime, string incomingPerSecond)
        {
            if (!String.Equals(dateTime, _dateTimeString))
            {
                _dateTimeString = dateTime;
                _incomingPerSecondString = incomingPerSecond;
                if (_dateTimeDataBinding != null)
                {
                    _dateTimeDataBinding.Source.Text = _incomingPerSecondString + " " + dateTime;
                }
            }           
        } //Update DateTimeText
        /// <summary>
        /// Caches the name even with no TextBlock attached, so UpdateSourceState can replay it
        /// later.
        /// </summary>
        public void UpdateCameraName(string cameraName)
        {            
            if (_cameraNameDataBinding != null)
            {
                _cameraNameDataBinding.Source.Text = cameraName;
            }

            _cameraName = cameraName;
        } //Update CameraNameText
        /// <summary>
        /// Same caching as UpdateCameraName, for the unit name.
        /// </summary>
        public void UpdateUnitName(string unitName)
        {            
            if (_unitNameDataBinding != null)
            {
                _unitNameDataBinding.Source.Text = unitName;
            }

            _unitName = unitName;
        } //UdateUnitNameText
        /// <summary>
        /// Records the brush as the normal border colour that alarms and blinking return to.
        /// Expects InnerRect to have been assigned, since that setter creates the binding.
        /// </summary>
        public void UpdateInnerRectangleColour(Brush colour)
        {
            _innerRectangleColour.Source.Colour = colour;
            _currentBrush = colour;
        } //Update InnerRectangleColour
        /// <summary>
        /// Records the normal thickness restored after each alarm flash and blink. Expects
        /// InnerRect to have been assigned.
        /// </summary>
        public void UpdateInnerRectangleThickness(double thickness)
        {
            _innerRectangleThickness.Source.DoublePrecision = thickness;
            _currentThickness = thickness;
        } //Update InnerRetangleThickness 
        /// <summary>
        /// Applies and records the dash array only when it differs by Equals from the last one. A
        /// null on either side always passes, so a null array is applied every time.
        /// </summary>
        public void UpdateInnerRectangleDashedArray(DoubleCollection collection)
        {
            if (_currentCollection == null || collection == null || !_currentCollection.Equals(collection)) 
            {
                _currentCollection = collection;
                SetInnerStrokeDashedArray(collection);
            }
        }            
        /// <summary>
        /// Like the other visibility updates below, this is silently ignored until the matching
        /// element has been attached and its binding created.
        /// </summary>
        public void UpdateCameraNameVisibility(Visibility visibility)
        {            
            if (_cameraNameVisiblityBinding != null)
            {
                _cameraNameVisiblityBinding.Source.Visibility = visibility;                
            }
        } //Update CameraName Label visibility
        public void UpdateUnitNameVisibility(Visibility visibility)
        {
            if (_unitNameVisiblityBinding != null)
            {
                _unitNameVisiblityBinding.Source.Visibility = visibility;
            }
        } //Update UnitName Label visibility

        public void UpdateCameraControlVisibility(Visibility visibility)
        {
            if (_cameraControlVisiblityBinding != null)
            {
                _cameraControlVisiblityBinding.Source.Visibility = visibility;
            }
        }//Update CameraControl visibility

        public void UpdateAudioControlVisibility(Visibility visibility)
        {
            if (_audioControlVisiblityBinding != null)
            {
                _audioControlVisiblityBinding.Source.Visibility = visibility;
            }
        }//Update AudioControl visibility

        public void UpdateDateTimeVisibilty(Visibility visibility)
        {
            if (_dateTimeVisiblityBinding != null)
            {
                _dateTimeVisiblityBinding.Source.Visibility = visibility;
            }
        }//Update DateTimeText visibilty

        /// <summary>
        /// Restores full opacity only when the pointer is over neither name, so moving from one
        /// name to the other keeps both hidden.
        /// </summary>
        private void OnTextMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!IsMouseOverText())
            {                
                _opacity.DoublePrecision = 1;
            }
        }

        /// <summary>
        /// Hovering either name hides both, because they share one opacity source.
        /// </summary>
        private void OnTextMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (IsMouseOverText())
            {                
                _opacity.DoublePrecision = 0;
            }
        }

        private bool IsMouseOverText()
        {
            return _cameraNameText?.IsMouseOver == true || _unitNameText?.IsMouseOver == true;
        }
        //Clear the source state back to default values       
        public void Dispose()
        {            
            // Suppressing finalization follows the standard dispose pattern; cleanup happens only
            // through this call.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // The timer is disposed first so that no further ticks are scheduled to write to the
            // border after its bindings are cleared.
            if (disposing)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }

                // Visibility is cleared here and again by the CamCtrl setter when it is set to
                // null; the control is disposed in between.
                if (CamCtrl != null)
                {                    
                    ClearValue(_camCtrl, FrameworkElement.VisibilityProperty);
                    CamCtrl.Dispose();
                    CamCtrl = null;
                }

                if (_audioControl != null)
                {                   
                    ClearValue(_audioControl, FrameworkElement.VisibilityProperty);
                    ClearValue(_audioControl, FrameworkElement.IsEnabledProperty);
                }

                if (_dateTimeText != null)
                {
                    ClearValue(_dateTimeText, TextBlock.TextProperty);
                    ClearValue(_dateTimeText, FrameworkElement.VisibilityProperty);
                }

                if (_cameraNameText != null)
                {                    
                    ClearValue(this._cameraNameText, TextBlock.TextProperty);
                    ClearValue(this._cameraNameText, FrameworkElement.VisibilityProperty);
                    ClearValue(this._cameraNameText, UIElement.OpacityProperty);
                    this._cameraNameText.MouseEnter -= OnTextMouseEnter;
                    this._cameraNameText.MouseLeave -= OnTextMouseLeave;
                }

                if (_unitNameText != null)
                {                    
                    ClearValue(this._unitNameText, TextBlock.TextProperty);
                    ClearValue(this._unitNameText, FrameworkElement.VisibilityProperty);
                    ClearValue(this._unitNameText, UIElement.OpacityProperty);
                    this._unitNameText.MouseEnter -= OnTextMouseEnter;
                    this._unitNameText.MouseLeave -= OnTextMouseLeave;
                }                

                // Clearing the stroke bindings would leave the rectangle at its default values, so
                // the thickness and brush captured in the InnerRect setter are written back
                // afterwards.
                if (_innerRectangle != null)
                {                                        
                    ClearValue(this._innerRectangle, Shape.StrokeThicknessProperty);
                    ClearValue(this._innerRectangle, Shape.StrokeProperty);

                    // Off the UI thread the restore is queued with BeginInvoke and may run after
                    // Dispose returns, whereas the ClearValue calls above block.
                    if (_innerRectangle.Dispatcher != Dispatcher.CurrentDispatcher)
                    {
                        _innerRectangle.Dispatcher.BeginInvoke((Action)(() => 
                        {
                            this._innerRectangle.StrokeThickness = _originalInnerThickness;
                            this._innerRectangle.Stroke = _originalInnerBrush;
                        }));
                    }
                    else
                    {
                        this._innerRectangle.StrokeThickness = _originalInnerThickness;
                        this._innerRectangle.Stroke = _originalInnerBrush;
                    }
                }
            }
        }        

        /// <summary>
        /// Animates the opacity of _animatedBrush from 1 to 0 and back, and makes that brush the
        /// border colour. With a positive interval, each fade lasts 2/interval seconds, a full
        /// cycle lasts 4/interval, and the animation runs for interval seconds in total. Interval 4
        /// gives four one-second blinks; interval 2 gives one two-second blink. After that,
        /// Completed calls StopBlinkingHighlight. With zero or a negative interval it repeats until
        /// StopBlinkingHighlight is called.
        /// </summary>
        public void StartBlinkingHighlight(Color color, int interval)
        {
            StopBlinkingHighlight(); // stop it first since color or interval may have changed
            if (_animatedBrush == null)
            {
                return;
            }
            // The work is built as one action so it can be queued to the brush's dispatcher when
            // called from another thread. Nothing happens if no rectangle is attached when the
            // action runs.
            Action startBlinking = new Action(() =>
            {
                if (_innerRectangle != null)
                {                    
                    var opacityAnimation = new Animation.DoubleAnimation
                    {
                        From = 1,
                        To = 0,
                        AutoReverse = true
                    };

                    if (interval > 0)
                    {
                        double duration = 2D / interval;
                        opacityAnimation.RepeatBehavior = new Animation.RepeatBehavior(TimeSpan.FromSeconds(interval));
                        opacityAnimation.Duration = TimeSpan.FromSeconds(duration);
                    }
                    else
                    {
                        opacityAnimation.RepeatBehavior = Animation.RepeatBehavior.Forever;
                    }

                    opacityAnimation.Completed += OnAnimationCompleted;
                    _animatedBrush.Color = color;
                    _animatedBrush.BeginAnimation(Brush.OpacityProperty, opacityAnimation);
                    this._innerRectangleColour.Source.Colour = _animatedBrush;
                }
            });

            if (Dispatcher.CurrentDispatcher != _animatedBrush.Dispatcher)
            {
                _animatedBrush.Dispatcher.BeginInvoke(startBlinking);
            }
            else
            {
                startBlinking();
            }
        }
        
        /// <summary>
        /// The thickness is set after the restart, so it overrides the _currentThickness that
        /// StopBlinkingHighlight has just restored.
        /// </summary>
        public void StartBlinkingHighlight(Color color, int interval, double thickness)
        {
            StartBlinkingHighlight(color, interval);
            this._innerRectangleThickness.Source.DoublePrecision = thickness;
        }
        
        /// <summary>
        /// Resets the brush's Color and returns the border to the recorded _currentThickness,
        /// _currentBrush and _currentCollection. The Color reset may be queued to the brush's
        /// dispatcher, but the border restore runs at once on the calling thread.
        /// </summary>
        public void StopBlinkingHighlight()
        {
            if (_animatedBrush == null)
            {
                return;
            }
            Action stopBlinking = new Action(() =>
            {
                _animatedBrush.ClearValue(SolidColorBrush.ColorProperty);
                _animatedBrush.BeginAnimation(Brush.OpacityProperty, null);
            });

            if (Dispatcher.CurrentDispatcher != _animatedBrush.Dispatcher)
            {
                _animatedBrush.Dispatcher.BeginInvoke(stopBlinking);
            }
            else
            {
                stopBlinking();
            }

            this._innerRectangleThickness.Source.DoublePrecision = _currentThickness;
            _innerRectangleColour.Source.Colour = _currentBrush;
            SetInnerStrokeDashedArray(_currentCollection);
        }

        /// <summary>
        /// Fires when a time-limited blink ends; a blink that repeats forever never reaches here.
        /// A blink already stopped no longer shows its brush, and then the border is left as is.
        /// </summary>
        private void OnAnimationCompleted(object sender, EventArgs e)
        {
            if (_innerRectangleColour.Source.Colour == _animatedBrush)
            {
                StopBlinkingHighlight();
            }
        }

        /// <summary>
        /// Both short overloads end in SetAlarm(colour, thickness), with red and 2 as the defaults.
        /// </summary>
        public void SetAlarm()
        {
            SetAlarm(Brushes.Red);
        }

        public void SetAlarm(Brush colour)
        {
            SetAlarm(colour, 2);
        }

        /// <summary>
        /// Stores the alarm look under the lock, then starts or restarts the one-second flash.
        /// Calling it again while flashing swaps the look and triggers an immediate tick, which
        /// toggles from whatever state the border is in.
        /// </summary>
        public void SetAlarm(Brush colour, double thickness)
        {
            lock(_alarmLock)
            {
                if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceVerbose)
                {
                    MediaPipelineTrace.WriteLineVerbose("Set Alarm on pane " + PaneId + " to color " + colour.ToString(CultureInfo.CurrentCulture) + " Thickness " + thickness);
                }
                _alarmBrush = colour;
                _alarmThicness = thickness;           
            }
            StartTimer();
        }

        /// <summary>
        /// Stops the timer before taking the lock. Then, if the last tick left the alarm look
        /// showing, it puts back the recorded normal brush (when one exists) and thickness.
        /// </summary>
        public void ClearAlarm()
        {
            if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceVerbose)
            {
                MediaPipelineTrace.WriteLineVerbose("Clear Alarm on pane " + PaneId);
            }
            StopTimer();
            lock(_alarmLock)
            {
                // IP encoder causes the blinking rectangle sometimes not to revert back to the normal selection color. we need to explicitly reset this
                // after clearing the alarm state.
                if (_alarmActive)
                {
                    if (_currentBrush != null)
                        _innerRectangleColour.Source.Colour = _currentBrush;
                    _innerRectangleThickness.Source.DoublePrecision = _currentThickness;
                }

                // Resets to a transparent brush and 0.5 and marks the alarm look as off, so the
                // next SetAlarm begins by showing the alarm look.
                _alarmBrush = Brushes.Transparent;
                _alarmThicness = 0.5;
                _alarmActive = false;
            }            
        }

        /// <summary>
        /// The first use creates a System.Threading.Timer that ticks at once and then every 1000 ms
        /// on a thread-pool thread. Later calls reuse it through Change with the same timing.
        /// </summary>
        private void StartTimer()
        {
            lock (_alarmLock)
            {
                if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceVerbose)
                {
                    MediaPipelineTrace.WriteLineVerbose("Start alarm timer");
                }

                _timerActive = true;

                if (_timer == null)
                {
                    _timer = new Timer(OnTimerTick, null, 000, 1000);
                }
                else
                {
                    _timer.Change(000, 1000);
                }
            }
        }

        /// <summary>
        /// Alternates each second between the alarm look (_alarmBrush and _alarmThicness) and the
        /// recorded normal brush and thickness. With the defaults, the border is red and 2 thick
        /// for one second, then normal for the next.
        /// </summary>
        private void OnTimerTick(Object state)
        {
            lock (_alarmLock)
            {
                if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceVerbose)
                {
                    MediaPipelineTrace.WriteLineVerbose("Alarm Flash: " + _alarmActive);
                }

                if (_timerActive)
                {
                    if (_alarmActive)
                    {                        
                        _innerRectangleColour.Source.Colour = _currentBrush;
                        _innerRectangleThickness.Source.DoublePrecision = _currentThickness;
                    }
                    else
                    {                       
                        _innerRectangleColour.Source.Colour = _alarmBrush;
                        _innerRectangleThickness.Source.DoublePrecision = _alarmThicness;
                    }                    
                    _alarmActive = !_alarmActive;
                }
            }
        }

        /// <summary>
        /// Change(-1, -1) suspends the timer without disposing it, so StartTimer can reuse it.
        /// Clearing _timerActive makes any tick already waiting on the lock a no-op.
        /// </summary>
        private void StopTimer()
        {
            lock (_alarmLock)
            {
                if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceVerbose)
                {
                    MediaPipelineTrace.WriteLineVerbose("Stop alarm timer");
                }

                _timerActive = false;
                
                if (_timer != null)
                {
                    _timer.Change(-1, -1);
                }                
            }
        }

        /// <summary>
        /// Sets the dash array on the rectangle's thread, queued with BeginInvoke when called from
        /// another thread. Exceptions on either path are caught and dropped, and with no rectangle
        /// nothing changes.
        /// </summary>
        private void SetInnerStrokeDashedArray(DoubleCollection collection)
        {
            try
            {
                if (_innerRectangle != null)
                {
                    if (_innerRectangle.Dispatcher != Dispatcher.CurrentDispatcher)
                    {
                        _innerRectangle.Dispatcher.BeginInvoke((Action)(() => 
                        {
                            try
                            {
                                this._innerRectangle.StrokeDashArray = collection;                                
                            }
                            catch (Exception)
                            {
                                //Ignore Exception
                            }
                        }));
                    }
                    else
                    {
                        this._innerRectangle.StrokeDashArray = collection;                        
                    }
                }
            }
            catch (Exception)
            {
                //Ignore exception
            }
        }

        /// <summary>
        /// Clears a dependency property on the element's own thread, either inline or through a
        /// blocking Invoke; a null element is ignored.
        /// </summary>
        private static void ClearValue(UIElement element, DependencyProperty dp)
        {
            if (element != null)
            {
                if (Dispatcher.CurrentDispatcher == element.Dispatcher)
                {
                    element.ClearValue(dp);
                    return;
                }
                
                element.Dispatcher.Invoke(() => element.ClearValue(dp));
            }
        }
    }
}

/*
 * Hosts a media surface and a trick-play bar, and keeps one MediaSession per pane in _sessionList,
 * keyed by pane id and guarded by _sessionLock, so callers can start, update and clear video pane
 * by pane. The pipeline and the VideoEdge manager report back by source id; GetPaneIdsFromSourceId
 * maps each callback to the panes showing that source, where it becomes overlay updates and public
 * events. Trick play is tracked in two lists: _selectedForTrickPlay holds the pane ids an operator
 * picked, and _inTrickPlay holds the source ids handed to the pipeline as a group, which
 * SetTrickPlaySelection builds on the first Play. Camera commands for dome cameras on network
 * video recorders go to the VideoEdge manager, and all other camera commands go to the pipeline. A
 * layout is set with SetVideoLayout before media is rendered into panes, and Dispose clears every
 * pane before it unhooks the pipeline and releases the media control.
 */
#pragma warning disable 1591

namespace DorraRa.MediaPipeline
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Shapes;
    using System.Reflection;
    
    using CalraNia.Sdk.ControlsLib.Common;
    using CalraNia.Sdk.ControlsLib.UserControls;
    using CalraNia.Sdk.ControlsLib.Controls;
    using CalraNia.Sdk.ControlsLib.Implement;
    using CalraNia.Sdk.ControlsLib.Icons;
    using log4net;
    using log4net.Config;
	using CalraNia.Sdk.ControlsLib.Schema;
    using System.Xml.Serialization;
    using CalraNia.Sdk.ControlsLib.Overlay;

    using Pipeline;
    using CameraFeatureList = Pipeline.CameraFeatureList;

	/// <summary>
    /// MediaManagerUserControl of media renderer pipeline.
    /// </summary>
    /// Purpose : Renders media per paneID and shows the video frames in that paneID
    public  partial class MediaManagerUserControl : UserControl, IDisposable
    {

		#region Declarations

		/// <summary>
		/// Milliseconds that BeginSession waits for _nextSessionLock; if the lock is not taken in
		/// time, BeginSession returns -1 and builds no session.
		/// </summary>
		private const int _lockTimeout = 500;

		/// <summary>
		/// Empty dash array, which gives a solid border; HighlightVideoPane uses it for every
		/// border except the selected-for-trick-play one.
		/// </summary>
		private DoubleCollection _solidCollection;
		/// <summary>
		/// Dash pattern of 3 units drawn and 1 unit gap, used only for the yellow border of a pane
		/// selected for trick play but not yet playing.
		/// </summary>
		private DoubleCollection _dashedCollection;
		/// <summary>
		/// Counter for session ids; it starts at 0, so the first session gets id 0, and it is only
		/// read and incremented under _nextSessionLock.
		/// </summary>
		private int _nextSessionId;
		private object _nextSessionLock;
		/// <summary>
		/// One entry per pane id. Several panes may hold sessions with the same SourceId when they
		/// show the same stream, which is why IsSourceUsed counts matches before any stream is
		/// stopped.
		/// </summary>
		private volatile Dictionary<int, MediaSession> _sessionList;
		private object _inTrickPlayLock;
		/// <summary>
		/// Source ids, not pane ids, that form the pipeline's current trick-play group; audio
		/// source ids join it when the audio pane is selected.
		/// </summary>
		private volatile List<int> _inTrickPlay;
		/// <summary>
		/// Pane ids picked for trick play; SetTrickPlaySelection turns these into source ids in
		/// _inTrickPlay.
		/// </summary>
		private volatile List<int> _selectedForTrickPlay;
		/// <summary>
		/// Copy of _selectedForTrickPlay taken by HideVideo, because the reset there empties the
		/// selection; RestoreVideo highlights these panes again and then empties this list.
		/// </summary>
		private List<int> _selectedForTrickPlayBackup;
		private bool _isVideoHidingEnabled;
		private bool _isStreamingControl;
		private bool _isGridOverlay;
		private bool _isDomeOverlay;
		private bool _isNameOverlay;
		private bool _isUtcOverlay;
		private bool _isTextBorderActive;
		/// <summary>
		/// Pane whose live audio is playing; -1 means no pane plays audio, and at most one pane
		/// plays audio at a time.
		/// </summary>
		private int _currentAudioPaneId;
		/// <summary>
		/// True while no trick-play group is built; the next Play, PlayFrom or trick-play action
		/// builds the group from the selection and sets this to false.
		/// </summary>
		private bool _startTrickPlay;
		/// <summary>
		/// Set by OnLoaded and cleared by OnUnloaded; window restore and the video-hiding setter
		/// use it to decide whether video should be shown.
		/// </summary>
		private bool _isLoaded;
		private TrickPlayAction _lastTrickPlayAction;
		private int _lastTrickPlaySpeed;
		/// <summary>
		/// Reused for every date/time callback to read the SourceList XML sent by the pipeline.
		/// </summary>
		private XmlSerializer _sourceListSerializer;
		/// <summary>
		/// Kept so CleanupTrickPlayControl can detach the same delegate that SetSliderHandler
		/// attached.
		/// </summary>
		private EventHandler<TrickPlayEventArgs> sliderHandler;
		private ILog _logger;
		/// <summary>
		/// Handles camera control for dome cameras on network video recorders; other recorders go
		/// through PipelineInstance.
		/// </summary>
		private VideoEdgeDeviceManager _veInstance;
		/// <summary>
		/// Null when the media control is missing; most public methods check for null before they
		/// call it.
		/// </summary>
		private PipelineManager PipelineInstance;
		private object _sessionLock;
		private object _stopLock;
		private object _audioStatusLock;
		/// <summary>
		/// Null until the first audio hardware notification arrives; AudioConnectionStatus then
		/// falls back to the pipeline's availability flag.
		/// </summary>
		private AudioConnectionState _audioConnectionState;

		/// <summary>
		/// The MediaPipelineErrorEvent will fire all the error events from the media MediaPipelineErrorEvent
		/// </summary>
		public event EventHandler<MediaPipelineEventArgs> CameraControlSessionEvent;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCameraControlSession(MediaPipelineEventArgs e)
		{
			// The delegate is copied to a local first, so a subscriber removed on another thread
			// between the null check and the call cannot cause a null invocation.
			EventHandler<MediaPipelineEventArgs> handler = CameraControlSessionEvent;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The MediaPipelineErrorEvent will fire all the error events from the media MediaPipelineErrorEvent
		/// </summary>
		public event EventHandler<MediaPipelineEventArgs> MediaPipelineErrorEvent;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMediaPipelineError(MediaPipelineEventArgs e)
		{
			// Raises the error event and marks the arguments handled only when at least one
			// subscriber exists; OnAudioNotificationEvent reads Handled to record whether anyone
			// was told.
			EventHandler<MediaPipelineEventArgs> handler = MediaPipelineErrorEvent;
			if (handler != null)
			{
				handler(this, e);
				// Set after the subscribers return, so whatever a handler does to Handled, the
				// value is true when there was a subscriber.
				e.Handled = true;
			}
		}

		/// <summary>
		/// The MediaPipelineAudioEvent will fire up/down events for a pane audio
		/// </summary>
		public event EventHandler<MediaPipelineEventArgs> MediaPipelineAudioEvent;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMediaPipelineAudio(MediaPipelineEventArgs e)
		{
			// Raised by ProcessAudioControlEvent with Result true when a pane's audio starts and
			// false when it stops.
			EventHandler<MediaPipelineEventArgs> handler = MediaPipelineAudioEvent;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The TrickPlayStateChangeEvent is fired when a new state has happened for a TrickPlayControl
		/// </summary>
		public event EventHandler<TrickPlayEventArgs> TrickPlayStateChangeEvent;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnTrickPlayStateChanged(TrickPlayEventArgs e)
		{
			// Raised by OnTrickPlayEvent when the first Play builds a group and when Stop ends an
			// active group.
			EventHandler<TrickPlayEventArgs> handler = TrickPlayStateChangeEvent;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The OnFileTransfer will fire up/down events for a file transfer
		/// </summary>
		public event EventHandler<MediaTransferEventArgs> OnFileTransfer;

		/// <summary>
		/// The OnFileDecompressProgress will fire progress events for a file decompression
		/// </summary>
		public event EventHandler<FileDecompressEventArgs> OnFileDecompressProgress;

		/// <summary>
		/// The OnSessionStateChange will fire state change events for a media session
		/// </summary>
		public event EventHandler<MediaSessionStateChangeEventArgs> OnSessionStateChange;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMediaSessionStateChange(MediaSessionStateChangeEventArgs e)
		{
			// Raised once for each pane of a source, before that pane's session is updated for the
			// new state.
			EventHandler<MediaSessionStateChangeEventArgs> handler = OnSessionStateChange;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The MediaPaneConnectionUp will fire up events for a all panes subscribed to a source
		/// </summary>
		public event EventHandler<MediaPipelineEventArgs> MediaPaneConnectionUp;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMediaConnectionUp(MediaPipelineEventArgs e)
		{
			// Raised once for each pane sharing the source, even when that pane has no session.
			EventHandler<MediaPipelineEventArgs> handler = MediaPaneConnectionUp;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The MediaPaneConnectionDown will fire down events for a all panes subscribed to a source
		/// </summary>
		public event EventHandler<MediaPipelineEventArgs> MediaPaneConnectionDown;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMediaConnectionDown(MediaPipelineEventArgs e)
		{
			// Raised once for each pane sharing the source, after any dome camera-control session
			// on it has ended.
			EventHandler<MediaPipelineEventArgs> handler = MediaPaneConnectionDown;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// The MediaSourceInitialConnectFailed will fire when a source fails on its initial connection
		/// </summary>
		public event EventHandler<MediaSourceInitialConnectFailedEventArgs> MediaSourceInitialConnectFailed;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnMediaSourceFailedOnInitialConnect(MediaSourceInitialConnectFailedEventArgs e)
		{
			// Carries the source id and the pipeline error code, not a pane id, because the source
			// may not be mapped to a pane yet.
			EventHandler<MediaSourceInitialConnectFailedEventArgs> handler = MediaSourceInitialConnectFailed;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public MediaManagerUserControl()
		{
			// Brushes and lists are built before InitializeComponent and before the design-mode
			// check, so they exist even in the designer.
			_solidCollection = new DoubleCollection();
			_dashedCollection = new DoubleCollection( new double[] { 3.0, 1.0 } );

			this._nextSessionLock = new object();

			this._inTrickPlay = new List<int>();
			this._selectedForTrickPlay = new List<int>();
			this._selectedForTrickPlayBackup = new List<int>();
			// Builds the XAML tree so _grid, _media and _trickPlay exist before anything below
			// touches them.
			this.InitializeComponent();
			// In the designer the constructor stops here, so locks, logger, session list and
			// pipeline stay null and no handlers are wired.
			if (DesignerProperties.GetIsInDesignMode(this))
			{
				return;
			}

			this._sessionLock = new object();
			this._stopLock = new object();
			this._inTrickPlayLock = new object();
			this._audioStatusLock = new object();

			// Configures log4net once per process before the logger is fetched, so the logger
			// picks up the file-based settings.
			InitializeLogger();
			this._logger = LogManager.GetLogger(typeof(MediaManagerUserControl).FullName);

			if (_grid.Name.Length < 0)
			{
				return;
			}

			// Created before InitializeEventHandlers, because pipeline callbacks read the session
			// list as soon as they are wired.
			this._sessionList = new Dictionary<int, MediaSession>();

			// Built once for the SourceList type and reused by ProcessDateTimeEvent for every
			// timestamp callback.
			this._sourceListSerializer = new XmlSerializer(typeof(SourceList));
			this._veInstance = new VideoEdgeDeviceManager();
			// The pipeline manager belongs to the media control; when the media control is
			// missing, every pipeline-dependent call below is skipped.
			this.PipelineInstance = this._media != null ? this._media.GetPipelineManager() : null;

			// Wired after PipelineInstance is assigned, because pipeline events are only
			// subscribed when the instance is not null.
			this.InitializeEventHandlers();

			if(this.PipelineInstance != null)
			{
				// Video hiding starts off at the pipeline, matching _isVideoHidingEnabled, which
				// defaults to false.
				this.PipelineInstance.DisableVideoHiding();
				// The trick-play bar drives the same pipeline manager, so bar actions and this
				// control's calls act on one pipeline.
				this._trickPlay.PipelineInstance = this.PipelineInstance;
			}

			// AutomaticVideoHiding lets OnLoaded and OnUnloaded restore and hide video by
			// themselves.
			this.AutomaticVideoHiding = true;
			this._isStreamingControl = true;
			this._isGridOverlay = true;
			this._isNameOverlay = true;
			this._isDomeOverlay = true;
			this._startTrickPlay = true;
			// -1 marks that no pane is playing live audio yet.
			this._currentAudioPaneId = -1;

			// Keeps keyboard focus on the grid after load; a Win32Exception from Keyboard.Focus is
			// ignored so a focus failure does not break loading.
			this.Loaded += delegate(object loadedSender, RoutedEventArgs loadedArgs)
			{
				try
				{
					Keyboard.Focus((IInputElement)_grid);
				}
				catch (Win32Exception)
				{
				}
			};

			// Lets digit keys through to other handlers and swallows every other key, then pulls
			// focus back to the grid. Top-row digits D0–D9 always pass; keypad digits pass only
			// while NumLock is on. Example: Tab is marked handled and refocuses the grid, and
			// NumPad5 with NumLock off is handled the same way.
			this.KeyDown += delegate( object sender, KeyEventArgs e )
			{
				Key[] normalKeys = new[]{Key.D0, Key.D1, Key.D2, Key.D3, Key.D4, Key.D5, Key.D6, Key.D7, Key.D8, Key.D9};
				Key[] numKeys = new[]{Key.NumPad0, Key.NumPad1, Key.NumPad2, Key.NumPad3, Key.NumPad4, Key.NumPad5, Key.NumPad6, Key.NumPad7, Key.NumPad8, Key.NumPad9};
				// Console.NumberLock reads the current NumLock state, which decides whether keypad
				// digits count as digits.
				bool numLock = Console.NumberLock;

				if ( !normalKeys.Contains( e.Key ) )
				{
					if ( !numLock || (numLock && !numKeys.Contains( e.Key )) )
					{
						e.Handled = true;
						Keyboard.Focus( (IInputElement)_grid );
					}
				}
			};
        }

        #region Logger
        /// <summary>
        /// Configures log4net only when no configuration is loaded yet. The config file is read
        /// from the entry assembly's folder, and the log folder is built under the common
        /// application data folder from an environment variable or a fixed fallback name. Any
        /// exception is swallowed, so logging set-up never stops the control from being built.
        /// </summary>
        private static void InitializeLogger()
        {
            if (!LogManager.GetRepository().Configured)
            {
                try
                {
                    // The config file must sit next to the entry assembly; if it is missing,
                    // ConfigureAndWatch still runs, and any exception is swallowed by the outer
                    // catch.
                    string configFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "ClientVideoLogging.xml");
                    string logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    string companyFolder = string.Empty;

                    // An empty result and a SecurityException both leave companyFolder empty,
                    // which selects the fallback folder name below.
                    try { companyFolder = Environment.GetEnvironmentVariable("AD_COMPANY_NAME"); }
                    catch (SecurityException) { }

                    if (string.IsNullOrEmpty(companyFolder))
                    {
                        companyFolder = "Example Video Systems";
                    }

                    logPath = System.IO.Path.Combine(logPath, companyFolder);
                    // Directory creation failures are swallowed, and the path is still handed to
                    // log4net through the environment variable.
                    if (!Directory.Exists(logPath))
                    {
                        try { Directory.CreateDirectory(logPath); }
                        catch (IOException) { }
                        catch (UnauthorizedAccessException) { }
                        catch (ArgumentException) { }
                        catch (NotSupportedException) { }
                    }

                    // Adds a trailing separator so a configuration that joins this value with a
                    // file name gets, for example, folder\name.log rather than foldername.log.
                    if (!String.IsNullOrEmpty(logPath))
                    {
                        logPath += System.IO.Path.DirectorySeparatorChar;
                    }

                    // Passes the log folder to the log4net configuration through the process
                    // environment; if this is refused, the configuration falls back to whatever it
                    // does without the variable.
                    try { Environment.SetEnvironmentVariable("AD_LOGGER_LOG_DIR", logPath); }
                    catch (SecurityException) { }

                    // ConfigureAndWatch also reloads the settings whenever the config file changes
                    // on disk.
                    XmlConfigurator.ConfigureAndWatch(new FileInfo(configFilePath));
                }
                catch (Exception)
                { }
            }
        }
        #endregion // Logger

        /// <summary>
        /// All four trick-play bar events go to OnTrickPlayEvent, which branches on e.Action.
        /// Pipeline events are subscribed only when a pipeline exists, and DisposeMediaControl
        /// detaches that same set. The main-window StateChanged hook lets minimizing hide video and
        /// restoring show it again.
        /// </summary>
        private void InitializeEventHandlers()
        {
			this._trickPlay.PlayEvent += new EventHandler<TrickPlayEventArgs>(this.OnTrickPlayEvent);
            this._trickPlay.SpeedEvent += new EventHandler<TrickPlayEventArgs>(this.OnTrickPlayEvent);
			this._trickPlay.StopEvent += new EventHandler<TrickPlayEventArgs>(this.OnTrickPlayEvent);
			this._trickPlay.PauseEvent += new EventHandler<TrickPlayEventArgs>(this.OnTrickPlayEvent);

			if(this.PipelineInstance != null)
			{
                this.PipelineInstance.OnCameraInfo += new CameraInfoHandler(this.OnPipelineCameraInfo);
				this.PipelineInstance.OnCameraControlSession += new CameraControlSessionHandler(this.OnPipelineCameraControlSession);
				this.PipelineInstance.OnFileTransferInfo += new FileTransferHandlerOut(this.OnFileTransferInfo);
				this.PipelineInstance.OnNotifyDateTime += new NotifyDateTimeHandler(this.OnPipelineNotifyDateTime);
				this.PipelineInstance.OnPlaybackInfo += new PlaybackHandler(this.OnPlaybackInfo);
				this.PipelineInstance.OnNotifySourceError += new NotifySourceErrorHandler(this.OnNotifySourceError);
				this.PipelineInstance.OnSourceStateChange += new StateChangeHandler(this.OnSourceStateChange);
				this.PipelineInstance.OnFileDecompressProgress += new FileDecompressHandler(this.OnFileDecompressProgressInfo);
				this.PipelineInstance.OnConnectionDown += new ConnectionDownHandler(this.OnConnectionDown);
				this.PipelineInstance.OnConnectionUp += new ConnectionUpHandler(this.OnConnectionUp);
				this.PipelineInstance.OnAudioNotificationEvent += new AudioNotificationEventHandler(this.OnAudioNotificationEvent);
				this.PipelineInstance.OnInitialConnectFail += new InitialConnectFailHandler(this.OnSourceInitialConnectFailed);
			}

			if (this._veInstance != null)
			{
				// VideoEdge camera info is converted to the pipeline's feature list and handled
				// like a pipeline camera-control event.
				_veInstance.VideoEdgeCameraInfoEvent += new EventHandler<VideoEdgeCameraInfoEventArgs>(OnVideoEdgeCameraInfoEvent);
			}

			this.Loaded += new RoutedEventHandler(this.OnLoaded);
			this.Unloaded += new RoutedEventHandler(this.OnUnloaded);
			// Application.Current.MainWindow is dereferenced here, so the control expects the main
			// window to exist when it is constructed.
			Application.Current.MainWindow.StateChanged += new EventHandler(this.OnMainWindowStateChanged);
			this.MouseWheel += new MouseWheelEventHandler(this.OnMouseWheel);

			// Makes the grid focusable, so the Keyboard.Focus calls in the Loaded and KeyDown
			// handlers can land on it.
			this._grid.Focusable = true;
		}

		#endregion

		#region Enums
		/// <summary>
		/// 
		/// </summary>
		private enum HighLightAction
		{
			///<summary>The video stream is set as the selector for a trickplay.</summary>
			TrickPlaySelect = 1,

			///<summary>The stream is being trickplayed.</summary>
			TrickPlayActive,

			///<summary>The stream is experiencing a custom alarm.</summary>
			CustomAlarm,

			///<summary>The stream is experiencing the video loss alarm.</summary>
			VideoLoss,

			///<summary>The stream is experiencing the motion alarm.</summary>
			MotionAlarm,

			///<summary>Clears all the borders of the stream.</summary>
			TrickPlayClear,

            ///<summary>Shows the stream has failed to trickplay.</summary>
            TrickPlayFail,

            ///<summary>Shows the stream has failed to be selected for trickplay.</summary>
            TrickPlaySelectFail,

            /// <summary>Clears the highlight and the alarm of the stream.</summary>
            Clear
		}
		#endregion

		#region Properties

		/// <summary>
		/// 
		/// </summary>
        public AudioConnectionState AudioConnectionStatus
        {
			// Written by OnAudioNotificationEvent under _audioStatusLock, so a reader never sees a
			// half-set state.
			private set
			{
				lock ( this._audioStatusLock )
				{
                    this._audioConnectionState = value;
				}
			}
            get
            {
				lock ( this._audioStatusLock )
				{
					// A state stored from a hardware notification wins. Otherwise a state is built
					// from the pipeline's nullable availability flag, with the second flag false.
					// When neither is known the getter returns null.
					if ( this._audioConnectionState != null )
						return this._audioConnectionState;
					else if ( this.PipelineInstance != null )
					{
						if ( this.PipelineInstance.IsAudioAvailable != null )
							return new AudioConnectionState( (bool)this.PipelineInstance.IsAudioAvailable, false );
					}
				}
                return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public PipelineException InitializeError
        {
            get
            {
                // Returns the media control's last pipeline exception, or null when the media
                // control is missing.
                if (this._media != null)
                {
                    return this._media.LastError;
                }
                return null;
            }
        }

        /// <summary>
        /// IsVideoHidingEnabled
        /// 
        /// Allows for video to be set if video hiding is to occur or not. Setting this value to true will cause 
        /// the video hiding to operate immediately. Setting this value to false will remove the video hiding 
        /// behavior immediately.
        /// </summary>
        public bool IsVideoHidingEnabled
        {
			get { return this._isVideoHidingEnabled; }
            set
            {
				// The request is logged before the change check, so repeated sets with the same
				// value still appear in the log.
				if ( this.IsInfoLoggingEnabled() )
				{
					this._logger.Info( "SetVideoHiding() : " + value );
				}

                // A set to the current value does nothing, so hiding or restoring is not triggered
                // again.
                if (this._isVideoHidingEnabled != value)
                {
                    this._isVideoHidingEnabled = value;
					if ( this.PipelineInstance != null )
					{
						// Enabling tells the pipeline at once and hides video only while the
						// control is not loaded; disabling tells the pipeline and restores video
						// whether loaded or not.
						if ( value )
						{
							this.PipelineInstance.EnableVideoHiding();
							if ( !this._isLoaded )
							{
								// HideVideo checks IsVideoHidingEnabled, which is already true
								// here because the field was set above.
								this.HideVideo();
							}
						}
						else
						{
							this.PipelineInstance.DisableVideoHiding();
							this.RestoreVideo();
						}

					}
                }
            }
        }

        /// <summary>AutomaticVideoHiding :: This property is to allow for the automatic call to hidevideo and restorevideo during certain events.</summary>
        public bool AutomaticVideoHiding { get; set; }

        /// <summary>StreamingControl :: Property to determine if the CommandBarControl will be visible or not.</summary>
        public bool StreamingControl
        {
			get
			{
				return this._isStreamingControl;
			}
			set
			{
				// The flag is stored before ToggleStreamingControl runs, because that method reads
				// the field and not the property.
				this._isStreamingControl = value;
				this.ToggleStreamingControl();
			}
        }

        /// <summary>Overlay :: Property to determine if the GridOverlay, NameOverlay, and DomeOverlay are all to be visible under the commandbar control or not.</summary>
        public bool Overlay
        {
			get
			{
                // True only when all three overlays are on; if any one is off, the getter returns
                // false.
                return this.GridOverlay && this.DomeOverlay && this.NameOverlay;
			}
			set
			{
                // Each setter below runs its own toggle, so setting Overlay updates the grid, dome
                // and name overlays in turn.
                this.GridOverlay = value;
                this.DomeOverlay = value;
                this.NameOverlay = value;
			}
		}

        /// <summary>GridOverlay :: Property to determine if the grid overlay under the commandbar control will be visible or not.</summary>
        public bool GridOverlay
        {
			get
			{
				return this._isGridOverlay;
			}
			set
			{
				// The field is written before the toggle, because ToggleGridOverlay passes the
				// field to the overlay layer.
				this._isGridOverlay = value;
				this.ToggleGridOverlay();
			}
        }

        /// <summary>NameOverlay :: Property to determine if the cameraname and unitname overlays under the commandbar control will be visible or not.</summary>
        public bool NameOverlay
        {
			get
			{
				return this._isNameOverlay;
			}
			set
			{
				this._isNameOverlay = value;
				this.ToggleNameOverlay();
			}
        }

		/// <summary>DomeOverlay :: Property to determine if the ptz and audio overlays under the commandbar control will be visible or not.</summary>
        public bool DomeOverlay
        {
			get
			{
				return this._isDomeOverlay;
			}
			set
			{
				// ToggleDomeOverlay reads this field for every session, so it must be set first.
				this._isDomeOverlay = value;
				this.ToggleDomeOverlay();
			}
        }

		/// <summary> UtcOverlay :: Property to determine if the UTC time is displayed </summary>
		public bool UtcOverlay
		{
			get { return this._isUtcOverlay; }
			set
			{
				// Besides the trick-play bar's display, ProcessDateTimeEvent reads this flag to
				// choose UTC or local text for each pane.
				this._isUtcOverlay = value;
				if ( this._trickPlay != null )
				{
					this._trickPlay.IsUtcDateTime = value;
				}
			}
		}

        /// <summary>TextBorderEffectActive :: Property to determine if the commandbar control has a border around the text.</summary>
        public bool TextBorderEffectActive
        {
			get
			{
				return this._isTextBorderActive;
			}
			set
			{
				// The text border is toggled only on a real change, so repeated sets do not call
				// into the overlay.
				if (value != this._isTextBorderActive)
				{
					this._isTextBorderActive = value;
					this.ToggleTextBorder();
				}
			}
        }

        /// <summary>
        /// 
        /// </summary>
        public Brush TrickplayBackground
        {
			get { return this._trickPlay.Background; }
			set
			{
				// A null brush is ignored, so the bar keeps its current background.
				if(null != value)
				{
					this._trickPlay.Background = value;
				}
			}
        }

        /// <summary>
        /// This is the current date and time in the trick-play control. This is to retrieve a snapshot for use by a credential.
        /// </summary>
        public DateTime TrickPlayDateTime
        {
            get
            {
                // Set by ProcessDateTimeEvent from the UTC timestamp of the source that currently
                // drives the bar.
                return this._trickPlay.CurrentDateTime;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public TrickPlayAction LastTrickPlayAction
        {
            get { return this._lastTrickPlayAction; }
        }

        /// <summary>
        /// 
        /// </summary>
        public int LastTrickPlaySpeed
        {
            get { return this._lastTrickPlaySpeed; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method ShutdownPipeline in MediaManagerUserControl
        /// Purpose: Shuts down pipelineManager
        /// </summary> 
        public void ShutdownPipeline()
        {
			// Without a pipeline this does nothing; no exception is raised.
			if(this.PipelineInstance != null)
			{
				this.PipelineInstance.ShutdownMediaPipeline();
			}
		}

		/// <summary>
		/// Method to set the start time whedn playfrom is called.
		/// </summary>
		/// <param name="dt"></param>
		public void SetPlayFromTime(DateTime dt)
		{
			// Stores the start time at the pipeline for a later PlayFrom; nothing happens when
			// there is no pipeline.
			if (this.PipelineInstance != null)
			{
				this.PipelineInstance.SetPlayFromTime(dt);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public bool PlayFromTimeSet()
		{
			// Returns false when there is no pipeline, the same as when no time is set.
			return this.PipelineInstance != null && this.PipelineInstance.PlayFromTimeSet();
		}

		/// <summary>
		/// 
		/// </summary>
		public void ResetPlayFromTime()
		{
			if (this.PipelineInstance != null)
			{
				this.PipelineInstance.ResetPlayFromTime();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void EnableInvestigatorMode()
		{
			if (this.PipelineInstance != null)
			{
				this.PipelineInstance.EnableInvestigator();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void DisableInvestigatorMode()
		{
			if (this.PipelineInstance != null)
			{
				this.PipelineInstance.DisableInvestigator();
			}
		}

        /// <summary>
        /// Method RestoreVideo in MediaManagerUserControl
        /// Purpose: Brings Restores back the video.
        /// </summary> 
        public void RestoreVideo()
        {
			// The pipeline restores video first; then the selection saved by HideVideo is replayed
			// as yellow dashed borders.
			if(this.IsInfoLoggingEnabled())
			{
				_logger.Info("Restore Video");
			}

            if(this.PipelineInstance != null)
			{
				this.PipelineInstance.RestoreVideo();
			}

			// The backup is copied and emptied under its lock, and the panes are highlighted after
			// the lock is released, because HighlightVideoPane adds to _selectedForTrickPlay and
			// does more work.
			List<int> savedSelection = new List<int>();
			lock (_selectedForTrickPlayBackup)
			{
				foreach (int item in this._selectedForTrickPlayBackup)
				{
					savedSelection.Add(item);
				}
				this._selectedForTrickPlayBackup.Clear();
			}
			foreach (int item in savedSelection)
			{
				// HighlightVideoPane ignores TrickPlaySelect while _startTrickPlay is false, so no
				// border is restored while a trick-play group is built.
				this.HighlightVideoPane(item, HighLightAction.TrickPlaySelect);
			}
        }

        /// <summary>
        /// Method HideVideo in MediaManagerUserControl
        /// Purpose: Hides the video if it currently displaying. Otherwise is a no-opt method.
        /// </summary> 
        public void HideVideo()
        {
			// Nothing happens unless video hiding is enabled. The selection is backed up first,
			// because ResetTrickPlaySession(false) empties _selectedForTrickPlay; the trick play
			// is then left at the bar without telling the pipeline, since the pipeline hides the
			// video itself.
			if(this.IsInfoLoggingEnabled())
			{
				_logger.Info("Hide Video : " + this._isVideoHidingEnabled);
			}

            if (this.IsVideoHidingEnabled)
            {
				// The backup is rebuilt from scratch each time, so only the latest selection
				// survives a hide.
				lock ( _selectedForTrickPlayBackup )
				{
					this._selectedForTrickPlayBackup.Clear();
					foreach ( int item in this._selectedForTrickPlay )
					{
						this._selectedForTrickPlayBackup.Add( item );
					}
				}

				if(this.PipelineInstance != null)
				{
					this.PipelineInstance.HideVideo();
				}

				if(this._trickPlay != null)
				{
					this._trickPlay.ExitTrickPlay();
				}
				// false means the pipeline is not told to exit trick play; only this control's
				// lists, borders and bar are reset.
				this.ResetTrickPlaySession(false);
            }
        }

        /// <summary>
        /// Method IsDateTimeAmbiguous in MediaManagerUserControl
        /// Purpose: To allow values to be returned from the pipeline.
        /// </summary>
        /// <param name="epoch">Epoch time to check if ambiguous.</param>
        /// <param name="TimeZone">Timezone to check.</param>
        /// <returns></returns>
        public int IsDateTimeAmbiguous(uint epoch, string TimeZone)
        {
			// Returns -1 without a pipeline; otherwise returns the pipeline's answer for the epoch
			// and time-zone name.
			if (this.PipelineInstance != null)
			{
				return this.PipelineInstance.IsDateTimeAmbiguous(epoch, TimeZone);
			}
			return -1;
        }

        /// <summary>
        /// Method GetUtcTimeFromLocal in MediaManagerUserControl
        /// Purpose: To allow values to be returned from the pipeline.
        /// </summary>
        /// <param name="epoch">Epoch time to check.</param>
        /// <param name="TimeZone">Timezone to check.</param>
        /// <param name="ApplyDst">flag to apply day light savings</param>
        /// <returns></returns>
        public int GetUtcTimeFromLocal(uint epoch, string TimeZone, bool ApplyDst)
        {
			// Returns -1 without a pipeline; otherwise the pipeline converts the local epoch to
			// UTC, applying daylight saving when ApplyDst is true.
			if (this.PipelineInstance != null)
			{
				return this.PipelineInstance.GetUtcTimeFromLocal(epoch, TimeZone, ApplyDst);
			}
			return -1;
        }

		#region Event Handlers

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Marks the control loaded, restores video if automatic hiding is on, and then
			// restores at the pipeline again whether automatic hiding is on or not.
			this._isLoaded = true;
			if (this.AutomaticVideoHiding)
			{
				this.RestoreVideo();
			}

			// The mouse handler is removed before it is added, because WPF can raise Loaded more
			// than once; without this, each load would add another OnMouseDown.
			this.MouseDown -= this.OnMouseDown;
			if (this.IsInfoLoggingEnabled())
			{
				_logger.Info("Restore Video");
			}

			if (this.PipelineInstance != null)
			{
				this.PipelineInstance.RestoreVideo();
			}
			this.MouseDown += this.OnMouseDown;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUnloaded(object sender, RoutedEventArgs e)
		{
			// Video is hidden only when hiding is enabled and automatic hiding is on; the mouse
			// handler is detached in both cases.
			this._isLoaded = false;
			if (this.IsVideoHidingEnabled && this.AutomaticVideoHiding)
			{
				this.HideVideo();
			}

			this.Loaded -= delegate ( object loadedSender, RoutedEventArgs eventArgs ) { Keyboard.Focus( (IInputElement)_grid ); };
			this.MouseDown -= this.OnMouseDown;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMainWindowStateChanged(object sender, EventArgs e)
		{
			// Minimizing calls HideVideo, which does nothing unless hiding is enabled; Normal and
			// Maximized restore video only while the control is loaded, so a control outside the
			// visual tree stays hidden.
			if (this.IsInfoLoggingEnabled())
			{
				_logger.Info("Window State Changed : " + Application.Current.MainWindow.WindowState + " " + this._isVideoHidingEnabled);
			}

			switch (Application.Current.MainWindow.WindowState)
			{
				case WindowState.Minimized:

						this.HideVideo();

					break;
				case WindowState.Normal:

					if(this._isLoaded)
					{
						this.RestoreVideo();
					}
					break;
				case WindowState.Maximized:

					if (this._isLoaded)
					{
						this.RestoreVideo();
					}
					break;
				default :
					break;
			}
		}
		#endregion

		#region trickplay

		#region SetPlaybackTime
		/// <summary>
		/// Use input date time to start playback mode
		/// Date and time is local, it is converted to UTC and displayed based on TimeZone
		/// </summary>
		/// <param name="startTime">DateTime object</param>
		public void SetPlaybackTime(DateTime startTime)
		{
			// Fix HD1.0 #7372 and #7373
			this._trickPlay.ProcessPlayFrom(startTime);
		}

		/// <summary>
		/// Use local date time entered from a controller to start playback mode
		/// Date and time is local, it is converted to UTC and displayed based on TimeZone
		/// </summary>
		/// <param name="streamLocation">local date time input as a controller</param>
		public void SetPlaybackTime(string streamLocation)
		{
			// Fix HD1.0 #7372 and #7373
			this._trickPlay.ProcessPlayFrom(streamLocation);
		}
		#endregion SetPlaybackTime

		#region ToggleStreamingControl
		/// <summary>
		/// Hidden keeps the bar's layout space, while Collapsed does not; Grid_SizeChanged treats a
		/// Collapsed bar as one switched off through DisablePlaybackControl.
		/// </summary>
		void ToggleStreamingControl()
		{
			if (this._isStreamingControl)
			{
				if (this._trickPlay.Visibility != Visibility.Visible)
				{
					this._trickPlay.Visibility = Visibility.Visible;
				}
			}
			else
			{
				if (this._trickPlay.Visibility == Visibility.Visible)
				{
					this._trickPlay.Visibility = Visibility.Hidden;
				}
			}
		}
		#endregion ToggleStreamingControl

		#region ToggleGridOverlay
		void ToggleGridOverlay()
		{
			// Passes the stored flag to the overlay layer; the overlay must exist, as it is not
			// checked here.
			this._media.OverlayInstance.ToggleGridOverlay(this._isGridOverlay);
		}
		#endregion ToggleGridOverlay

		#region ToggleNameOverlay
		/// <summary>
		/// Switches the name overlay layer, then sets each session's camera-name, unit-name and
		/// date text. Showing leaves a pane's text hidden when the pane is too small; hiding
		/// collapses every pane's text.
		/// </summary>
		void ToggleNameOverlay()
		{
			//Show the overlay
			this._media.OverlayInstance.ToggleNameOverlay(this._isNameOverlay);

			//Update the dome camera properties
			Visibility visible = this._isNameOverlay ? Visibility.Visible : Visibility.Collapsed;
			// Runs under _sessionLock, so sessions cannot be added or removed while their text is
			// being updated.
			lock ( this._sessionLock )
			{
				foreach ( MediaSession item in this._sessionList.Values )
				{
					if ( item != null )
					{
						//active pan tilt and active audio widget
						bool tooSmall = this.GetPaneTooSmall( item );

						// Hiding applies to every pane; showing applies Visible only to panes that
						// are big enough.
						if( ((Visibility.Visible == visible) && (tooSmall == false)) || (Visibility.Visible != visible) )
						{
							//active pan tilt and active audio widget

							item.UpdateCameraNameVisibility( visible );
							item.UpdateUnitNameVisibility( visible );
							item.UpdateDateTimeVisibilty( visible );
						}
						else if ((Visibility.Visible == visible) )
						{
							// A pane that is too small gets Hidden rather than Collapsed, so its
							// text keeps its layout slot.
							if(tooSmall)
							{
								//update the visibility to hidden to fix the overlay in SP8404 when going to and from a maximized signle pane histroical monitor.
                                Visibility hidden = Visibility.Hidden;
								item.UpdateCameraNameVisibility( hidden );
								item.UpdateUnitNameVisibility( hidden );
								item.UpdateDateTimeVisibilty( hidden );
						}
					}
				}
			}
		}
		}
		#endregion ToggleNameOverlay

		#region ToggleDomeOverlay
		/// <summary>
		/// A PTZ widget shows only where PtzAllowed is true, and an audio icon only where audio is
		/// both enabled and allowed; other panes get Hidden, whatever the flag.
		/// </summary>
		void ToggleDomeOverlay()
		{
			lock ( this._sessionLock )
			{
				Visibility visible =  this._isDomeOverlay ? Visibility.Visible : Visibility.Collapsed;
				foreach ( MediaSession mediaSession in this._sessionList.Values )
				{
					if ( mediaSession != null )
				{
						mediaSession.UpdateCameraControlVisibility( (mediaSession.PtzAllowed ? visible : Visibility.Hidden) );
						mediaSession.UpdateAudioControlVisibility( ((mediaSession.AudioEnabled && mediaSession.AudioAllowed) ? visible : Visibility.Hidden) );
					}
				}
			}
		}
		#endregion ToggleDomelOverlay

		#region ToggleTextBorder
		void ToggleTextBorder()
		{
			// Both the media control and its overlay are checked, because this setter may run
			// before the layout has built the overlay.
			if ( this._media != null && this._media.OverlayInstance != null )
			{
				this._media.OverlayInstance.ToggleTextBorderEffect( this._isTextBorderActive );
			}
		}
        #endregion ToggleTextBorder

        #region SetSliderHandler

        /// <summary>
        /// 
        /// </summary>
        public void SetSliderHandler(ref EventHandler<TrickPlayEventArgs> handlerIn)
        {
            // The delegate is stored so CleanupTrickPlayControl can detach it during Dispose.
            this.sliderHandler = handlerIn;
            this._trickPlay.SliderUpdateEvent += this.sliderHandler;
        }

		#endregion SetSliderHandler

		/// <summary>
		/// Method to update the trick play control when the visuals are resize, as a commman bar instance.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Grid_SizeChanged( object sender, SizeChangedEventArgs e )
		{
			// In investigator mode the bar's visibility is left to EnablePlaybackControl, so size
			// changes are ignored.
			if(this._trickPlay.Mode == Mode.Investigator )
			{
				return;
			}

			if (e.WidthChanged || e.HeightChanged)
			{
				bool tooSmall = false;
				// Below 400 wide or 255 tall the bar would not fit. Example: 380×300 hides the
				// bar, and a later change to 800×600 shows it again.
				if((e.NewSize.Width < 400) || (e.NewSize.Height < 255))
				{
					tooSmall = true;
				}

				// When the streaming control is switched off, resizing never shows the bar.
				if(this._isStreamingControl)
				{
					switch(this._trickPlay.Visibility)
					{
						// A Collapsed bar was switched off with DisablePlaybackControl; it comes
						// back only when the grid is big enough and the bar is enabled.
						case Visibility.Collapsed:
							if ( !tooSmall && this._trickPlay.IsEnabled )
							{
								this._trickPlay.Visibility = Visibility.Visible;
							}
							break;
						// Hidden and Visible bars simply follow the size test.
						default:
							{
								if (tooSmall)
								{
									this._trickPlay.Visibility = Visibility.Hidden;
								}
								else
								{
									this._trickPlay.Visibility = Visibility.Visible;
								}
							}
							break;
					}
				}
			}
		}

		#region Layout
		/// <summary>
		/// Update the pane layout 
		/// </summary>
		/// <param name="xmlData">A Xml string for the MxN grid layout</param>
		/// XML example :
		/// <Presentation rows="7" cols="7">
		///    <Pane Id="0" RowSpan="7" ColSpan="7"/>
		///    <Pane Id="1" Row="4" Col="0" RowSpan="3" ColSpan="3"/>
		///    <Pane Id="2" Row="4" Col="3" RowSpan="3" ColSpan="3"/>
		///    <Pane Id="3" Row="4" Col="6" RowSpan="3" ColSpan="1"/>
		///    <Pane Id="4" Row="0" Col="0" RowSpan="4" ColSpan="5"/>
		///    <Pane Id="5" Row="0" Col="5" RowSpan="2" ColSpan="2"/>
		///    <Pane Id="6" Row="2" Col="5" RowSpan="2" ColSpan="2"/>
		/// </Presentation>
		/// <returns>Returns zero (0) if the XML was misformatted. Otherwise return one (1).</returns>
		public int SetVideoLayout(string xmlData)
		{
			// Returns 1 only when the layout was accepted and an overlay exists.
			int result = 0;
			if (this._media != null)
			{
				MediaResultCode retVal = this._media.SetPaneLayout(xmlData);
				if(retVal == MediaResultCode.OperationOK)
				{
					// The new layout builds a new overlay, so the current grid, name and dome
					// flags are applied to it again.
					if (this._media.OverlayInstance != null)
					{
						this._media.OverlayInstance.ToggleGridOverlay(this._isGridOverlay);
						this._media.OverlayInstance.ToggleNameOverlay(this._isNameOverlay);
						this._media.OverlayInstance.ToggleDomeOverlay(this._isDomeOverlay);
						result = 1;
					}
				}
			}
			return result;
		}
		#endregion

		#region SetRenderMedia
		public bool IsCameraInTrickPlay(string media)
		{
			bool retVal = false;
			if (this._inTrickPlay.Count > 0)
			{
				lock (this._sessionLock)
				{
					foreach (KeyValuePair<int, MediaSession> item in this._sessionList)
					{
						if (item.Value.TrickPlayState != MediaTrickState.None && string.Equals(item.Value.StreamUrl, media, StringComparison.Ordinal))
						{
							retVal = true;
						}
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// The RenderMedia method starts a media stream from the specified source URI into the specified VideoPane.
		/// </summary>
		/// <param name="media">The sourceURI from a video pane to be rendered.</param>
		/// <param name="paneId">An integer passed to identify the panel where video will be rendered.</param>
		/// <param name="domeCamera">Defines if the source is a dome camera.</param>
		/// <param name="audioEnable">Defines if the stream has audio with it.</param>
		/// <param name="audioUrl">The url to the location in which to get audio.</param>
		/// <returns>A value to indicate if the method was successful or not.</returns>
		public int SetRenderMedia(string media, int paneId, bool domeCamera, bool audioEnable, string audioUrl)
		{
			// Passes an empty time zone, which makes the longer overload skip SetTimeZone.
			return SetRenderMedia(media, paneId, domeCamera, audioEnable, audioUrl, string.Empty);
		}

		/// <summary>
		/// The RenderMedia method starts a media stream from the specified source URI into the specified VideoPane.
		/// </summary>
		/// <param name="media">The sourceURI from a video pane to be rendered.</param>
		/// <param name="paneId">An integer passed to identify the panel where video will be rendered.</param>
		/// <param name="domeCamera">Defines if the source is a dome camera.</param>
		/// <param name="audioEnable">Defines if the stream has audio with it.</param>
		/// <param name="audioUrl">The url to the location in which to get audio.</param>
		/// <param name="timeZoneLocation">The time zone location of the source.</param>
		/// <returns>A value to indicate if the method was successful or not.</returns>
		public int SetRenderMedia(string media, int paneId, bool domeCamera, bool audioEnable, string audioUrl, string timeZoneLocation)
		{
			if (this.IsDebugLoggingEnabled())
			{
				this._logger.Debug("SetRenderMedia : " + paneId);
			}

            // BeginSession creates the session and its overlay widgets with source id -1 and
            // returns the session id, or -1 if its lock timed out; the render below then fills in
            // the real source id.
            int sessionId = -1;
            //This is setting a new MediaSession.
			sessionId = BeginSession(paneId, media, -1, domeCamera, audioEnable, audioUrl, timeZoneLocation);
			// Rendering and the session updates run under _sessionLock, so pipeline callbacks that
			// look up sessions see either the old state or the complete new one.
			lock (this._sessionLock)
			{
				// The media control returns the pipeline source id, and a negative value means the
				// stream did not start. The same URL already shown in another pane can return that
				// pane's source id.
				int newSourceId = this._media.RenderVideoStream(media, paneId);
                if (newSourceId > -1)
                {
					// The time zone is set only when one was given; the short overload passes an
					// empty string.
					if ( !string.IsNullOrEmpty( timeZoneLocation ) )
                    {
						this._media.GetPipelineManager().SetTimeZone( newSourceId, timeZoneLocation );
                    }
                    MediaSession session = this.GetMediaSession(paneId);
                    if (session != null)
                    {
                        session.SourceId = newSourceId;
                        // Only dome cameras on network video recorders are registered with the
                        // VideoEdge manager, which later handles their PTZ commands.
                        if (domeCamera && (session.Recorder == RecorderType.NetworkVideoRecorder) && (this._veInstance != null))
                        {
                            // -1 means the URL had no usable commport query value (see
                            // GetRecorderAdminPort), so the overload without a port is used.
                            if (session.AdminPort == -1)
                            {
                                this._veInstance.AddVideoEdgeDevice(paneId, newSourceId, session.StreamUrl);
                            }
                            else
                            {
                                this._veInstance.AddVideoEdgeDevice(paneId, newSourceId, session.StreamUrl, session.AdminPort);
                            }
                        }
                        SourceState state;
                        if (this.PipelineInstance != null)
                        {
                            // A source shared with another pane may already be live, and then no
                            // Connected callback will follow, so the overlay is shown now.
                            if (PipelineInstance.GetSourceState(newSourceId, out state) == PipelineResult.OperationOK)
                            {
                                if ((state == SourceState.Connected) || (state == SourceState.Connecting))
                                {
                                    this.ShowPaneOverlay(true, session);
                                    session.HasConnected = true;
                                }
                            }
                        }

                        int[] sharedPaneIds;

                        // The returned list holds every pane that shows this source, including the
                        // one just rendered.
                        if (this.GetPaneIdsFromSourceId(newSourceId, out sharedPaneIds))
                        {
                            // A selection exists but no group has been built yet, so a new pane
                            // showing a selected source joins the selection.
                            if ((this._selectedForTrickPlay.Count > 0) && (this._inTrickPlay.Count == 0))
                            {
                                foreach (int renderedPaneId in sharedPaneIds)
                                {
                                    if (this._selectedForTrickPlay.Contains(renderedPaneId))
                                    {
                                        // The new pane is highlighted, not the matched one, and
                                        // the loop stops at the first match.
                                        this.HighlightVideoPane(paneId, HighLightAction.TrickPlaySelect);
                                        break;
                                    }
                                }
                            }

                            // Takes the first other pane on the same source; its session already
                            // has the camera-info result. Example: panes {3, 5} with paneId 5
                            // copies from pane 3, while {5} alone gives -1 and copies nothing.
                            List<int> otherPaneIds = sharedPaneIds.Where(i => i != paneId).ToList();
                            int sharedPaneId = otherPaneIds.Count > 0 ? otherPaneIds.First() : -1;
                            if (sharedPaneId != -1)
                            {
                                MediaSession sharedSession = this.GetMediaSession(sharedPaneId);
                                if (sharedSession != null)
                                {
                                    session.StreamingCapable = sharedSession.StreamingCapable;
                                    session.ExpectingInfoEvent = sharedSession.ExpectingInfoEvent;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A failed render removes the new session and its pane visuals through
                    // ClearMediaPane, and -1 reports the failure.
                    this.ClearMediaPane(paneId);
                    sessionId = -1;
                }
            }
            return sessionId;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="media"></param>
        /// <param name="paneId"></param>
        /// <param name="domeCamera"></param>
        /// <param name="audioEnable"></param>
        /// <param name="audioUrl"></param>
        /// <param name="timeZoneLocation"></param>
        /// <returns></returns>
        public int UpdateRenderMedia( string media, int paneId, bool domeCamera, bool audioEnable, string audioUrl, string timeZoneLocation )
        {
			// With no session on the pane this renders from scratch on the UI thread. Otherwise it
			// keeps the existing session and its id, tears down its current streams, renders the
			// new URL and rewrites the session in place.
			if ( this.IsDebugLoggingEnabled() )
			{
				this._logger.Debug( "SetRenderMedia : " + paneId );
			}

			int sessionId = -1;

            MediaSession session = this.GetMediaSession(paneId);
            if (session == null)
            {
				// A numeric time zone is taken as a time zone index and turned into a zone name by
				// the pipeline. Example: "35" is replaced by the pipeline's name, and "Eastern"
				// throws FormatException and is kept as given.
				try
				{
					int tzi = Int32.Parse(timeZoneLocation, CultureInfo.InvariantCulture);
					timeZoneLocation = PipelineInstance.GetTimeZoneNameFromTZI(tzi);
				}
				catch ( FormatException ) { }
				catch ( ArgumentNullException ) { }

                // InvokeAsNessessary runs synchronously, so sessionId holds SetRenderMedia's
                // result when it is returned.
                this.InvokeAsNessessary( delegate () { sessionId = SetRenderMedia( media, paneId, domeCamera, audioEnable, audioUrl, timeZoneLocation ); } );
				return sessionId;
            }
            // The old session id is returned so callers keep the same handle for the pane.
            sessionId = session.SessionId;
			// ClearMediaSession stops the pane's streams and UI state but leaves the session in
			// _sessionList, so the same object can be reused below.
			this.ClearMediaSession(session);

			int newSourceId = -1;

            if (session != null)
            {
				lock ( this._sessionLock )
                {
					// The flags are reset: ExpectingInfoEvent lets the next camera-info event
					// rename the pane, StreamingCapable assumes trick play until told otherwise,
					// and HasConnected waits for a state callback.
					session.ExpectingInfoEvent = true;
					session.StreamingCapable = true;
					session.HasConnected = false;
                }

				// Rendering runs outside the lock; the session is then updated under the lock once
				// the new source id is known.
				newSourceId = this._media.RenderVideoStream(media, paneId);
				if ( newSourceId > -1 && !string.IsNullOrEmpty( timeZoneLocation ) )
                {
					this._media.GetPipelineManager().SetTimeZone( newSourceId, timeZoneLocation );
                }
				lock ( this._sessionLock )
                {
				if (newSourceId > -1)
                    {
						// UpdateSession rewrites URL, recorder type, admin port, audio settings
						// and source id, re-wires widget events and collapses the overlays.
						this.UpdateSession( session, media, newSourceId, domeCamera, audioEnable, audioUrl , timeZoneLocation);
                    SourceState state;
                    if (this.PipelineInstance != null)
                    {
						if ( PipelineInstance.GetSourceState( newSourceId, out state ) == PipelineResult.OperationOK )
                        {
                        if ((state == SourceState.Connected) || (state == SourceState.Connecting))
                        {
							this.ShowPaneOverlay( true, session );
							session.HasConnected = true;
                        }
						}
                    }

					// Dome cameras on network video recorders are registered again, because
					// ClearMediaSession may have removed the old device.
					if ( domeCamera && session.Recorder == RecorderType.NetworkVideoRecorder && this._veInstance != null )
                    {
						if ( session.AdminPort == -1 )
                        {
							this._veInstance.AddVideoEdgeDevice( paneId, newSourceId, session.StreamUrl );
                        }
                        else
                        {
							this._veInstance.AddVideoEdgeDevice( paneId, newSourceId, session.StreamUrl, session.AdminPort );
                        }
                    }
                }
                }

                // Sharing work runs after the lock is released; it may highlight panes and reads
                // other sessions through GetMediaSession.
                if (newSourceId > -1)
                {
                    this.ApplyUpdateToRelatedPanes(session);
                }
                else
                {
                    // On failure the pane is cleared on the UI thread, because its visuals belong
                    // to that thread, and -1 reports the failure.
                    this.InvokeAsNessessary(delegate() { this.ClearMediaPane(paneId); });
                    sessionId = -1;
                }
            }

            return sessionId;
        }

        private void ApplyUpdateToRelatedPanes(MediaSession session)
        {
            // A null session is only traced as a warning; nothing else happens.
            if (session == null)
            {
			if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceWarning)
				{
                MediaPipelineTrace.WriteLineWarning("ApplyUpdateToRelatedPanes was called with null session");
				}
                return;
            }
            int sourceId = session.SourceId;
            int paneId = session.PaneId;

            int[] sharedPaneIds;

            // Same sharing steps as the end of SetRenderMedia: join an existing selection before
            // any group is built, then copy the streaming flags from the first other pane on this
            // source.
            if (this.GetPaneIdsFromSourceId(sourceId, out sharedPaneIds))
            {
                if ((this._selectedForTrickPlay.Count > 0) && (this._inTrickPlay.Count == 0))
                {
                    foreach (int renderedPaneId in sharedPaneIds)
                    {
                        if (this._selectedForTrickPlay.Contains(renderedPaneId))
                        {
                            this.HighlightVideoPane(paneId, HighLightAction.TrickPlaySelect);
                            break;
                        }
                    }
                }

                List<int> otherPaneIds = sharedPaneIds.Where(i => i != paneId).ToList();
                int sharedPaneId = otherPaneIds.Count > 0 ? otherPaneIds.First() : -1;
                if (sharedPaneId != -1)
                {
                    MediaSession sharedSession = this.GetMediaSession(sharedPaneId);
                    if (sharedSession != null)
                    {
                        session.StreamingCapable = sharedSession.StreamingCapable;
                        session.ExpectingInfoEvent = sharedSession.ExpectingInfoEvent;
                    }
                }
            }
		}

		/// <summary>
		/// Checks for a session on the given paneId
		/// </summary>
		/// <param name="paneId">the given paneId</param>
		/// <returns>true if a session exists for this paneId; otherwise false</returns>
		public bool SessionExists(int paneId)
		{
			// True only when the pane has a session in _sessionList.
			MediaSession session = this.GetMediaSession(paneId);

			if (session == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Enables Dome(PTZ) and Setup menu (Config and Setup Menu). This API is provided as help method to app authors
		/// who would like to enable setup menus to built-in, external devices.
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void EnableDomeFeature(int paneId)
		{
			// The camera-control widget is toggled only when no other pane shows the same source;
			// IsSourceUsed returns true when two or more sessions share it.
			if (!this.IsSourceUsed(paneId))
			{				
				this._media.OverlayInstance.ToggleCameraControl(paneId, true);							
			}
		}

		/// <summary>
		/// Disables Dome(PTZ) and Setup menu (Config and Setup Menu). This API is provided as help method to app authors
		/// who would like to disable setup menus to built-in, external devices.
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void DisableDomeFeature(int paneId)
		{			
			if (!this.IsSourceUsed(paneId))
			{
				this._media.OverlayInstance.ToggleCameraControl(paneId, false);
			}
		}
		
		/// <summary>
		/// Enable Dome programming 
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void EnableDomeProgramming(int paneId)
		{
			// Grants set-PTZ (preset and pattern editing) as SetPanePermissions does; like EnableDomeFeature,
			// only when no other pane shows the source.
			MediaSession session = this.GetMediaSession(paneId);
			if (!this.IsSourceUsed(paneId) && session != null)
			{
				this.SetPanePermissions(paneId, session.PtzAllowed, true, session.StreamingAllowed, session.AudioAllowed);
			}
		}

		/// <summary>
		/// Disable Dome programming 
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void DisableDomeProgramming(int paneId)
		{			
			MediaSession session = this.GetMediaSession(paneId);
			if (!this.IsSourceUsed(paneId) && session != null)
			{
				this.SetPanePermissions(paneId, session.PtzAllowed, false, session.StreamingAllowed, session.AudioAllowed);
			}
		}

		/// <summary>
		/// Enables TrickPlay (Playback)
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void EnableTrickPlay(int paneId)
		{
			// Grants streaming (trick play) as SetPanePermissions does, when no other pane shows the source.
			MediaSession session = this.GetMediaSession(paneId);
			if (!this.IsSourceUsed(paneId) && session != null)
			{
				this.SetPanePermissions(paneId, session.PtzAllowed, session.SetPtzAllowed, true, session.AudioAllowed);
			}
		}

		/// <summary>
		/// Disables TrickPlay (Playback)
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void DisableTrickPlay(int paneId)
		{			
			MediaSession session = this.GetMediaSession(paneId);
			if (!this.IsSourceUsed(paneId) && session != null)
			{
				this.SetPanePermissions(paneId, session.PtzAllowed, session.SetPtzAllowed, false, session.AudioAllowed);
			}
		}

		/// <summary>
		/// Enables Audio (Live Audio)
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void EnableLiveAudio(int paneId)
		{
			// Grants live audio as SetPanePermissions does, when no other pane shows the source.
			MediaSession session = this.GetMediaSession(paneId);
			if (!this.IsSourceUsed(paneId) && session != null)
			{
				this.SetPanePermissions(paneId, session.PtzAllowed, session.SetPtzAllowed, session.StreamingAllowed, true);
			}
		}

		/// <summary>
		/// Disables Audio (Live Audio)
		/// </summary>
		/// <param name="paneId">Identifies the pane to be effected.</param>
		public void DisableLiveAudio(int paneId)
		{			
			MediaSession session = this.GetMediaSession(paneId);
			if (!this.IsSourceUsed(paneId) && session != null)
			{
				this.SetPanePermissions(paneId, session.PtzAllowed, session.SetPtzAllowed, session.StreamingAllowed, false);
			}
		}

		/// <summary>
		/// The StopMedia method stops an active media stream.
		/// </summary>
		/// <param name="paneId">An interger passed to identify the panel where the stream is to be stopped.</param>
		/// <returns>An interger value to indicate if the method was successful or not.</returns>
		public int ClearMediaPane(int paneId)
		{
			// Order matters: camera control ends while the session still exists, the pane visuals
			// clear, the pane leaves trick play or the selection, and its audio stops. Streams
			// stop only when no other pane uses the source. Returns the media control's ClearPane
			// result, or -1 without a media control.
			if (this.IsDebugLoggingEnabled())
			{
				this._logger.Debug(paneId);
			}

			int retVal = -1;

			// GetMediaSession may return null; ProcessEndCameraControlSession then does nothing.
			this.ProcessEndCameraControlSession(paneId, this.GetMediaSession(paneId));

			if (this._media != null)
			{
				retVal = this._media.ClearPane(paneId);
			}

			// While any source is in trick play, the full removal runs, which may exit the group;
			// otherwise only the selection border and entry are cleared.
			if (this._inTrickPlay.Count > 0)
			{
				this.RemovePaneFromTrickPlay(paneId);
			}
			else if ((this._selectedForTrickPlay.Count > 0) && (this._selectedForTrickPlay.Contains(paneId)))
			{
				this.HighlightVideoPane(paneId, HighLightAction.TrickPlayClear);
				this._selectedForTrickPlay.Remove(paneId);
			}

			// The audio stream belongs to this pane and would keep playing after the pane is
			// cleared.
			if (paneId == this._currentAudioPaneId)
			{
				this.StopCurrentAudioStream();
			}

			// The shared check must come before the session is removed, because IsSourceUsed
			// counts sessions in _sessionList.
			if (!this.IsSourceUsed(paneId))
			{
				MediaSession session = this.GetMediaSession(paneId);
				// The VideoEdge device is removed only when no other pane still shows the source.
				if ((session != null) && (session.IsDomeCamera) && (session.Recorder == RecorderType.NetworkVideoRecorder) && (this._veInstance != null))
				{
					this._veInstance.RemoveVideoEdgeDevice(session.StreamUrl, session.SourceId);
				}
				this.SetAlarmEvent(paneId, AlarmType.None);
				// StopMediaStream ends the session and stops both the video and the audio source
				// ids of the pane.
				this.StopMediaStream(paneId);
			}
			else
			{
				// The source is shared, so only this pane's session is ended and the stream keeps
				// running for the other panes.
				this.EndSession(paneId);
			}

			return retVal;
		}

		private void ClearMediaSession(MediaSession session)
		{
			// Clears a pane for reuse by UpdateRenderMedia: camera control ends, visuals clear,
			// trick play and audio are dropped, and the border and alarm are reset. The session
			// stays in _sessionList. Streams stop only when no other pane uses the source.
			if (session != null && this._media != null)
			{
				int paneId = session.PaneId;
				this.ProcessEndCameraControlSession(paneId, session);
				this._media.ClearPane(paneId);

				// Unlike ClearMediaPane, this removes the pane from trick play even when no group
				// is active.
				this.RemovePaneFromTrickPlay(paneId);

				if (paneId == this._currentAudioPaneId)
				{
					this.StopCurrentAudioStream();
				}
				// Clear resets the border and the alarm, so the reused pane starts plain.
				this.HighlightVideoPane(paneId, HighLightAction.Clear);

				if (!this.IsSourceUsed(paneId))
				{
					if ((session.IsDomeCamera) && (session.Recorder == RecorderType.NetworkVideoRecorder) && (this._veInstance != null))
					{
						this._veInstance.RemoveVideoEdgeDevice(session.StreamUrl, session.SourceId);
					}

					// Returns the video and audio source ids; -1 entries are skipped, so a pane
					// without audio stops only its video.
					int[] sourceIDs = this.GetPaneSourceIds(paneId);
					// _stopLock makes these stops and those in StopMediaStream run one at a time.
					lock (_stopLock)    
					{
						foreach (int sourceId in sourceIDs)
						{
							if (sourceId != -1)
							{
								this._media.StopMediaStream(sourceId);
							}
						}
					}
				}
			}
		}
            
            /// <summary>
            /// 
            /// </summary>
		public void ClearTrickPlaySelection()
		{
            // Two passes are used because RemovePaneFromTrickPlay removes entries from
            // _selectedForTrickPlay, and changing a List<T> inside its own foreach throws
            // InvalidOperationException.
            List<int> paneIDsToClear = new List<int>();
			foreach (int paneId in this._selectedForTrickPlay)
			{
				MediaSession session = this.GetMediaSession(paneId);
				int sourceId = session.SourceId;

				// Only panes whose source has not joined the pipeline group are unselected; panes
				// already playing keep their selection.
				if (!this._inTrickPlay.Contains(sourceId))
				{
					paneIDsToClear.Add(paneId);
				}
			}

			foreach (int id in paneIDsToClear)
			{
				this.HighlightVideoPane(id, HighLightAction.TrickPlayClear);
				this.RemovePaneFromTrickPlay(id);
			}
		}

		/// <summary>
		/// True when two or more sessions show the same source as this pane. Example: panes 1 and 4
		/// both on source 7 give a count of 2 and true; a pane alone, or one with no session, gives
		/// false.
		/// </summary>
		private bool IsSourceUsed(int paneId)
		{
			bool found = false;

			int sourceId = this.GetSourceId(paneId);
			if (sourceId != -1)
			{
				int count=0;
				lock (this._sessionLock)
				{
					foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
					{
						if (kvp.Value.SourceId == sourceId)
						{
							count++;
						}
					}
				}
				// A count of 1 is the pane itself, so only counts above 1 mean sharing.
				found = ( count > 1 ? true : false );
			}
			return found;
		}

		#region Playback / trick Play Control

		/// <summary>
		/// Enables plabackback control
		/// </summary>
		public void EnablePlaybackControl()
		{
			// Switches the bar to investigator mode, visible and enabled, with trick play off;
			// BeginSession turns trick play back on when the first session arrives in this mode.
			this._trickPlay.Visibility = Visibility.Visible;
			this._trickPlay.IsEnabled = true;
			this._trickPlay.Mode = Mode.Investigator;
			this._trickPlay.DisableTrickPlay();
		}

		/// <summary>
		/// Disables plabackback control
		/// </summary>
		public void DisablePlaybackControl()
		{
			// Collapsed together with IsEnabled false keeps Grid_SizeChanged from showing the bar
			// again.
			this._trickPlay.Visibility = Visibility.Collapsed;
			this._trickPlay.IsEnabled = false;
		}

		/// <summary>
		/// Enables plabackback control
		/// </summary>
		public void EnableTrickPlayControl()
		{
			// Streaming mode is set only while the streaming control is on; otherwise the call
			// does nothing.
			if (this._isStreamingControl)
			{
				this._trickPlay.IsEnabled = true;
				this._trickPlay.Visibility = Visibility.Visible;
				this._trickPlay.Mode = Mode.Streaming;
			}
		}

		/// <summary>
		/// Disables plabackback control
		/// </summary>
		public void DisableTrickPlayControl()
		{
			if (this._isStreamingControl)
			{
				// Hidden rather than Collapsed, so a later resize can show the bar again once it
				// is re-enabled.
				this._trickPlay.Visibility = Visibility.Hidden;
				this._trickPlay.IsEnabled = false;
			}
		}

		#endregion
		#endregion

		#region StopMediaStream
		public int StopMediaStream(int paneId)
		{
			int retVal = -1;
			// Source ids are read before EndSession removes the session, because afterwards
			// GetPaneSourceIds would return only -1.
			int[] sourceIds = this.GetPaneSourceIds(paneId);

			this.EndSession(paneId);

			// Returns the result of the last stop in the loop; -1 entries are skipped, so a pane
			// without audio returns its video's result. Without a media control it returns -1.
			lock (this._stopLock)
			{
				if (this._media != null)
				{
					foreach (int sourceId in sourceIds)
					{
						if (sourceId != -1) { retVal = this._media.StopMediaStream(sourceId); }
					}
				}
			}
			
			return retVal;
		}
		#endregion StopMediaStream

		#region RetrieveMedia
		/// <summary>
		/// The RenderMedia method starts a media stream from the specified source URI into the specified VideoPane.
		/// </summary>
		/// <param name="media">The sourceURI from a video pane to be rendered.</param>
		/// <param name="start">start time.</param>
		/// <param name="end">end time.</param>
		/// <param name="timeZoneIndex">A time zone index.</param>
		/// <param name="applyTimeZone">Whether to apply time zone when transferring clip or not.</param>
		/// <returns>The identifier of the file transfer to be used for stopping the file transfer if needed.</returns>
		public int RetrieveMedia(string media, DateTime start, DateTime end, int timeZoneIndex, bool applyTimeZone)
		{
			// The returned id identifies the transfer; CancelRetrieveMedia accepts it to stop that
			// one transfer.
			return this._media.RetrieveMedia(media, start, end, timeZoneIndex, applyTimeZone);
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="deleteClips"></param>
        public void RemoveUnusedMediaClips(bool deleteClips)
		{
			this._media.RemoveUnusedMediaClips(deleteClips);
		}

		/// <summary>
		/// Get stream sync among panes
		/// </summary>
		/// <param name="paneId">An interger passed to identify the panel</param>
		/// <returns>An interger value to indicate sync time diff with other panes.</returns>
		public int GetStreamSyncOffset(int paneId)
		{
			// A pane without a session passes -1 straight to the media control.
			return this._media.GetStreamSyncOffset(GetSourceId(paneId));
		}

		/// <summary>
		/// The CancelRetrieveMedia method cancels a single media stream transfer request started by RenderMedia,
		/// or all active media transfer request.
		/// </summary>
		/// <param name="sessionId">
		/// The session identifier to be used for a single stream transfer cancellation.
		/// Use -1 to cancel all active file transfer requests.
		/// </param>
		/// <returns>An interger value to indicate if the method was successful or not.</returns>
		public int CancelRetrieveMedia(int sessionId)
		{
			// -1 cancels every transfer; any other value is passed to StopMediaStream as a stream
			// id.
			if (sessionId == -1)
				return this._media.CancelAllRetrieveMedia();
			else
				return this._media.StopMediaStream(sessionId);
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="clip"></param>
        /// <returns></returns>
        public bool VerifyMediaClip(string clip)
        {
            // A clip counts as valid when the media control returns a non-empty info string.
            string info;
            this._media.GetMediaClipInfo(clip, out info);
            return info.Length > 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="clip"></param>
        /// <returns></returns>
        public MediaClipInfo GetMediaClipInfo(string clip)
        {
            // Parses the media control's info string: the part before '|' holds start and end
            // epochs, their offsets in seconds west, and two zone names, all comma separated; the
            // part after holds "id,name,audioFlag" entries separated by ';'. An empty string
            // returns an empty MediaClipInfo.
            string info;
            MediaClipInfo retVal = new MediaClipInfo();

            this._media.GetMediaClipInfo(clip, out info);
            if (info.Length == 0)
                return retVal;
            string[] sections = info.Split('|');
            string[] clipFields = sections[0].Split(',');
            //Convert epochs (seconds since 1970/1/1) to system DateTime ticks (x100s of ns since 1/1/0001)
            Int64 epochStartTime = (Convert.ToInt64(clipFields[0], CultureInfo.InvariantCulture) + 62135596800) * 10000000;
            // Example: epoch 0 becomes 62135596800 × 10,000,000 = 621355968000000000 ticks, which
            // is 1970-01-01 00:00, and epoch 86400 gives one day later.
            Int64 epochEndTime = (Convert.ToInt64(clipFields[1], CultureInfo.InvariantCulture) + 62135596800) * 10000000;
            //Time zone offset in seconds (SBM5 pipeline api retunrs seconds west as stored by SBM4)
            //System wants timeSpan as 100s of ns with east positive;
            Int64 startTimeOffset = Convert.ToInt64(clipFields[2], CultureInfo.InvariantCulture) * -10000000;
            // Example: 18000 seconds west becomes −180,000,000,000 ticks, an offset of −5 hours;
            // DateTimeOffset throws ArgumentException for offsets that are not whole minutes or
            // lie beyond ±14 hours.
            Int64 endTimeOffset = Convert.ToInt64(clipFields[3], CultureInfo.InvariantCulture) * -10000000;

            retVal.StartTimeZone = clipFields[4];
            retVal.EndTimeZone = clipFields[5];

            // The DateTime built from ticks has an unspecified kind, so DateTimeOffset accepts any
            // offset for it.
            DateTimeOffset startTime = new DateTimeOffset(new DateTime(epochStartTime), new TimeSpan(startTimeOffset));
            DateTimeOffset endTime = new DateTimeOffset(new DateTime(epochEndTime), new TimeSpan(endTimeOffset));
            retVal.StartTime = startTime;
			retVal.EndTime = endTime;

            // Empty items, such as the one after a trailing ';', are skipped. Example: "3, Lobby
            // ,1" gives stream 3 named "Lobby" with audio, because only a flag of exactly 1 means
            // audio.
            string[] streamEntries = sections[1].Split(';');
            foreach (string item in streamEntries)
            {
                if (item.Length != 0)
                {
                    string[] streamFields = item.Split(',');
                    VideoInfoStruct videoInfoItem = new VideoInfoStruct();
                    videoInfoItem.StreamId = Convert.ToUInt32(streamFields[0], CultureInfo.CurrentCulture);
                    videoInfoItem.Name = streamFields[1].Trim();
                    videoInfoItem.HasAudio = (Convert.ToUInt32(streamFields[2], CultureInfo.CurrentCulture) == 1);
                    retVal.VideoStreams.Add(videoInfoItem);
                }
            }
            return retVal;
        }

		/// <summary>The DecompressMediaClip method decompresses a compressed clip with specified uncompressed output location.</summary>
		/// <param name="clip">The clip is specified clip name.</param>
		/// <param name="location">The location is specified location to decompress the clip or bookmark files.</param>
		/// <returns>HTTP coded result of the compression request</returns>
		public int DecompressMediaClip(string clip, string location)
		{
			// The media control's result code is returned as a plain int.
			return (int)this._media.DecompressMediaClip(clip, location);
		}
		#endregion RetrieveMedia

		#region GetPaneIdFromPoint
		public int GetPaneIdFromPoint(Point point)
		{
			// Returns -1 while the mouse is over the bar's popup, so clicks on the popup never
			// select a pane.
			if (this._trickPlay.IsMouseOverPopup)
			{
				return -1;
			}
			// The point is in screen coordinates; OnMouseDown converts the mouse position with
			// PointToScreen before calling this.
			int paneId = this._media.OverlayInstance.GetPaneId(point);
			return paneId;
		}
		#endregion GetPaneIdFromPoint

		#region SetMonitorNumber
		public void SetMonitorNumber(int paneId, string monitorNumber)
		{
			this._media.OverlayInstance.SetMonitorNumber(paneId, monitorNumber);
		}
		#endregion SetMonitorNumber

		#region Set Overlays

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="cameraName"></param>
		public void SetCameraName(int paneId, string cameraName)
		{
			// A pane without a session is ignored without error; the name is not kept for a later
			// session.
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.TryGetValue(paneId, out session))
				{
					session.UpdateCameraName(cameraName);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="unitName"></param>
		public void SetUnitName(int paneId, string unitName)
		{
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.TryGetValue(paneId, out session))
				{
					session.UpdateUnitName(unitName);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="showOverlay"></param>
		public void ToggleOverlay(bool showOverlay)
		{
			// Same as setting Overlay: grid, dome and name overlays all follow the flag.
			this.Overlay = showOverlay;
		}

		#endregion

		#region Camera Control

		/// <summary>
		/// Starts the ui and sdk for camera control.
		/// </summary>
		/// <param name="paneId">The pane that is being controlled.</param>
		/// <param name="domeCamera">If the camera is given, signifies if the source is a dome camera.</param>
		/// <returns>Returns if the camera control best started.</returns>
		public bool StartCameraControlSession(int paneId, bool domeCamera)
		{
			// Shows the camera-control UI once the session starts.
			return StartCameraControlSession(paneId, domeCamera, false);
		}

		/// <summary>
		/// Starts the ui and sdk for camera control.
		/// </summary>
		/// <param name="paneId">The pane that is being controlled.</param>
		/// <param name="domeCamera">If the camera is given, signifies if the source is a dome camera.</param>
		/// <param name="hideCameraControl">If the camera is given, signifies if the dome camera UI should be hidden.</param>
		/// <returns>Returns if the camera control best started.</returns>
		public bool StartCameraControlSession(int paneId, bool domeCamera, bool hideCameraControl)
		{
			// Needs a session with PtzAllowed. A dome camera is refused while its trick play is
			// Pending or Active; any other camera may start. Returns true when the request has
			// started, which is before the session is live.
			MediaSession session = this.GetMediaSession(paneId);
			if ((session != null) && (session.PtzAllowed))
			{
				// Stored before starting, so ProcessCameraControlEvent and the already-active
				// branch know whether to show the widget.
				session.HideCameraControl = hideCameraControl;
				if ((session.IsDomeCamera && session.TrickPlayState != MediaTrickState.Pending && session.TrickPlayState != MediaTrickState.Active) ||
					 (!session.IsDomeCamera))
				{
					// Routing uses the domeCamera argument, not session.IsDomeCamera.
					this.ProcessBeginCameraControlSession(paneId, session.SourceId, domeCamera);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Ends the ui and sdk for camera control.
		/// </summary>
		/// <param name="paneId">The pane that is being controlled.</param>
		public void StopCameraControlSession(int paneId)
		{
			// A pane without a session is ignored.
			MediaSession session = this.GetMediaSession(paneId);
			if (session != null)
			{
				this.ProcessEndCameraControlSession(paneId, session);
			}
		}

		/// <summary>
		/// Sends a given camera control action for a pane to the camera.
		/// </summary>
		/// <param name="paneId">The pane that is being controlled.</param>
		/// <param name="e">The camera action to perform.</param>
		public void SendCameraControlAction(int paneId, CameraControlEventArgs e)
		{
			// Fills pane, camera-control session and source ids from the pane's session;
			// e.DomeCamera, as set by the caller, decides between the dome and the plain path.
			MediaSession session = this.GetMediaSession(paneId);
			if (session != null && e.Action != CameraAction.None)
			{
				e.PaneId = paneId;
				e.SessionId = session.CamCtrlSessionId;
				e.SourceId = session.SourceId;
				this.ProcessCameraControlAction(e);
			}
		}

		/// <summary>
		/// Sends a given camera info request to the pipeline to be sent to the device.
		/// </summary>
		/// <param name="paneId">The pane that is being controlled.</param>
		/// <param name="e">The camera info from the request.</param>
		/// <param name="callback"></param>
		public void SendRequestCameraFeedback(int paneId, CameraRequestEventArgs e, RunWorkerCompletedEventHandler callback)
		{
			// Only the VideoEdge manager answers these requests; the callback is handed to it and
			// runs when the answer arrives.
			MediaSession session = this.GetMediaSession(paneId);
			if (session != null && e.Request != CameraRequest.None)
			{
				e.PaneId = paneId;
				e.SessionId = session.CamCtrlSessionId;
				e.SourceId = session.SourceId;
				e.Callback = callback;
				this.ProcessCameraRequestAction(e);
			}
		}

		/// <summary>
		/// Displays a virtual camera controllibrary.
		/// </summary>
		/// <param name="paneId">The pane that is changing state.</param>
		private void DisplayVirtualCameraControl(int paneId)
		{
			// Used for cameras that are not domes: menus, flip, focus, iris, patterns, presets and
			// sequences are hidden before the control is shown, and pan-tilt and zoom are left as
			// they are.
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					MediaSession session;
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						if (session != null)
						{
							CameraControl control = session.CamCtrl;
							if (control != null)
							{
								control.DisplayConfigMenu(false);
								control.DisplayFlip(false);
								control.DisplayFocus(false);
								control.DisplayIris(false);
								control.DisplayPattern(false);
								control.DisplayPreset(false);
								control.DisplaySequence(false, false, false, 0, 0, 0);
								// true shows the control and makes it active for the pane.
								control.StartCameraControl(true);
							}
						}
					}
				}
			}
		}

		#endregion

		#region Session Management

		/// <summary>
		/// Begin a media session.
		/// </summary>
		/// <param name="paneId">Pane Identifier</param>
		/// <param name="mediaUrl">Media Uri</param>
		/// <param name="sourceId">Pipeline Source Identifier</param>
		/// <param name="domeCamera">Indicates if pane should be marked as a dome camera (support PTZ)</param>
		/// <param name="audioEnable">Indicates if pane should be marked as audio capable. Support audio playback.</param>
		/// <param name="audioUrl">Audio Uri. Empty string indicates no audio capability.</param>
		/// <param name="timeZoneLocation">The time zone of the source.</param>
		/// <returns>A session id between zero and int.MaxValue if the method is successful, otherwise a negative one (-1).</returns>
		private int BeginSession(int paneId, string mediaUrl, int sourceId, bool domeCamera, bool audioEnable, string audioUrl, string timeZoneLocation)
		{
			// Reserves a session id, builds the pane's overlay widgets, fills the session through
			// UpdateSession and stores it under _sessionLock, replacing any session already on the
			// pane. Returns the id, or -1 when the id lock times out.
			if (this.IsDebugLoggingEnabled())
			{
				this._logger.Debug(paneId + " " + sourceId);
			}

			int retVal = -1;
			// The wait is bounded by _lockTimeout (500 ms); on timeout no session is created and
			// -1 is returned.
			if (Monitor.TryEnter(this._nextSessionLock, _lockTimeout))
			{
                try
                {
                    retVal = this._nextSessionId;
                    this._nextSessionId++;
                }
                finally
                {
                    Monitor.Exit(this._nextSessionLock);
                }
            }
            else
            {
                return -1;
            }

			MediaSession session = new MediaSession();

			// A URL containing "local" in any case gets its audio URL from CalculateLocalAudioUrl,
			// which replaces the caller's audioEnable and audioUrl values.
			if ((mediaUrl != null) && (mediaUrl.ToLower(CultureInfo.CurrentCulture).Contains("local")))
			{
				audioEnable = CalculateLocalAudioUrl(mediaUrl, out audioUrl);
			}

			session.SessionId = retVal;
			session.PaneId = paneId;
			Rectangle innerRect = null;
			Grid paneGrid = null;
			TextBlock unitName = null;
			TextBlock cameraName = null;
			TextBlock notSupportedPtz = null;
			AudioPlayIcon audioControl = null;
			TextBlock timeDateName = null;
			// The overlay builds the pane's camera control and returns its other widgets through
			// out parameters; the session keeps them so visibility changes and removal can reach
			// them later.
			session.CamCtrl = this._media.OverlayInstance.CreateCameraControl(paneId, domeCamera, audioEnable, out innerRect, out paneGrid, out unitName, out cameraName, out notSupportedPtz, out audioControl, out timeDateName);

			session.InnerRect = innerRect;
			session.PaneGrid = paneGrid;
			session.AudioControl = audioControl;
			session.UnitName = unitName;
			session.CameraName = cameraName;
			session.DateTimeText = timeDateName;

			// sourceId is -1 at this point; SetRenderMedia sets the real source id after the
			// render.
			this.UpdateSession(session, mediaUrl, sourceId, domeCamera, audioEnable, audioUrl, timeZoneLocation);

			lock ( this._sessionLock )
			{
				// ClearMediaPane ends the old session and removes it, so the Add below cannot hit
				// a duplicate key; the lock is re-entrant, so nested _sessionLock calls on this
				// thread succeed.
				if (this._sessionList.ContainsKey( paneId ))
				{
					this.ClearMediaPane( paneId );
				}

				this._sessionList.Add( paneId, session );

				// In investigator mode every new session starts Active and no group needs
				// building; the bar's trick play is enabled when the first session is added.
				if ( this._trickPlay.Mode == Mode.Investigator )
				{
					session.TrickPlayState = MediaTrickState.Active;
					this._startTrickPlay = false;
					if ( this._sessionList.Count == 1 )
					{
						this._trickPlay.EnableTrickPlay();
					}
				}

				// The bar's audio control is switched on as soon as any session exists.
				if ( this._sessionList.Count > 0 && !this._trickPlay.IsAudioEnabled )
				{
					this._trickPlay.IsAudioEnabled = true;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Updates a media session.
		/// </summary>
		/// <param name="mediaSession">The session to update</param>
		/// <param name="mediaUrl">Media Uri</param>
		/// <param name="sourceId">Pipeline Source Identifier</param>
		/// <param name="domeCamera">Indicates if pane should be marked as a dome camera (support PTZ)</param>
		/// <param name="audioEnable">Indicates if pane should be marked as audio capable. Support audio playback.</param>
		/// <param name="audioUrl">Audio Uri. Empty string indicates no audio capability.</param>
		/// <param name="timeZoneLocation">The time zone of the source.</param>
		private void UpdateSession(MediaSession mediaSession, string mediaUrl, int sourceId, bool domeCamera, bool audioEnable, string audioUrl, string timeZoneLocation )
		{
			// Resets a session for a new or changed stream: URLs, recorder type, admin port, dome
			// and audio flags, source id and pan/tilt memory are rewritten, widget events are
			// re-wired and all overlays collapse until a state callback shows them.
			if (mediaSession != null)
			{
				if ((mediaUrl != null) && (mediaUrl.ToLower(CultureInfo.CurrentCulture).Contains("local")))
				{
					audioEnable = CalculateLocalAudioUrl(mediaUrl, out audioUrl);
				}
				// Audio is enabled only when requested and an audio URL exists. Example:
				// audioEnable true with an empty audioUrl gives false.
				audioEnable = audioEnable && !string.IsNullOrEmpty(audioUrl);

				mediaSession.HideCameraControl = false;
				mediaSession.SourceId = sourceId;
				mediaSession.StreamUrl = mediaUrl;
				mediaSession.AudioStreamUrl = audioUrl;
				// GetRecorderType throws ArgumentException for an empty URL, so an empty media URL
				// stops the update here.
				mediaSession.Recorder = GetRecorderType(mediaUrl);
				mediaSession.AdminPort = GetRecorderAdminPort(mediaUrl);
				mediaSession.IsDomeCamera = domeCamera;
				mediaSession.AudioEnabled = audioEnable;
				mediaSession.OldPan = CameraAction.None;
				mediaSession.OldTilt = CameraAction.None;
				mediaSession.OldPanSpeed = 0;
				mediaSession.OldTiltSpeed = 0;
				mediaSession.TimeZoneLocation = timeZoneLocation;

				// Unsubscribing first keeps a repeated update from attaching the same handlers
				// twice.
				this.UnSubscribeCameraControlEvents(mediaSession);
				mediaSession.UpdateCameraControlVisibility(Visibility.Collapsed);
				this.SubscribeCameraControlEvents(mediaSession);

				if (mediaSession.CamCtrl != null)
				{
					mediaSession.CamCtrl.SetCameraSourceId(sourceId);
					mediaSession.CamCtrl.IsDomeCamera = domeCamera;
				}

				// The audio click handler is removed in every case and attached again only when
				// audio is enabled.
				this.UnSubscribeAudioControlEvents(mediaSession);
				if (audioEnable)
				{
					this.SubscribeAudioControlEvents(mediaSession);
				}

				// Everything starts collapsed; ShowPaneOverlay shows the widgets on Connected or
				// Connecting.
				mediaSession.UpdateAudioControlVisibility(Visibility.Collapsed);
				mediaSession.UpdateUnitNameVisibility(Visibility.Collapsed);
				mediaSession.UpdateCameraNameVisibility(Visibility.Collapsed);
				mediaSession.UpdateDateTimeVisibilty(Visibility.Collapsed);
			}
		}

        /// <summary>
		/// 
		/// </summary>
		/// <param name="mediaUrl"></param>
		/// <param name="audioUrl"></param>
		/// <returns></returns>
		private static bool CalculateLocalAudioUrl(string mediaUrl, out string audioUrl)
		{
			// Only a URL containing "audio" yields an audio URL; any other returns false with an
			// empty string. The last segment becomes "audio", the second-to-last segment is
			// increased by 1073741824, and all segments are rejoined with a trailing slash.
			bool audioEnable = false;
			audioUrl = "";
			if (mediaUrl.ToLower(CultureInfo.CurrentCulture).Contains("audio"))
			{
				string[] splitUrl = mediaUrl.Split(new char[] { '/' });
				splitUrl[splitUrl.Length - 1] = "audio";

				int streamID = Convert.ToInt32(splitUrl[splitUrl.Length - 2], CultureInfo.CurrentCulture);
				streamID = streamID + 1073741824;
				splitUrl[splitUrl.Length - 2] = Convert.ToString(streamID, CultureInfo.CurrentCulture);

				foreach (string s in splitUrl)
				{
					audioUrl = audioUrl + s + "/";
				}

				audioEnable = true;
			}
			return audioEnable;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		/// <returns></returns>
		private bool GetPaneTooSmall(MediaSession mediaSession)
		{
			// Returns true when the pane is too small for name and date text; a null session gives
			// false.
			bool tooSmall = false;

			if (mediaSession != null)
			{
				// On the UI thread, which owns the grid, the grid's own size is tested; off it the
				// overlay decides.
				if (Dispatcher.CurrentDispatcher == this.Dispatcher)
				{
					if (mediaSession.PaneGrid != null)
					{
						// Both sides must be below the limit, and a zero size means the grid is
						// not laid out yet. Example: 180×120 is too small, 250×120 is not, and 0×0
						// is not.
						if (mediaSession.PaneGrid.ActualHeight < 140 &&
							mediaSession.PaneGrid.ActualWidth < 200 &&
							mediaSession.PaneGrid.ActualHeight != 0 &&
							mediaSession.PaneGrid.ActualWidth != 0)
						{
							tooSmall = true;
						}
					}
				}
				else
				{
					tooSmall = this._media.OverlayInstance.PaneTooSmall(mediaSession.PaneId);
				}
			}

			return tooSmall;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="show"></param>
		public bool ShowPaneOverlay(int paneId, bool show)
		{
			// Returns whether the pane had a session; a pane without one changes nothing.
			MediaSession mediaSession;
			bool found = false;
			lock (this._sessionLock)
			{
				if (this._sessionList.TryGetValue(paneId, out mediaSession))
				{
					this.ShowPaneOverlay(show, mediaSession);
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="show"></param>
		/// <param name="mediaSession"></param>
		private void ShowPaneOverlay(bool show, MediaSession mediaSession)
		{
			// show gives Visible and otherwise Collapsed. A widget that fails its own rule gets
			// Hidden whatever show is: PTZ needs the dome overlay and PtzAllowed, audio needs the
			// dome overlay plus audio enabled and allowed, and text needs the name overlay and a
			// pane that is big enough.
			Visibility state = (show ? Visibility.Visible : Visibility.Collapsed);

			//active pan tilt and active audio widget
			bool tooSmall = this.GetPaneTooSmall(mediaSession);

			if (mediaSession != null)
			{
				mediaSession.UpdateCameraControlVisibility(this._isDomeOverlay && mediaSession.PtzAllowed ? state : Visibility.Hidden);
				mediaSession.UpdateAudioControlVisibility(this._isDomeOverlay && (mediaSession.AudioEnabled && mediaSession.AudioAllowed) ? state : Visibility.Hidden);
				mediaSession.UpdateUnitNameVisibility(this._isNameOverlay && !tooSmall ? state : Visibility.Hidden);
				mediaSession.UpdateCameraNameVisibility(this._isNameOverlay && !tooSmall ? state : Visibility.Hidden);
				mediaSession.UpdateDateTimeVisibilty(this._isNameOverlay && !tooSmall ? state : Visibility.Hidden);
			}
		}
		
		/// <summary>
		/// 
		/// </summary>
		private void UpdateStreamingControl()
		{
			// The bar's trick play is on while at least one session is both allowed to stream and
			// able to; otherwise it is turned off.
			bool trickPlayCapable = false;
			lock (this._sessionLock)
			{
				foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
				{
					if (kvp.Value.StreamingAllowed && kvp.Value.StreamingCapable)
					{
						trickPlayCapable = true;
						break;
					}
				}
			}
			if (trickPlayCapable)
			{
				this._trickPlay.EnableTrickPlay();
			}
			else
			{
				this._trickPlay.DisableTrickPlay();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void SubscribeCameraControlEvents(MediaSession mediaSession)
		{
			// A session without a camera control gets no subscriptions; its camera events then
			// never reach this control.
			if (mediaSession.CamCtrl != null)
			{
				mediaSession.CamCtrl.BeginSessionEvent += this.OnBeginSessionEvent;
				mediaSession.CamCtrl.EndSessionEvent += this.OnEndSessionEvent;
				mediaSession.CamCtrl.CameraEvent += this.OnCameraEvent;
				mediaSession.CamCtrl.CameraRequestEvent += this.OnCameraRequest;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void SubscribeAudioControlEvents(MediaSession mediaSession)
		{
			// Clicks on the audio icon go to OnAudioControlMouseDown, which finds the pane from
			// the icon's name.
			if (mediaSession.AudioControl != null)
			{
				mediaSession.AudioControl.MouseDown += this.OnAudioControlMouseDown;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void UnSubscribeCameraControlEvents(MediaSession mediaSession)
		{
			// Mirrors SubscribeCameraControlEvents so a session can be re-wired or torn down
			// without leaving stale handlers.
			if (mediaSession.CamCtrl != null)
			{
				mediaSession.CamCtrl.BeginSessionEvent -= this.OnBeginSessionEvent;
				mediaSession.CamCtrl.EndSessionEvent -= this.OnEndSessionEvent;
				mediaSession.CamCtrl.CameraEvent -= this.OnCameraEvent;
				mediaSession.CamCtrl.CameraRequestEvent -= this.OnCameraRequest;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void UnSubscribeAudioControlEvents(MediaSession mediaSession)
		{
			// Mirrors SubscribeAudioControlEvents.
			if (mediaSession.AudioControl != null)
			{
				mediaSession.AudioControl.MouseDown -= this.OnAudioControlMouseDown;
			}
		}
		#endregion

		#region Overloaded Controlib Handlers
		/// <summary>
		/// OnPipelineCameraInfo, callback function to process the Camera Information.
		/// </summary>
		/// <param name="sourceId">Pipeline specified source id</param>
		/// <param name="cameraId">id of the camera</param>
		/// <param name="cameraName">name of the camera connected to specified source id</param>
		/// <param name="systemName">system or unit name of the NVR</param>
		/// <param name="alarmState">Alarm state</param>
		/// <param name="streamingAvailable"> Boolean to control Trickplay by default it is true </param>
		private void OnPipelineCameraInfo(int sourceId, int cameraId, string cameraName, string systemName, int alarmState,
											bool streamingAvailable, bool isDomeCamera)
		{
			// A negative camera id is ignored; any other id updates names and streaming capability
			// through ProcessCameraInfoEvent.
			if (cameraId >= 0)
			{
				this.ProcessCameraInfoEvent(sourceId, cameraName, systemName, alarmState, streamingAvailable);
			}
		}

		/// <summary>
		/// OnPipelineCameraControlSession, callback functional to process the camera control session.
		/// </summary>
		/// <param name="sourceId">Pipeline specified source id.</param>
		/// <param name="cameraId">Id of the camera.</param>
		/// <param name="sessionId">Session id.</param>
		/// <param name="resultCode">Result code.</param>
		/// <param name="featureList">Feature List of PTZ Commands</param>
        private void OnPipelineCameraControlSession(int sourceId, int cameraId, int sessionId, PipelineResult resultCode,
                                                        CameraFeatureList featureList)
		{
			// Pipeline PTZ session results share ProcessCameraControlEvent with the VideoEdge
			// results.
			this.ProcessCameraControlEvent(sourceId, cameraId, sessionId, resultCode, featureList);
		}

		private void OnVideoEdgeCameraInfoEvent(object sender, VideoEdgeCameraInfoEventArgs e)
		{
			// A null sender or null arguments drop the event.
			if (sender == null || e == null)
			{
				return;
			}

			// Copies every VideoEdge feature flag and limit into the pipeline's feature-list type,
			// so both paths share ProcessCameraControlEvent; a new feature needs a line here as
			// well.
			CameraFeatureList featureList = new CameraFeatureList
			{
				Alarm = e.FeatureList.Alarm,
				ConfigUI = e.FeatureList.ConfigUI,
				Flip = e.FeatureList.Flip,
				Focus = e.FeatureList.Focus,
				Iris = e.FeatureList.Iris,
                Pan = e.FeatureList.Pan,
                Pattern = e.FeatureList.Pattern,
                PatternOnDemand = e.FeatureList.PatternOnDemand,
                PatternDefine = e.FeatureList.PatternDefine,
                PatternMax = e.FeatureList.PatternMax,
                PatternMin = e.FeatureList.PatternMin,
                PatternRepeat = e.FeatureList.PatternRepeat,
                QuickView = e.FeatureList.QuickView,
                QuickViewDefine = e.FeatureList.QuickViewDefine,
                QuickViewMax = e.FeatureList.QuickViewMax,
                QuickViewMin = e.FeatureList.QuickViewMin,
                QuickViewModify = e.FeatureList.QuickViewModify,
				QuickViewOnDemand = e.FeatureList.QuickViewOnDemand,
				Rail = e.FeatureList.Rail,
				Sequence = e.FeatureList.Sequence,
                SequenceDefine = e.FeatureList.SequenceDefine,
                SequenceMax = e.FeatureList.SequenceMax,
                SequenceMin = e.FeatureList.SequenceMin,
                SequenceMinDwell = e.FeatureList.SequenceMinDwell,
                SequenceOnDemand = e.FeatureList.SequenceOnDemand,
                Serial = e.FeatureList.Serial,
                Speed = e.FeatureList.Speed,
                SpeedMax = e.FeatureList.SpeedMax,
                SpeedMin = e.FeatureList.SpeedMin,
                Tilt = e.FeatureList.Tilt,
				Zoom = e.FeatureList.Zoom
			};

			this.ProcessCameraControlEvent(e.SourceId, e.CameraId, e.SessionId, e.Result, featureList);
		}

		/// <summary>
		/// OnNotifySourceError, callback function to process the media stream states
		/// </summary>
		/// <param name="sourceId">Pipeline specified source id</param>
		/// <param name="errorCode">Error code from pipeline</param>
		/// <param name="errorText">Error text</param>
		private void OnNotifySourceError(int sourceId, string errorCode, string errorText)
		{
			// RP02 is never raised as a plain error, while IME1 also draws the failure border.
			bool validError = !string.Equals(errorCode, "RP02", StringComparison.Ordinal);
			bool investigatorError = string.Equals(errorCode, "IME1", StringComparison.Ordinal);
			// Investigator state is read once here, before the dispatcher work below.
			bool investigator = this.PipelineInstance != null ? this.PipelineInstance.Investigator : false;

			// Light copies are taken under the lock, so the dispatcher work below does not read
			// sessions that ClearMediaPane may dispose.
			List<MediaSessionLite> sessions = new List<MediaSessionLite>();
			lock (this._sessionLock)
			{
				foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
				{
					if (kvp.Value.SourceId == sourceId)
					{
						MediaSessionLite session = new MediaSessionLite();
						session.PaneId = kvp.Value.PaneId;
						session.StreamUrl = kvp.Value.StreamUrl;
						session.AudioStreamUrl = kvp.Value.AudioStreamUrl;
						session.AudioAllowed = kvp.Value.AudioAllowed;
						session.AudioEnabled = kvp.Value.AudioEnabled;
						session.PtzAllowed = kvp.Value.PtzAllowed;
						session.SetPtzAllowed = kvp.Value.SetPtzAllowed;
						session.StreamingAllowed = kvp.Value.StreamingAllowed;
						session.IsPtz = kvp.Value.IsDomeCamera;
						session.TrickPlayState = kvp.Value.TrickPlayState;
						session.TimeZoneLocation = kvp.Value.TimeZoneLocation;

						// The copy keeps the old state, so the check below still sees Active or
						// Pending; the live session is marked Fail now.
						if ((kvp.Value.TrickPlayState == MediaTrickState.Active || kvp.Value.TrickPlayState == MediaTrickState.Pending))
						{
							kvp.Value.TrickPlayState = MediaTrickState.Fail;
						}

						sessions.Add(session);
					}
				}
			}

			//we will handle the pipeline error to update overlay text here
			this.Dispatcher.BeginInvoke((Action)delegate()
			{
				// Runs on the UI thread and posted asynchronously, so the pipeline thread is not
				// blocked while panes are cleared and rendered again.
				foreach (MediaSessionLite session in sessions)
				{
					if ((session.TrickPlayState == MediaTrickState.Active) ||
							((session.TrickPlayState == MediaTrickState.Pending) && (!investigator)))
					{
						if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceVerbose)
						{
							MediaPipelineTrace.WriteLineVerbose("Reset Pane: " + session.PaneId);
						}

						// Outside investigator mode a failed trick-play pane is cleared and
						// rendered again from the copy, which puts the same stream back in live
						// view.
						if (!investigator)
						{
							this.ClearMediaPane(session.PaneId);
							// The copy's audio capability is passed again and its pane permissions are put back.
							this.SetRenderMedia(session.StreamUrl, session.PaneId, session.IsPtz, session.AudioEnabled, session.AudioStreamUrl, session.TimeZoneLocation);
							this.SetPanePermissions(session.PaneId, session.PtzAllowed, session.SetPtzAllowed, session.StreamingAllowed, session.AudioAllowed);
						}
						this.HighlightVideoPane(session.PaneId, HighLightAction.TrickPlayFail);

						this.ProcessNotifySourceErrorEvent(session.PaneId, errorCode, errorText, true);
					}
					else if(validError)
					{
						// This error code gets the failure border even for panes that were not in
						// trick play.
						if ( investigatorError )
						{
							this.HighlightVideoPane(session.PaneId, HighLightAction.TrickPlayFail );
						}
						// Panes outside trick play get the error event with the trick-play flag
						// false.
						this.ProcessNotifySourceErrorEvent(session.PaneId, errorCode, errorText, false);
					}
				}
				sessions.Clear();
				sessions = null;
			});
		}

		/// <summary>
		/// OnPipelineNotifyDateTime, callback function to process the timestamp information.
		/// </summary>
		/// <param name="dateTime">The timestamp information in string format.</param>
		/// <param name="dateTimeLocal">The timestamp information in local time in string format.</param>
		private void OnPipelineNotifyDateTime(string dateTime, string dateTimeLocal)
		{
			this.ProcessDateTimeEvent(dateTime, dateTimeLocal);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="state"></param>
        void OnSourceStateChange( int sourceId, SourceState state )
        {
			// Maps a pipeline state change to every pane on the source: a state event is raised,
			// the session's state is stored and each state's pane work runs; then the source as a
			// whole is handled for Disconnected and InTrickPlay.
			if (this.IsDebugLoggingEnabled())
			{
				this._logger.Debug("OnSourceStateChange( " + sourceId + " , " + state + " )");
			}

            // The cast keeps the numeric value, so the two enums must keep matching values.
            MediaSourceState mediaState = (MediaSourceState)state;
            int[] paneIds;

            // When no pane shows the source, no event is raised and the state is ignored.
            if (this.GetPaneIdsFromSourceId(sourceId, out paneIds))
            {
                foreach (int paneId in paneIds)
                {
                    MediaSession session = this.GetMediaSession(paneId);
                    if (session != null)
                    {
						MediaSessionStateChangeEventArgs eventArgs = new MediaSessionStateChangeEventArgs();
						eventArgs.SessionId = session.SessionId;
						eventArgs.PaneId = paneId;
						eventArgs.SourceState = mediaState;
						OnMediaSessionStateChange(eventArgs);
						eventArgs = null;
						
						session.UpdateSourceState( state );

                        // Connected shows the overlay, draws any stored alarm border again and
                        // applies the volume again when this pane plays audio.
                        if (state == SourceState.Connected)
                        {
                            session.HasConnected = true;
                            this.ShowPaneOverlay(true, session);

                            if (session.Alarm != AlarmType.None)
                            {
                                session.SetAlarm();
                            }

                            if (session.PaneId == this._currentAudioPaneId)
                            {
                                this.UpdateStreamingPlaybackAudio(false);
                            }
                        }
                        else if (state == SourceState.Connecting)
                        {
                            // Connecting also shows the overlay and resets the streaming flags,
                            // and it ends any dome camera-control session on this source.
                            session.HasConnected = true;
                            this.ShowPaneOverlay(true, session);
                            session.ExpectingInfoEvent = false;
                            session.StreamingCapable = true;

                            if ((session.CamCtrlStatus != CCStatus.None) && (session.IsDomeCamera) && (session.SourceId == sourceId))
                            {
                                this.StopCameraControlSession(paneId);
                            }
                        }
                        else if (state == SourceState.Disconnected2)
                        {
                            // Disconnected2 ends a dome camera-control session on this source.
                            if ((session.CamCtrlStatus != CCStatus.None) && (session.IsDomeCamera) && (session.SourceId == sourceId))
                            {
                                this.StopCameraControlSession(paneId);
                            }
                        }
                    }
                }

                // Runs once per source after all panes are updated.
                switch (mediaState)
                {
                    case MediaSourceState.Disconnected:
                        SourceState currentState;
                        // The pipeline is asked again; the source leaves trick play only when it
                        // is not Disconnected2, Connecting or Cached by then.
                        if (this.PipelineInstance != null && PipelineInstance.GetSourceState(sourceId, out currentState) == PipelineResult.OperationOK &&
                           (currentState != SourceState.Disconnected2 && currentState != SourceState.Connecting && currentState != SourceState.Cached))
                        {
                            this.BeginInvokeAsNessessary(() => this.RemoveSourceFromTrickPlay(sourceId));
                        }
                        break;

					// Pipeline confirmation that the source joined the group: OnSourceInTrickPlay
					// marks its panes Active. Both cases change the trick-play selection, which the
					// pane clicks change on the UI thread, so they run there.
					case MediaSourceState.InTrickPlay:
						this.BeginInvokeAsNessessary(() => this.OnSourceInTrickPlay(sourceId));
						break;
                }
            }
		}

		/// <summary>
		/// OnConnectionUp, callback function to process the media stream connection.
		/// </summary>
		/// <param name="sourceId">Pipeline specified source id.</param>
		private void OnConnectionUp(int sourceId)
		{
			// Every pane on the source gets the connection-up handling.
			int[] paneIds;
			if (this.GetPaneIdsFromSourceId(sourceId, out paneIds))
			{
				foreach (int paneId in paneIds)
				{
					this.ProcessMediaPaneConnectionUp(paneId);
				}
			}
		}
	
		/// <summary>
		/// OnConnectionDown, callback function to process the media stream disconnection.
		/// </summary>
		/// <param name="sourceId">Pipeline specified source id.</param>
		private void OnConnectionDown(int sourceId)
		{
			int[] paneIds;
			if (this.GetPaneIdsFromSourceId(sourceId, out paneIds))
			{
				foreach (int paneId in paneIds)
				{
					this.ProcessMediaPaneConnectionDown(paneId);
				}
			}
		}

		/// <summary>
		/// ProcessMediaPaneConnectionUp, callback function to process media pane connection.
		/// </summary>
		/// <param name="paneId">PaneId.</param>
		private void ProcessMediaPaneConnectionUp(int paneId)
		{
			// A dome camera's control session ends on both connection up and down. ConnectionUp is
			// recorded because ProcessBeginCameraControlSession refuses dome control while it is
			// false. The event is raised even when the pane has no session.
			MediaSession session = this.GetMediaSession(paneId);
			if (session != null)
			{
				if (session.CamCtrl != null && session.IsDomeCamera)
				{
					this.ProcessEndCameraControlSession(paneId, session);
				}

				session.ConnectionUp = true;
			}
			MediaPipelineEventArgs e = new MediaPipelineEventArgs();
			if (e != null)
			{
				e.PaneId = paneId;
				OnMediaConnectionUp(e);
			}
		}

		/// <summary>
		/// ProcessMediaPaneConnectionDown, callback function to process media pane connection.
		/// </summary>
		/// <param name="paneId">PaneId.</param>
		private void ProcessMediaPaneConnectionDown(int paneId)
		{
			// Same as ProcessMediaPaneConnectionUp, with ConnectionUp set false and the down event
			// raised.
			MediaSession session = this.GetMediaSession(paneId);
			if (session != null)
			{
				if (session.CamCtrl != null && session.IsDomeCamera)
				{
					this.ProcessEndCameraControlSession(paneId, session);
				}

				session.ConnectionUp = false;
			}
			MediaPipelineEventArgs e = new MediaPipelineEventArgs();
			if (e != null)
			{
				e.PaneId = paneId;
				OnMediaConnectionDown(e);
				e = null;
			}
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sourceId">Pipeline specified source ID.</param>
        /// <param name="errorCode">Type of error that occured.</param>
		private void OnSourceInitialConnectFailed(int sourceId, int errorCode)
		{
			// Forwards the pipeline's initial-connect failure with its source id and error code.
			MediaSourceInitialConnectFailedEventArgs eventArgs = new MediaSourceInitialConnectFailedEventArgs();
			eventArgs.SourceId = sourceId;
			eventArgs.ErrorCode = errorCode;
			OnMediaSourceFailedOnInitialConnect(eventArgs);
			eventArgs = null;
        }

		/// <summary>
		/// Get RecorderType from media Uri.
		/// </summary>
		/// <param name="mediaUri"></param>
		/// <returns>RecorderType: NetworkTransformPlayback; NetworkVideoRecorder</returns>
		private static RecorderType GetRecorderType(string mediaUri)
		{
			RecorderType retVal = RecorderType.UnknownRecorder;
			if (mediaUri.Length < 1)
			{
				throw new ArgumentException("Invalid Media URI", "mediaUri");
			}

			// Each length check keeps Substring in range; a seven-character URL cannot match an
			// eight-letter prefix.
			if ((mediaUri.Length > 7)
				 && mediaUri.ToLower(CultureInfo.CurrentCulture).Substring(0, 8).Equals("velnerio"))
			{
				retVal = RecorderType.NetworkTransformPlayback;
			}
			else if ((mediaUri.Length > 2)
					 && mediaUri.ToLower(CultureInfo.CurrentCulture).Substring(0, 3).Equals("nvr"))
			{
				retVal = RecorderType.NetworkVideoRecorder;
			}
			else if ((mediaUri.Length > 3)
					 && mediaUri.ToLower(CultureInfo.CurrentCulture).Substring(0, 4).Equals("wnvr"))
			{
				retVal = RecorderType.NetworkVideoRecorder;
			}
			else if ((mediaUri.Length > 4)
					 && mediaUri.ToLower(CultureInfo.CurrentCulture).Substring(0, 5).Equals("local"))
			{
				retVal = RecorderType.LocalMotionJpegRecorder;
			}

			return retVal;
		}

		/// <summary>
		/// Get VideoEdge Recorder Admin Port from media Uri.
		/// </summary>
		/// <param name="mediaUri">mediaUri is expected to form like below: 
		/// "nvr://203.0.113.10/185?commport=8290" and commport value is VE Admin Port</param>
		/// <returns>VE Admin Port number if exsit; Default -1</returns>
		private static int GetRecorderAdminPort(string mediaUri)
		{
			// Reads the port from the commport query value, which must parse to an integer above
			// 0; otherwise the result is -1.
			int adminPort = -1;
			if (string.IsNullOrEmpty(mediaUri))
			{
				return adminPort;
			}
			
			try
			{
				// A URL that is not a valid URI throws UriFormatException, which is caught below
				// and gives -1.
				Uri uri = new Uri(mediaUri);
				if (string.IsNullOrEmpty(uri.Query))
				{
					return adminPort;
				}

				string[] queryParts = uri.Query.Split('?', '=', '&');
				if (queryParts != null)
				{
					int length = queryParts.GetLength(0);
					// The loop stops one short of the end so queryParts[i + 1] is always in range; the
					// key match is case-sensitive.
					for(int i = 0; i < length - 1; i++)
					{
						if(!string.IsNullOrEmpty( queryParts[i]))
						{
							if ((queryParts[i] == "commport") && !string.IsNullOrEmpty(queryParts[i + 1]))
							{
								int port = 0;
								if (int.TryParse(queryParts[i + 1], out port) && port > 0)
								{
									adminPort = port;
									break;
								}
							}
						}
					}
				}
				uri = null;
				queryParts = null;
			}
			catch (UriFormatException)
			{
			}
			return adminPort;
		}

		#endregion

		#region Pane Processing Handlers

		/// <summary>
		/// Updates the date/time overlays and the trick play time from the pipeline time stamps
		/// </summary>
		/// <param name="dateTimeXml"></param>
		/// <param name="dateTimeLocal"></param>
		private void ProcessDateTimeEvent(string dateTimeXml, string dateTimeLocal)
        {

			// Reads the timestamp XML for all sources, writes each pane's date text and frame-rate
			// label, and moves the bar's clock to the first source that drives it. It returns at
			// once when the name overlay is off, so the bar's clock is not updated then. Any
			// exception is swallowed.
			try
			{
				if(this._sourceListSerializer == null || !this._isNameOverlay  )
				{
					return;
				}

				//* deseialze sourcelist */
				SourceList sources = null;
				// The reader is closed right after parsing, so the parsed object is the only copy
				// kept.
				StringReader reader = new StringReader(dateTimeXml);
				try
				{
					System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
					// DTDs are refused and no resolver is set, so the XML cannot pull in outside
					// entities.
					settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					sources = (SourceList)this._sourceListSerializer.Deserialize(System.Xml.XmlReader.Create(reader, settings));
				}
				catch(Exception e)
				{
					if ( MediaPipelineTrace.MediaPipelineTraceSwitch.TraceError)
					{
						MediaPipelineTrace.WriteLineError(e.Message);
						MediaPipelineTrace.WriteLineError("Date/Time XML: \n" + dateTimeXml);
						MediaPipelineTrace.WriteLineError("Date/Time Local: " + dateTimeLocal);
					}
				}
				reader.Close();
				reader.Dispose();
				reader = null;

				// A parse failure leaves sources null, which is only traced; nothing is updated.
				if (sources != null && sources.Source != null)
				{//* udpate overlay of each source */
					// Cleared by the first source that drives the bar, so later sources in the
					// same callback leave the bar's time alone.
					bool selected = true;
					foreach (Source source in sources.Source)
					{
						// A source whose local or UTC time is missing is skipped.
						if (source.DateTimeLocal == DateTime.MinValue
							 || source.DateTimeUTC == DateTime.MinValue)
						{
							continue;
						}

						string timeZone = string.Empty;
						lock (this._sessionLock)
						{
							string formattedDateTime = string.Empty;
							int[] paneIds;
							if (this.GetPaneIdsFromSourceId(source.SourceId, out paneIds))
							{
								foreach (int paneId in paneIds)
								{
									MediaSession mediaSession;
									if (this._sessionList.TryGetValue(paneId, out mediaSession))
									{
										// UTC text wins; otherwise local text, with the zone name
										// in brackets when the source gives one.
										if (this._isUtcOverlay)
										{
											formattedDateTime = string.Format(CultureInfo.CurrentCulture, "{0} {1}", new Object[] { source.DateTimeUTC.ToShortDateString(), source.DateTimeUTC.ToLongTimeString() });
										}
										else if ( string.IsNullOrEmpty(source.zone))
										{
											formattedDateTime = string.Format(CultureInfo.CurrentCulture, "{0} {1}", new Object[] { source.DateTimeLocal.ToShortDateString(), source.DateTimeLocal.ToLongTimeString() });
										}
										else
										{
											formattedDateTime = string.Format(CultureInfo.CurrentCulture, "{0} {1} ({2})", new Object[] { source.DateTimeLocal.ToShortDateString(), source.DateTimeLocal.ToLongTimeString(), source.zone });
										}

                                        // Example: 7.5 images per second becomes "[07.5]" and 12
                                        // becomes "[12.0]", in invariant culture.
                                        mediaSession.UpdateDateTime(formattedDateTime, String.Format(CultureInfo.InvariantCulture, "[{0:00.0}]", source.IPS));
										// The time zone of the last matching pane is handed to the
										// bar.
										timeZone = mediaSession.TimeZoneLocation;
									}

									//if the paneId has two sourceid of audio and video.
									if (selected && this._inTrickPlay.Count == 0 && this._selectedForTrickPlay.Contains(paneId))
									{
										selected = false;
										if (this._trickPlay != null)
										{
											this._trickPlay.CurrentDateTime = source.DateTimeUTC;
											this._trickPlay.CurrentLocalDateTime = source.DateTimeLocal;
											this._trickPlay.TimeZone = timeZone;
										}
									}
								}
							}
						}

						//if this is a local playback, there is no trick play session, but there is a selected session.
						if (selected)
						{
							// Used when nothing is selected and nothing is in trick play, or when
							// the source itself is in the group.
							if ((this._inTrickPlay.Count == 0 && this._selectedForTrickPlay.Count == 0) || (this._inTrickPlay.Contains(source.SourceId)))
							{
								selected = false;
								if (this._trickPlay != null)
								{
									this._trickPlay.CurrentDateTime = source.DateTimeUTC;
									this._trickPlay.CurrentLocalDateTime = source.DateTimeLocal;
									this._trickPlay.TimeZone = timeZone;
								}
							}
						}
					}
				}
			}
			catch
			{
			}
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        void OnEndSessionEvent( object sender, CameraControlEventArgs e)
        {
            // The pane comes from the event, so a control ending its own session needs the right
            // pane id.
            this.StopCameraControlSession(e.PaneId);
        }

        /// <summary>
        /// The status of a file transfer in progress
        /// </summary>
        /// <param name="sourceId"></param>
        /// <param name="error"></param>
        /// <param name="fileName"></param>
        /// <param name="systemName"></param>
        /// <param name="streams"></param>
        /// <param name="percentComplete"></param>
        /// <param name="transferStarted"></param>
        /// <param name="estimateEnd"></param>
        private void OnFileTransferInfo(int sourceId, PipelineResult error, string fileName, string systemName, string streams, int percentComplete, ValueType transferStarted, ValueType estimateEnd)
		{
			// Arguments are built only when someone listens. Streams arrive as "id=flag;" pairs.
			// Example: "4=1;5=0;" gives stream 4 with audio and stream 5 without.
			if (this.OnFileTransfer != null)
			{
				MediaTransferEventArgs eventArgs = new MediaTransferEventArgs();

				string[] splitStreams = streams.Split( new char[] { ';' } );
				foreach ( string s in splitStreams )
				{
					if ( s.Length != 0 )
					{
						string[] splitStream = s.Split( new char[] { '=' } );
						VideoStreamStruct streamItem = new VideoStreamStruct();
						streamItem.StreamId = Convert.ToUInt32( splitStream[0], CultureInfo.CurrentCulture );
						streamItem.HasAudio = Convert.ToUInt32( splitStream[1], CultureInfo.CurrentCulture ) == 1;
						eventArgs.VideoStreams.Add( streamItem );
					}
				}

				eventArgs.SourceId = sourceId;
				eventArgs.Error = error;
				eventArgs.FileName = fileName;
				eventArgs.SystemName = systemName;
				eventArgs.PercentageComplete = percentComplete;
				// Both times arrive boxed and are unboxed to DateTime; a box holding any other
				// type throws InvalidCastException.
				eventArgs.TransferStarted = (DateTime)transferStarted;
				eventArgs.EstimateEnd = (DateTime)estimateEnd;

				this.OnFileTransfer(this, eventArgs);
				eventArgs = null;
			}
		}

		 /// <summary>
        /// The status of video decompression in progress
        /// </summary>
        /// <param name="status"></param>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="percentComplete"></param>
        private void OnFileDecompressProgressInfo(PipelineResult status, string source, string destination, int percentComplete)
        {
			// The decompression progress is forwarded only when someone listens.
			if (this.OnFileDecompressProgress != null)
			{
				FileDecompressEventArgs e = new FileDecompressEventArgs();
				e.PercentageComplete = percentComplete;
				e.Source = source;
				e.Destination = destination;
				e.Status = status;
				this.OnFileDecompressProgress(this, e);
				e = null;
			}
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="current"></param>
        /// <param name="duration"></param>
		private void OnPlaybackInfo(int current, int duration)
		{
            // The pipeline's current position and duration are widened to long for the bar's
            // slider.
            this._trickPlay.SetSliderTimes((long)current, (long)duration);
		}

		#region Camera Control Programming
		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="mediaSession"></param>
		private void ProcessEndCameraControlSession(int paneId, MediaSession mediaSession)
		{
			// An open session (id above -1) ends in one of two ways: for a dome camera on a
			// network video recorder it is dropped locally, and otherwise the pipeline is told to
			// end the PTZ session. The widget is then turned off and status reset, and the session
			// event with -2006 is raised only when a session had been open.
			if ((paneId > -1) && (mediaSession != null))
			{
				bool kill = false;

				if (mediaSession.CamCtrlSessionId > -1)
				{
					// VE
					if (mediaSession.IsDomeCamera && (mediaSession.Recorder == RecorderType.NetworkVideoRecorder) && (this._veInstance != null))
					{
						mediaSession.CamCtrlStatus = CCStatus.None;
						mediaSession.CamCtrlSessionId = -1;                        
					}
					else
					{
						// Example: session id 12 on an "velnerio" source goes to EndPtzSession and
						// then raises the event; id -1 only resets the widget.
						this.PipelineInstance.EndPtzSession(paneId, mediaSession.SourceId, mediaSession.CamCtrlSessionId);
					}

					kill = true;
				}

				// The widget and status are reset even without an open session, which clears a
				// request still waiting for its result.
				if (mediaSession.CamCtrl != null)
				{
					mediaSession.CamCtrl.StartCameraControl(false);
					mediaSession.CamCtrlStatus = CCStatus.None;
					mediaSession.CamCtrlSessionId = -1;					
				}

				if (kill)
				{
					MediaPipelineEventArgs e = new MediaPipelineEventArgs();
					e.PaneId = paneId;
					e.Result = true;
					e.StatusCode = -2006;
					this.OnCameraControlSession(e);
					e = null;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		public bool IsCameraControlEnabled(int paneId)
        {
            // True only once ProcessCameraControlEvent has marked the session Active; a request
            // still waiting counts as false.
            MediaSession session = this.GetMediaSession(paneId);
            if (session != null)
            {
                return session.CamCtrlStatus == CCStatus.Active;
            }
            return false;
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		public bool IsMouseOverOverlayControls(int paneId)
		{
			MediaSession session = GetMediaSession(paneId);
			return IsMouseOverOverlayControls(session);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="session"></param>
		/// <returns></returns>
		private static bool IsMouseOverOverlayControls(MediaSession session)
		{
			// Audio icon and camera control are checked so a click on them does not also select
			// the pane.
			if (session != null)
			{
				if (session.AudioControl != null && session.AudioControl.IsMouseOver == true)
				{
					return true;
				}
				if (session.CamCtrl != null && session.CamCtrl.IsMouseOverCameraControls)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region MouseDown Handler

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseDown(object sender, System.Windows.Input.MouseEventArgs e)
		{
			// A left click on a connected pane, away from its widgets, selects every pane showing
			// the same source when trick play is both possible and allowed, and otherwise blinks a
			// failure border on those panes.
			int paneId = -1;
			MediaSession session = null;

			if (this.IsVisible)
			{
				// The position is converted to screen coordinates because the overlay looks up
				// panes by screen point.
				Point point = PointToScreen(e.GetPosition(this));
				paneId = GetPaneIdFromPoint(point);
				session = GetMediaSession(paneId);
			}

			if (this.IsVisible && e.LeftButton == MouseButtonState.Pressed)
			{
				try
				{
					if (session != null)
					{
						// A pane that never connected ignores the click, so panes with no video
						// are not selected.
						if (!IsMouseOverOverlayControls(session) && session.HasConnected)
						{
							if (session.StreamingCapable && session.StreamingAllowed)
							{
								int[] sharedPaneIds;
								if (this.GetPaneIdsFromSourceId(session.SourceId, out sharedPaneIds))
								{
									foreach (int sharedPaneId in sharedPaneIds)
									{
										// Clicking a pane that is already selected again clears
										// it, because HighlightVideoPane turns a repeated select
										// into a clear.
										this.HighlightVideoPane(sharedPaneId, HighLightAction.TrickPlaySelect);
									}
								}
							}
							else
							{
								if (this.IsDebugLoggingEnabled())
								{
									this._logger.Debug(session.PaneId + " StreamingCapable(" + session.StreamingCapable + ") StreamingAllowed(" + session.StreamingAllowed + ")");
								}
								int[] sharedPaneIds;
								if (this.GetPaneIdsFromSourceId(session.SourceId, out sharedPaneIds))
								{
									foreach (int sharedPaneId in sharedPaneIds)
									{
										this.HighlightVideoPane(sharedPaneId, HighLightAction.TrickPlaySelectFail);
									}
								}
							}
						}
					}
					else
					{
						// Written whether debug logging is on or not; log4net drops it when debug
						// is off.
						this._logger.Debug("Unable to highlight pane " + paneId + ", invalid session on this pane");
					}
				}
				catch (InvalidOperationException)
				{
					// Code in CameraControl chooses to change the status without locking
					// if the contained list of lists is changed we could get an invalid
					// operation but it has not yet been observed
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// Wheel input over the panes goes to the bar, which handles it in its own way.
			if (this._trickPlay != null)
			{
				this._trickPlay.OnExternalMouseWheel(e);
			}
		}
		#endregion

		#region Pane Colors

		/// <summary>
		/// Returns None when the pane has no session.
		/// </summary>
		public MediaTrickState GetTrickPlayState(int paneId)
		{
			MediaTrickState state = MediaTrickState.None;

			MediaSession session = null;
			lock (this._sessionLock)
			{
				this._sessionList.TryGetValue(paneId, out session);
				if (session != null)
				{
					state = session.TrickPlayState;
				}
			}
			return state;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="eventType"></param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void HighlightVideoPane(int paneId, HighLightAction eventType)
		{
			// Draws a pane's border and updates its trick-play and alarm state. Investigator mode
			// draws nothing. Select gives a yellow dashed border, Active yellow solid, SelectFail
			// a blue blink, Fail blue, and alarms set an alarm border unless the pane is playing.
			// The rectangle is updated only where update is set.
			if (this._trickPlay.Mode == Mode.Investigator)
			{
				return;
			}

			// A select after a group is built is ignored, so clicks cannot change a running group.
			if (eventType == HighLightAction.TrickPlaySelect && !this._startTrickPlay)
			{
				return;
			}

			bool deselect = false;
			MediaSession session = this.GetMediaSession(paneId);
			if ((session != null) && (null != session.InnerRect))
			{
				// Selecting a pane that is already selected clears it when its source is not
				// playing yet; when the source is playing, the call returns without a change.
				if((eventType == HighLightAction.TrickPlaySelect) && (session.TrickPlayState == MediaTrickState.Selected))
				{
					if(!this._inTrickPlay.Contains(session.SourceId))
					{
						eventType = HighLightAction.TrickPlayClear;
						// deselect makes the clear case also take the session out of trick play.
						deselect = true;
					}
					else
					{
						return;
					}
				}

				// Defaults give a thin solid transparent border, the plain look for a cleared
				// pane.
				SolidColorBrush colour = Brushes.Transparent;
				double innerRectangleThickness = 0.5;
				DoubleCollection innerRectangleDashedArray = this._solidCollection;
				bool update = false;


				switch (eventType)
				{
					// The pane is added to the selection once and marked Selected; a source
					// already in the group returns without a change.
					case HighLightAction.TrickPlaySelect:
						if (!this._inTrickPlay.Contains( session.SourceId ))
						{
							if(!this._selectedForTrickPlay.Contains(paneId))
							{
								this._selectedForTrickPlay.Add(paneId);
							}
                            colour = Brushes.Yellow;
							innerRectangleThickness = 2;
							innerRectangleDashedArray = this._dashedCollection;
							session.TrickPlayState = MediaTrickState.Selected;
							update = true;
						}
						else
						{
							return;
						}
						break;
					// Active clears any alarm border, which is why alarms are only recorded while
					// a pane plays.
					case HighLightAction.TrickPlayActive:
                        if(this._inTrickPlay.Contains( session.SourceId ))
						{
						    colour = Brushes.Yellow;
						    innerRectangleThickness = 2;
							session.ClearAlarm();
							session.TrickPlayState = MediaTrickState.Active;
						    update = true;
					}
						break;
                    case HighLightAction.TrickPlaySelectFail:
						if(!this._inTrickPlay.Contains( session.SourceId ) && !this._selectedForTrickPlay.Contains( paneId ) )
						{
							// The border blinks instead of staying drawn, so update stays false
							// and the rectangle is untouched.
							session.StartBlinkingHighlight( Colors.Blue, 3, 2 );
						}
                        break;
					// The alarm type is stored even while the pane plays; OnSourceStateChange
					// draws the stored alarm again on Connected.
					case HighLightAction.CustomAlarm:
						if ( session.TrickPlayState != MediaTrickState.Active )
						{
							session.SetAlarm();
						}
						session.Alarm = AlarmType.Custom;
						break;
					case HighLightAction.VideoLoss:
						if(session.TrickPlayState != MediaTrickState.Active)
						{
							session.SetAlarm();
						}
						session.Alarm = AlarmType.VideoLoss;
						break;
					case HighLightAction.MotionAlarm:
						if(session.TrickPlayState != MediaTrickState.Active)
						{
							session.SetAlarm();
						}
						session.Alarm = AlarmType.Motion;
						break;
					// A failed pane stays in the selection with a blue border.
					case HighLightAction.TrickPlayFail:
						session.TrickPlayState = MediaTrickState.Fail;
						innerRectangleThickness = 2;
						colour = Brushes.Blue;
						update = true;
						if(!this._selectedForTrickPlay.Contains(paneId))
						{
							this._selectedForTrickPlay.Add(paneId);
						}
						break;
					case HighLightAction.TrickPlayClear:
						session.TrickPlayState = MediaTrickState.None;
						update = true;
						if (deselect)
						{
							this.RemoveSessionFromTrickPlay(session);
						}
						break;
					// Clear and any unlisted action remove the alarm and draw the default border.
					default:
						update = true;
						session.Alarm = AlarmType.None;
						session.ClearAlarm();
						break;
				}

				// Any selection switches the bar's trick play on, so the operator can press Play.
				if (this._selectedForTrickPlay.Count > 0 && !this._trickPlay.IsTrickPlayEnabled)
				{
					this._trickPlay.EnableTrickPlay();
				}

				if(update)
				{
					session.UpdateInnerRectangleColour(colour );
					session.UpdateInnerRectangleThickness( innerRectangleThickness );
					session.UpdateInnerRectangleDashedArray( innerRectangleDashedArray );
				}
			}
		}
		#endregion

		#region Audio

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnAudioControlMouseDown( object sender, System.Windows.Input.MouseButtonEventArgs e )
		{
			// The pane id comes from the third underscore-separated part of the icon's Name.
			// Example: "audio_icon_3" gives pane 3. Convert.ToInt16 throws for ids above 32767.
			// Marking the event handled keeps normal bubbling handlers, such as OnMouseDown, from
			// receiving the click.
			if ( sender != null )
			{
				AudioPlayIcon audio = sender as AudioPlayIcon;
                int paneId = -1;

				if (audio.Name.Length > 0)
				{
					paneId = Convert.ToInt16(audio.Name.Split('_').ElementAt(2), CultureInfo.InvariantCulture);
					this.ProcessAudioControlEvent(paneId);
				}
			}
			e.Handled = true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		private void OnAudioNotificationEvent(AudioNotificationEventArgs e)
		{
			// No audio playing stops the current stream. Hardware free or unavailable raises an
			// error event and stores the state, along with whether a subscriber received it.
			MediaPipelineEventArgs eventArgs = null;
			switch (e.NotificationEvent)
			{
				case ENotificationAudio.ENoAudioStreamPlaying:
					this.StopCurrentAudioStream();
					break;
				case ENotificationAudio.EhwAudioFree:
					eventArgs = new MediaPipelineEventArgs();
					eventArgs.ErrorCode = "AudioHardwareAvailable";
					eventArgs.Result = false;
					this.OnMediaPipelineError(eventArgs);
                    // eventArgs.Handled is true only when a subscriber existed, so the stored
                    // state says whether anyone was told.
                    this.AudioConnectionStatus = new AudioConnectionState(true, eventArgs.Handled);
					eventArgs = null;
					break;
				case ENotificationAudio.EhwAudioUnAvailable1:
					eventArgs = new MediaPipelineEventArgs();
					eventArgs.ErrorCode = "AudioHardwareUnavailable";
					eventArgs.Result = false;
					this.OnMediaPipelineError(eventArgs);
                    this.AudioConnectionStatus = new AudioConnectionState(false, eventArgs.Handled);
					eventArgs = null;
					break;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		private void ProcessAudioControlEvent(int paneId)
		{
			// Toggles a pane's live audio, with at most one pane playing: clicking another pane
			// first stops the current stream. Turning audio off also takes its source out of the
			// group and may end trick play; turning it on starts the stream and ties it to the
			// pane's video. The audio event carries the new on or off state.
			if (paneId > -1)
			{
				if (this._currentAudioPaneId > -1 && paneId != this._currentAudioPaneId)
				{
					this.StopCurrentAudioStream();
				}

				MediaSession session = this.GetMediaSession(paneId);
				if (session != null)
				{
					MediaPipelineEventArgs e = new MediaPipelineEventArgs();
					e.PaneId = paneId;
					if (session.AudioControl != null)
					{
						if (session.AudioControl.IsAudioEnable)
						{
							session.AudioControl.DisableAudioIcon();
							this._currentAudioPaneId = -1;
							e.Result = false;
							this.StopAudioStream(session.AudioStreamUrl, session.AudioSourceId);
							bool removed = false;
							// When the audio source leaves an otherwise empty group, trick play
							// ends fully if nothing is selected; otherwise only the bar leaves
							// trick play.
							lock (this._inTrickPlayLock)
							{
								if (this._inTrickPlay.Contains(session.AudioSourceId))
								{
									this._inTrickPlay.Remove(session.AudioSourceId);
									removed = true;
								}
							}
						if ( removed && this._inTrickPlay.Count == 0 )
						{
							if ( this._selectedForTrickPlay.Count == 0 )
							{
								this.ExitTrickPlaySession( true, false );
							}
							else
							{
								this._trickPlay.ExitTrickPlay();
							}
						}
							// -1 marks that the pane has no audio stream, which keeps
							// SetTrickPlaySelection from adding it.
							session.AudioSourceId = -1;
						}
						else
						{
							session.AudioControl.EnableAudioIcon();
							this._currentAudioPaneId = paneId;
							e.Result = true;
							// StartAudioStream applies the bar's volume, or 0 when muted, right
							// after rendering.
							session.AudioSourceId = this.StartAudioStream(session.AudioStreamUrl);
							// The audio source is tied to the pane's video source at the pipeline.
							this.PipelineInstance.AssignAudioToVideo(session.AudioSourceId, session.SourceId);
						}
					}
					this.OnMediaPipelineAudio(e);
					e = null;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void StopCurrentAudioStream()
		{
			// Turns the icon off and stops the stream; _currentAudioPaneId is left unchanged.
			if (this._currentAudioPaneId > -1)
			{
				MediaSession session = this.GetMediaSession(this._currentAudioPaneId);
				if (session != null && session.AudioControl != null)
				{
					session.AudioControl.DisableAudioIcon();
					this.StopAudioStream(session.AudioStreamUrl, session.AudioSourceId);
					session.AudioSourceId = -1;
				}
			}
		}

		/// <summary>
		/// The volume applies only while a pane plays audio and has an icon; otherwise nothing
		/// happens.
		/// </summary>
		public void SetCurrentAudioStreamVolume( int volume )
		{
			if ( this._currentAudioPaneId > -1 )
			{
				MediaSession session = this.GetMediaSession( this._currentAudioPaneId );
				if ( session != null && session.AudioControl != null )
				{
					this.SetAudioVolume( volume );
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="audioUrl"></param>
		/// <returns></returns>
		private int StartAudioStream(string audioUrl)
		{
			// new Uri throws UriFormatException for a malformed audio URL. The volume is set by
			// URL right away: 0 when the bar is muted, otherwise its current volume.
			int audioSourceId = -1;
			this.PipelineInstance.RenderAudioStream(new Uri(audioUrl), out audioSourceId);
			int retVal;
			if (!this._trickPlay.IsAudioMute)
			{
				this.PipelineInstance.SetAudioVolume(audioUrl, this._trickPlay.CurrentVolume, out retVal);
			}
			else
			{
				this.PipelineInstance.SetAudioVolume(audioUrl, 0, out retVal);
			}
			return audioSourceId;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="audioUrl"></param>
		/// <param name="audioSourceId"></param>
		private void StopAudioStream(string audioUrl, int audioSourceId)
		{
			// An empty audio URL means there is no stream to stop.
			if (audioUrl.Length > 0 && this._media != null)
			{
				this._media.StopMediaStream(audioSourceId);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="audioVolume"></param>
		private void SetAudioVolume(int audioVolume)
		{
			// Needs a current audio pane and an audio URL of at least three characters; otherwise
			// the volume is not sent.
			if (this._currentAudioPaneId > -1)
			{
				MediaSession session = this.GetMediaSession(this._currentAudioPaneId);
				string audioUrl = string.Empty;
				if (session != null && session.AudioStreamUrl.Length >= 3 )
				{
					audioUrl = session.AudioStreamUrl;
					if (audioUrl.Length > 0)
					{
						int retVal;
						this.PipelineInstance.SetAudioVolume(audioUrl, audioVolume, out retVal);
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="muteAudio"></param>
		private void UpdateStreamingPlaybackAudio(bool muteAudio)
		{
			// A muted bar keeps its own muting, so nothing is changed; otherwise the volume is set
			// to 0 or to the bar's current volume.
			if (this._trickPlay.IsAudioMute)
			{
				return;
			}

			int volume = muteAudio ? 0 : this._trickPlay.CurrentVolume;
			this.SetAudioVolume(volume);
		}
		#endregion

		#region Camera Control

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCameraEvent( object sender, CameraControlEventArgs e )
		{
			this.ProcessCameraControlAction(e);   
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCameraRequest( object sender, CameraRequestEventArgs e )
		{
			this.ProcessCameraRequestAction( e );
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnBeginSessionEvent(object sender, CameraControlEventArgs e)
		{
			this.ProcessBeginCameraControlSession(e.PaneId, e.SourceId, e.DomeCamera);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="sourceId"></param>
		/// <param name="domeCamera"></param>
		private void ProcessBeginCameraControlSession(int paneId, int sourceId, bool domeCamera)
		{
			// A dome camera with its connection down is refused with CCError. With no session
			// open, the status moves to Requested and the start runs on a thread-pool thread; the
			// result arrives through ProcessCameraControlEvent. A session already requested or
			// active raises -2007 and shows the widget again. A pane without a session raises
			// CCError.
			if (paneId > -1)
			{
				MediaSession mediaSession = this.GetMediaSession(paneId);

				if (mediaSession != null)
				{
					if ((!mediaSession.ConnectionUp) && (mediaSession.IsDomeCamera))
					{
						if (mediaSession.CamCtrl != null)
						{
							mediaSession.CamCtrl.StartCameraControl(false);
						}

                        // The trick-play flag on the error is true when the pane is in any
                        // trick-play state.
                        ProcessNotifySourceErrorEvent(paneId, "CCError", string.Empty, mediaSession.TrickPlayState != MediaTrickState.None);

						return;
					}
					else if (mediaSession.CamCtrlStatus == CCStatus.None)
					{
						// The pan/tilt memory is cleared so the first move of the new session is
						// not combined with an old one.
						mediaSession.OldPan = CameraAction.None;
						mediaSession.OldTilt = CameraAction.None;
						mediaSession.OldPanSpeed = 0;
						mediaSession.OldTiltSpeed = 0;

						// Requested must be set before the async start, because
						// ProcessCameraControlEvent acts only on sessions in that state.
						this.UpdatePtzSession(paneId, CCStatus.Requested, -1);
                        System.Threading.WaitCallback asyncPTZStart = delegate { 
                        // A dome camera on a network video recorder asks the VideoEdge manager for
                        // its feature list, and everything else asks the pipeline for a PTZ
                        // session.
                        if (domeCamera && (mediaSession.Recorder == RecorderType.NetworkVideoRecorder) && (this._veInstance != null))
                        {
							this._veInstance.GetCameraFeatureList(sourceId, mediaSession.StreamUrl);
                        }
                        else
                        {
							this.PipelineInstance.StartPtzSession(paneId, sourceId, domeCamera);
                        }

                        // A camera that is not a dome gets its control at once: the virtual
                        // widget, Active status with session id 0, and event -2007.
                        if (!domeCamera)
                        {
							this.DisplayVirtualCameraControl(paneId);
                            this.UpdatePtzSession(paneId, CCStatus.Active, 0);
                            MediaPipelineEventArgs eventArgs = new MediaPipelineEventArgs();
                            eventArgs.PaneId = mediaSession.PaneId;
                            eventArgs.Result = true;
                            eventArgs.StatusCode = -2007;
                            this.OnCameraControlSession(eventArgs);
                            eventArgs = null;
                        }
                        };
                            
                        ThreadPool.QueueUserWorkItem(asyncPTZStart);
					}
					else
					{
						MediaPipelineEventArgs eventArgs = new MediaPipelineEventArgs();
						eventArgs.PaneId = mediaSession.PaneId;
						eventArgs.Result = true;
						eventArgs.StatusCode = -2007;
						this.OnCameraControlSession(eventArgs);
						eventArgs = null;

						// The widget is shown again unless the caller asked for it to stay hidden.
						if ((mediaSession.CamCtrl != null) && !mediaSession.HideCameraControl)
						{
							mediaSession.CamCtrl.StartCameraControl(true);
						}
					}
				}
				else
				{
                    this.ProcessNotifySourceErrorEvent(paneId, "CCError", string.Empty, false);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void ProcessCameraControlAction(CameraControlEventArgs e)
		{
			// Dome cameras go to ProcessCameraControlActionForDomeCamera. Other cameras are driven
			// through the pipeline, with speeds divided by 10 and negative speeds turned into 1,
			// and with held horizontal and vertical presses combined into diagonals when
			// e.Aggregate is set.
			if (e.Action != CameraAction.None)
			{
				if (this.IsDebugLoggingEnabled())
				{
					this._logger.Debug(e.Action.ToString() + " " + e.Start + " " + e.Speed + " " + e.OptionalSpeed);
				}
				if (e.PaneId > -1)
				{
					if (e.DomeCamera)
					{
						this.ProcessCameraControlActionForDomeCamera(e);
					}
					else
					{
						int sourceId = e.SourceId;
						int speed = e.Speed;
						int optionalSpeed = e.OptionalSpeed;

						// Example: 55 becomes 5, 7 becomes 0 by integer division, and -3 becomes
						// 1.
						if (e.Speed < 0)
						{
							speed = 1;
						}
						else
						{
							speed /= 10;
						}

						if (e.OptionalSpeed < 0)
						{
							optionalSpeed = 1;
						}
						else
						{
							optionalSpeed /= 10;
						}

						int newCombinedSpeed = 0;
						int newCombinedOptionalSpeed = 0;
						// A pane without a session drops the action.
						MediaSession session = this.GetMediaSession(e.PaneId);
						if (session == null)
						{
							return;
						}

						if (e.Start)
						{
							switch (e.Action)
							{
								case CameraAction.ZoomIn:
									this.PipelineInstance.ZoomCameraIn(e.PaneId, sourceId);
									break;
								case CameraAction.ZoomOut:
									this.PipelineInstance.ZoomCameraOut(e.PaneId, sourceId);
									break;
								case CameraAction.Right:
									// Horizontal presses are stored in OldTilt and vertical
									// presses in OldPan. Example: Up at speed 40 stores Up with
									// speed 4; then Right at speed 30 with Aggregate sends DIAGUPR
									// with speeds 4 and 3.
									if (e.Aggregate && session.OldPan != CameraAction.None)
									{
										EDirection eDirection = GetCombinedPanTiltAction(session.OldPan, CameraAction.Right, session.OldPanSpeed, speed, out newCombinedSpeed, out newCombinedOptionalSpeed);
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, eDirection, newCombinedSpeed, newCombinedOptionalSpeed);
									}
									else
									{
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.ROTATECAMRIGHT, speed);
									}
									// A speed of 0 clears the stored direction, so a release stops
									// later combining.
									session.OldTilt = (speed != 0 ? CameraAction.Right : CameraAction.None);
									session.OldTiltSpeed = speed;
									break;
								case CameraAction.Left:
									if (e.Aggregate && session.OldPan != CameraAction.None)
									{
										EDirection eDirection = GetCombinedPanTiltAction(session.OldPan, CameraAction.Left, session.OldPanSpeed, speed, out newCombinedSpeed, out newCombinedOptionalSpeed);
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, eDirection, newCombinedSpeed, newCombinedOptionalSpeed);
									}
									else
									{
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.ROTATECAMLEFT, speed);
									}
									session.OldTilt = (speed != 0 ? CameraAction.Left : CameraAction.None);
									session.OldTiltSpeed = speed;
									break;
								case CameraAction.Up:
									// Vertical presses are combined only when a horizontal press
									// is stored.
									if (e.Aggregate && session.OldTilt != CameraAction.None)
									{
										EDirection eDirection = GetCombinedPanTiltAction(CameraAction.Up, session.OldTilt, speed, session.OldTiltSpeed, out newCombinedSpeed, out newCombinedOptionalSpeed);
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, eDirection, newCombinedSpeed, newCombinedOptionalSpeed);
									}
									else
									{
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.TILTCAMUP, speed);
									}
									session.OldPan = (speed != 0 ? CameraAction.Up : CameraAction.None);
									session.OldPanSpeed = speed;
									break;
								case CameraAction.Down:
									if (e.Aggregate && session.OldTilt != CameraAction.None)
									{
										EDirection eDirection = GetCombinedPanTiltAction(CameraAction.Down, session.OldTilt, speed, session.OldTiltSpeed, out newCombinedSpeed, out newCombinedOptionalSpeed);
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, eDirection, newCombinedSpeed, newCombinedOptionalSpeed);
									}
									else
									{
										this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.TILTCAMDOWN, speed);
									}
									session.OldPan = (speed != 0 ? CameraAction.Down : CameraAction.None);
									session.OldPanSpeed = speed;
									break;
								// A diagonal sent directly clears both stored directions.
								case CameraAction.LeftUp:
									this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.DIAGUP, speed, optionalSpeed);
									session.OldPan = CameraAction.None;
									session.OldTilt = CameraAction.None;
									session.OldPanSpeed = 0;
									session.OldTiltSpeed = 0;
									break;
								case CameraAction.LeftDown:
									this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.DIAGDN, speed, optionalSpeed);
									session.OldPan = CameraAction.None;
									session.OldTilt = CameraAction.None;
									session.OldPanSpeed = 0;
									session.OldTiltSpeed = 0;
									break;
								case CameraAction.RightUp:
									this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.DIAGUPR, speed, optionalSpeed);
									session.OldPan = CameraAction.None;
									session.OldTilt = CameraAction.None;
									session.OldPanSpeed = 0;
									session.OldTiltSpeed = 0;
									break;
								case CameraAction.RightDown:
									this.PipelineInstance.MoveCamera(e.PaneId, sourceId, EDirection.DIAGDNR, speed, optionalSpeed);
									session.OldPan = CameraAction.None;
									session.OldTilt = CameraAction.None;
									session.OldPanSpeed = 0;
									session.OldTiltSpeed = 0;
									break;
							}
						}
						else
						{
							// A release stops all movement; the Stop action also ends the
							// camera-control session.
							this.PipelineInstance.StopCamera(e.PaneId, sourceId);
							if (e.Action == CameraAction.Stop)
							{
								this.ProcessEndCameraControlSession(e.PaneId, session);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="pan"></param>
		/// <param name="tilt"></param>
		/// <param name="panSpeed"></param>
		/// <param name="tiltSpeed"></param>
		/// <param name="newPanSpeed"></param>
		/// <param name="newTiltSpeed"></param>
		/// <returns></returns>
		private static EDirection GetCombinedPanTiltAction(CameraAction pan, CameraAction tilt, int panSpeed, int tiltSpeed, out int newPanSpeed, out int newTiltSpeed )
		{
			// A vertical direction (Up or Down) paired with a horizontal one (Left or Right) gives
			// one of four diagonals; any other pair gives ROTATECAMRIGHT. Speeds are passed
			// through unchanged.
			EDirection retAction = EDirection.ROTATECAMRIGHT;
			newPanSpeed = panSpeed;
			newTiltSpeed = tiltSpeed;
			switch (pan)
			{
				case CameraAction.Down:
					switch (tilt)
					{
						case CameraAction.Left:
							retAction = EDirection.DIAGDN;
							break;
						case CameraAction.Right:
							retAction = EDirection.DIAGDNR;
							break;
					}
					break;
				case CameraAction.Up:
					switch (tilt)
					{
						case CameraAction.Left:
							retAction = EDirection.DIAGUP;
							break;
						case CameraAction.Right:
							retAction = EDirection.DIAGUPR;
							break;
					}
					break;
			}
			
			return retAction;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		private void ProcessCameraRequestAction( CameraRequestEventArgs e )
		{
			// Only the VideoEdge manager answers preset, sequence and pattern list requests;
			// without it the request is dropped.
			if ( this._veInstance == null )
			{
				return;
			}

			// Unlisted request types are ignored.
			switch ( e.Request )
			{
				case CameraRequest.PresetList:
					this._veInstance.GetPresetList(e.SessionId, e.Callback);
					break;
				case CameraRequest.SequenceList:
					this._veInstance.GetSequenceList( e.SessionId, e.Callback );
					break;
				case CameraRequest.SequenceDetails:
					this._veInstance.GetSequenceDetails( e.SessionId, e.RequestId, e.Callback );
					break;
				case CameraRequest.PatternList:
					this._veInstance.GetPatternList(e.SessionId, e.Callback);
					break;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		private void ProcessCameraControlActionForDomeCamera(CameraControlEventArgs e)
		{
			// Sends each PTZ action either to the VideoEdge manager for network video recorders or
			// to the pipeline for other recorders. Some programming actions exist only on the
			// VideoEdge path and are ignored otherwise. VideoEdge result codes other than OK raise
			// CCOperationError.
			if (MediaPipelineTrace.MediaPipelineTraceSwitch.TraceInfo)
			{
				String message = String.Format(CultureInfo.InvariantCulture, "Media Control: ProcessCameraActionForDomeCamera : {0} {1} {2} {3} {4} {5}",
									e.PaneId,
									e.SourceId,
									e.Action,
									e.Start,
									e.Speed,
									e.OptionalSpeed);
				MediaPipelineTrace.WriteLineInfo(message);
			}

			int paneId = e.PaneId;
			int sourceId = e.SourceId;
			int sessionId = e.SessionId;
			MediaSession session = this.GetMediaSession(paneId);

			// Without a session or a VideoEdge manager the recorder is treated as unknown, which
			// sends the action to the pipeline.
			RecorderType recorderType = (session == null || this._veInstance == null ? RecorderType.UnknownRecorder : session.Recorder);

			MediaResultCode resultCode = MediaResultCode.OperationOK;
			switch (e.Action)
			{
					// The session ends on Stop when the source is "velnerio" playback or when Start is
					// set; HideCameraControl is reset so the next session shows its widget.
					case CameraAction.Stop:
					if (recorderType == RecorderType.NetworkTransformPlayback || e.Start)
					{
						this.ProcessEndCameraControlSession(paneId, session);
					}

					if (session != null)
					{
						session.HideCameraControl = false;
					}
					break;
				case CameraAction.Left:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction( sourceId, sessionId, (int)e.Action, e.Start, e.Speed );
					}
					break;
				case CameraAction.Right:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction( sourceId, sessionId, (int)e.Action, e.Start, e.Speed );
					}
					break;
				case CameraAction.Up:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction( sourceId, sessionId, (int)e.Action, e.Start, e.Speed );
					}
					break;
				case CameraAction.Down:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction( sourceId, sessionId, (int)e.Action, e.Start, e.Speed );
					}
					break;
				case CameraAction.LeftDown:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						// The VideoEdge manager takes the diagonal as one command with both
						// speeds.
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed, e.OptionalSpeed );
					}
					else
					{
						// The pipeline takes a diagonal as two moves: the horizontal one at
						// OptionalSpeed and the vertical one at Speed.
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Left,
							e.Start, e.OptionalSpeed );
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Down,
							e.Start, e.Speed );
					}
					break;
				case CameraAction.LeftUp:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed(sessionId, e.Action, e.Start, e.Speed, e.OptionalSpeed);
					}
					else
					{
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Left,
							e.Start, e.OptionalSpeed );
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Up,
							e.Start, e.Speed );
					}
					break;
				case CameraAction.RightDown:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed(sessionId, e.Action, e.Start, e.Speed, e.OptionalSpeed);
					}
					else
					{
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Right,
							e.Start, e.OptionalSpeed );
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Down,
							e.Start, e.Speed );
					}
					break;
				case CameraAction.RightUp:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed, e.OptionalSpeed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Right,
							e.Start, e.OptionalSpeed );
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)CameraAction.Up,
							e.Start, e.Speed );
					}
					break;
				case CameraAction.ZoomIn:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						// On the VideoEdge path zoom always sends start=true, and a release is
						// sent as speed 0.
						this._veInstance.SendPtzSpeed(
                        sessionId,
							e.Action,
							true,
							e.Start == false ? 0 : e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction( sourceId, sessionId, (int)e.Action, e.Start, e.Speed );
					}
					break;
				case CameraAction.ZoomOut:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendPtzSpeed(
                            sessionId,
							e.Action,
							true,
							e.Start == false ? 0 : e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction(
							sourceId,
                            sessionId,
							(int)e.Action,
							e.Start, e.Speed );
					}
					break;
				case CameraAction.Flip:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendCameraFlipAction( sessionId );
					}
					else
					{
						this.PipelineInstance.FlipCamera( paneId, sourceId, sessionId );
					}
					break;
				case CameraAction.AutoIris:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendSetLensAutoIris(e.SessionId, true);
					}
					else
					{
						this.PipelineInstance.IrisAutoCamera(paneId, sourceId, sessionId);
					}
					break;
				case CameraAction.RunPreset:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendRunPresetAction( sessionId, e.Preset, string.Empty );
					}
					else
					{
						this.PipelineInstance.RunPreset( paneId, sourceId, sessionId, e.Preset, "" );
					}
					break;
				case CameraAction.CreatePreset:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendSetPresetAction( sessionId, e.Preset, string.Empty );
					}
					else
					{
						this.PipelineInstance.SetPreset( paneId, sourceId, sessionId, e.Preset, "" );
					}
					break;
				case CameraAction.RunPattern:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendRunPatternAction( sessionId, e.Repeat, e.Pattern, string.Empty );
					}
					else
					{
						this.PipelineInstance.RunPattern(
                            paneId,
                            sourceId,
                            sessionId,
							e.Repeat,
							e.Pattern,
							"" );
					}
					break;
				case CameraAction.StartPattern:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendDefinePatternAction( sessionId, e.Start, e.Pattern, string.Empty );
					}
					else
					{
						this.PipelineInstance.DefinePattern(
						paneId,
                        sourceId,
                        sessionId,
						e.Start,
						e.Pattern,
						"" );
					}
					break;
				case CameraAction.CancelPattern:

					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						resultCode = this._veInstance.SendCancelDefinePatternAction( sessionId, e.Pattern );
					}
					else
					{
						this.PipelineInstance.CancelDefinePattern(
						paneId,
                        sourceId,
                        sessionId,
						e.Pattern );
					}
					break;
				case CameraAction.Control:

					// The camera menu always goes through the pipeline, whatever the recorder.
					this.PipelineInstance.ShowCameraMenu( paneId, sourceId, sessionId );
					break;
				// Preset, sequence and pattern editing below exist only for network video
				// recorders; other recorders ignore them.
				case CameraAction.AddPreset:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendAddPresetAction( sessionId );
					}
					break;
				case CameraAction.RemovePreset:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						resultCode = this._veInstance.SendRemovePresetAction( sessionId, e.Preset );
					}
					break;
				case CameraAction.AddToSequence:
					// sequence is declared in this case and shared by the sequence cases below,
					// since C# case sections share one scope.
					int sequence = e.Sequence;
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendAddToSequenceAction(
                            sessionId,
							sequence,
							e.Position,
							e.Preset,
							e.Dwell );
					}
					break;
				case CameraAction.RemoveFromSequence:
					sequence = e.Sequence;
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendRemoveFromSequenceAction( sessionId, sequence, e.Position );
					}
					break;
				case CameraAction.RunSequence:
					sequence = e.Sequence;
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendRunSequenceAction( sessionId, sequence, string.Empty );
					}
					break;
				case CameraAction.SetSequence:
					sequence = e.Sequence;					
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendSetSequenceAction( sessionId, sequence, e.PresetDwell );
					}
					break;
				case CameraAction.RemoveSequence:
					sequence = e.Sequence;
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendRemoveSequenceAction( sessionId, sequence );
					}
					break;
				case CameraAction.AddToPattern:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendAddPatternAction( sessionId, e.Pattern );
					}
					break;
				case CameraAction.RemoveFromPattern:
					if (recorderType == RecorderType.NetworkVideoRecorder)
					{
						this._veInstance.SendRemovePatternAction( sessionId, e.Pattern );
					}
					break;
					// Any other action goes through the same single-speed path as the plain
					// directions.
					default:
					if ( recorderType == RecorderType.NetworkVideoRecorder )
					{
						this._veInstance.SendPtzSpeed( sessionId, e.Action, e.Start, e.Speed );
					}
					else
					{
						this.PipelineInstance.SendPtzAction(sourceId, sessionId, (int)e.Action, e.Start, e.Speed );
					}
					break;
			}

			// Only the VideoEdge cancel-pattern and remove-preset calls can change resultCode, so
			// only those raise CCOperationError.
			if (resultCode != MediaResultCode.OperationOK)
			{
				MediaPipelineEventArgs eventArgs = new MediaPipelineEventArgs();
				eventArgs.ErrorCode = "CCOperationError";
				eventArgs.PaneId = paneId;
				eventArgs.Result = false;
				eventArgs.StatusCode = (int)resultCode;
				this.OnMediaPipelineError(eventArgs);
				eventArgs = null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		public void EndSession(int paneId)
		{
			// The session is removed under the lock, and the teardown runs outside it. When the
			// last session goes while a group exists, the bar's trick play and audio are switched
			// off.
			MediaSession session = null;
			int count = 0;

			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						this._sessionList.Remove(paneId);
					}
					// Taken inside the lock, so the check below sees the count as it was after
					// this removal.
					count = this._sessionList.Count;
				}
			}

			if (session != null)
			{
				// Runs while the session object still holds its camera-control ids.
				this.ProcessEndCameraControlSession(paneId, session);

				this.RemoveCameraControl(session);
				this.RemoveAudioControl(session);

				session.UpdateDateTime("", "");

				// Dispose runs under _sessionLock, so it does not overlap a locked loop over
				// sessions.
				lock (this._sessionLock)
				{
					session.Dispose();
				}

				if (count == 0)
				{
					if (this._inTrickPlay.Count > 0)
					{
						if (this._trickPlay.IsTrickPlayEnabled)
						{
							this._trickPlay.DisableTrickPlay();
						}

						if (this._trickPlay.IsAudioEnabled)
						{
							this._trickPlay.IsAudioEnabled = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void HideCameraControl(MediaSession mediaSession)
		{
			// The widget is collapsed and its events detached but kept; UpdateSession re-wires it
			// later.
			this.UnSubscribeCameraControlEvents(mediaSession);

			if (mediaSession.CamCtrl != null)
			{
				mediaSession.UpdateCameraControlVisibility(Visibility.Collapsed);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void RemoveCameraControl(MediaSession mediaSession)
		{
			// The session's reference is cleared first, and then the widget is removed from its
			// grid and disposed, on the UI thread when called from another one.
			this.UnSubscribeCameraControlEvents(mediaSession);

			if (mediaSession.PaneGrid != null && mediaSession.CamCtrl != null)
			{
				mediaSession.CamCtrlStatus = CCStatus.None;
				CameraControl cameraControl = mediaSession.CamCtrl;
				Grid paneGrid = mediaSession.PaneGrid;
				mediaSession.CamCtrl = null;

				if (cameraControl != null)
				{
					// Grid children belong to the UI thread, so work from other threads is posted
					// there.
					if (this.Dispatcher != Dispatcher.CurrentDispatcher)
					{
						this.Dispatcher.BeginInvoke((Action)(() =>
						{
							paneGrid.Children.Remove(cameraControl);
							cameraControl.Dispose();
						}));
					}
					else
					{
						paneGrid.Children.Remove(cameraControl);
						cameraControl.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void HideAudioControl(MediaSession mediaSession)
		{
			this.UnSubscribeAudioControlEvents(mediaSession);

			if (mediaSession != null)
			{
				mediaSession.UpdateAudioControlVisibility(Visibility.Collapsed);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="mediaSession"></param>
		private void RemoveAudioControl(MediaSession mediaSession)
		{
			// The icon is removed from its grid, on the UI thread when needed, and the session's
			// reference is cleared even when there was no grid.
			this.UnSubscribeAudioControlEvents(mediaSession);

			AudioPlayIcon audioControl = mediaSession.AudioControl;
			Grid paneGrid = mediaSession.PaneGrid;

			if (paneGrid != null && audioControl != null)
			{
				if (this.Dispatcher != Dispatcher.CurrentDispatcher)
				{
					this.Dispatcher.BeginInvoke((Action)(() =>
					{
						paneGrid.Children.Remove(audioControl);
					}));
				}
				else
				{
					paneGrid.Children.Remove(audioControl);
				}
			}
			mediaSession.AudioControl = null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="camCtrlStatus"></param>
		/// <param name="camCtrlSessionId"></param>
		public void UpdatePtzSession(int paneId, CCStatus camCtrlStatus, int camCtrlSessionId)
		{
			// A pane without a session is ignored.
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						session.CamCtrlStatus = camCtrlStatus;
						session.CamCtrlSessionId = camCtrlSessionId;
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		private int GetSourceId(int paneId)
		{
			// Returns the pane's video source id, or -1 without a session.
			int id = -1;
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						id = session.SourceId;
					}
				}
			}
			return id;
		}

		/// <summary>
		/// Set intellex bandwidth throttle
		/// </summary>
		/// <param name="throttle">Throttle input in MBits. Input 0 to set unlimit</param>
		/// <returns>bool success value</returns>
		public bool SetBandwidthThrottle(int throttle)
		{
			// A negative throttle, or a missing pipeline, returns false; 0 sets no limit.
			if (throttle >= 0 && PipelineInstance != null)
			{
				PipelineInstance.SetIntellexMaxBandwidth(throttle);
				return true;
			}

			return false;
		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		public int[] GetPaneSourceIds(int paneId)
		{
			// Slot 0 holds the video source and slot 1 the audio source; both are -1 when the pane
			// has no session.
			int[] ids = new int[2];
			ids[0] = -1;
			ids[1] = -1;
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						ids[0] = session.SourceId;
						ids[1] = session.AudioSourceId;
					}
				}
			}
			return ids;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		public int GetSessionId(int paneId)
		{
			// Returns the pane's session id, or -1 without a session.
			int id = -1;
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						id = session.SessionId;
					}
				}
			}
			return id;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		public int GetCameraControlSessionId(int paneId)
		{
			// Returns the camera-control session id, -1 when none is open or the pane has no
			// session.
			int id = -1;
			MediaSession session;
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (this._sessionList.TryGetValue(paneId, out session))
					{
						id = session.CamCtrlSessionId;
					}
				}
			}
			return id;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		public RecorderType GetPaneRecorderType(int paneId)
		{
			// UnknownRecorder is returned for a pane without a session.
			MediaSession session = this.GetMediaSession(paneId);
			if (session != null)
			{
				return session.Recorder;
			}
			return RecorderType.UnknownRecorder;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <returns></returns>
		private MediaSession GetMediaSession(int paneId)
		{
			// Returns null for a pane without a session, and callers check for that.
			MediaSession session = null;
			lock (this._sessionLock)
			{
				if (this._sessionList.ContainsKey(paneId))
				{
					if (!this._sessionList.TryGetValue(paneId, out session))
					{
						if (this.IsDebugLoggingEnabled())
						{
							this._logger.Debug("Failed to get session for pane " + paneId);
						}
					}
				}
			}
			return session;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="cameraName"></param>
		/// <param name="systemName"></param>
		/// <param name="alarmState"></param>
		/// <param name="streamingAvailable"></param>
		public void ProcessCameraInfoEvent(int sourceId, string cameraName, string systemName, int alarmState, bool streamingAvailable)
        {
			// Needs a valid source id and at least one non-empty name. Only sessions waiting for
			// info, or all sessions in investigator mode, are updated; the wait flag is then
			// cleared, so later info is ignored until a new render.
			if (sourceId > -1 && (cameraName.Length >= 1 || systemName.Length >= 1))
			{
				lock (this._sessionLock)
				{
					foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
					{
						if (kvp.Value.SourceId == sourceId)
						{
							if (this._trickPlay.Mode == Mode.Investigator || kvp.Value.ExpectingInfoEvent)
							{
								kvp.Value.ExpectingInfoEvent = false;

								// Names and streaming capability change only when no camera
								// control is requested or active, and empty names keep the old
								// text.
								if (kvp.Value.CamCtrlStatus == CCStatus.None)
								{
									if (cameraName.Length > 0)
									{
										kvp.Value.UpdateCameraName(cameraName);
									}

									if (systemName.Length > 0)
									{
										kvp.Value.UpdateUnitName(systemName);
									}
									kvp.Value.StreamingCapable = streamingAvailable;
								}
							}
						}
					}
				}
			}
        }

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="cameraId"></param>
		/// <param name="sessionId"></param>
		/// <param name="resultCode"></param>
		/// <param name="featureList"></param>
        public void ProcessCameraControlEvent(int sourceId, int cameraId, int sessionId, PipelineResult resultCode,
                                                    CameraFeatureList featureList)
        {

			// Handles the result of a PTZ session start or a session loss for the first matching
			// session on the source. Events are raised after the lock is released, and an error is
			// raised in place of a start result.
			MediaPipelineEventArgs start = null;
			MediaPipelineEventArgs error = null;

			lock (this._sessionLock)
			{
				foreach (KeyValuePair<int, MediaSession> session in this._sessionList)
				{
					if (session.Value.SourceId == sourceId && cameraId > -1)
					{
						// Result codes -2002 and -2000 mean something other than a start result
						// and are only acted on for Active sessions below.
						if (session.Value.CamCtrlStatus == CCStatus.Requested && (int)resultCode != -2002 && (int)resultCode != -2000)
						{
								start = new MediaPipelineEventArgs();
								start.PaneId = session.Value.PaneId;

								CameraControl camCtrl = session.Value.CamCtrl;
								if (resultCode == PipelineResult.OperationOK)
								{
									// Features show when the pane may run or set PTZ; editing
									// needs the set permission. Example: Zoom supported with both
									// permissions false hides zoom.
									bool visibility = session.Value.PtzAllowed || session.Value.SetPtzAllowed;
									bool settingsAllowed = session.Value.SetPtzAllowed;

									if (camCtrl != null)
									{
										camCtrl.DisplayConfigMenu(featureList.ConfigUI && visibility);
										camCtrl.DisplayFlip(featureList.Flip && visibility);
										camCtrl.DisplayFocus(featureList.Focus && visibility);
										camCtrl.DisplayIris(featureList.Iris && visibility);
										camCtrl.DisplayPanTilt((featureList.Pan || featureList.Tilt) && visibility);
										camCtrl.DisplayZoom(featureList.Zoom && visibility);
										camCtrl.DisplayPattern(featureList.Pattern && visibility);
										camCtrl.DisplayPreset(featureList.QuickView && visibility);
										camCtrl.SetPatternValue(featureList.PatternMin, featureList.PatternMax, featureList.PatternDefine && settingsAllowed, featureList.PatternRepeat && visibility, featureList.PatternOnDemand && settingsAllowed);
										camCtrl.SetPresetValue(featureList.QuickViewMin, featureList.QuickViewMax, featureList.QuickViewDefine && settingsAllowed, featureList.QuickViewOnDemand && settingsAllowed);
										camCtrl.DisplaySequence(featureList.Sequence && visibility, featureList.SequenceDefine && settingsAllowed, featureList.SequenceOnDemand && settingsAllowed,
																			featureList.SequenceMin, featureList.SequenceMax, featureList.SequenceMinDwell);

										// A caller may start the session with the widget hidden;
										// it still becomes Active.
										if (!session.Value.HideCameraControl)
										{
											camCtrl.StartCameraControl(true);
										}
										camCtrl.SetCameraControlSessionId(sessionId);

										session.Value.CamCtrlStatus = CCStatus.Active;
										session.Value.CamCtrlSessionId = sessionId;

										start.Result = true;
										start.StatusCode = -2007;
									}
								}
								else
								{
									if (camCtrl != null)
									{
										camCtrl.StartCameraControl(false);
										session.Value.CamCtrlStatus = CCStatus.None;
									}
									session.Value.HideCameraControl = false;
									start.Result = false;

									error = new MediaPipelineEventArgs();
									error.PaneId = session.Value.PaneId;
									error.Result = false;
									error.ErrorCode = "CCError";
									start.StatusCode = -2001;
								}
							// Only the first matching session is handled.
							break;
						}
						else if (session.Value.CamCtrlStatus == CCStatus.Active)
						{
							// An active session that gets -2002 or -2000 is ended and reported as
							// CCClosed with -2006.
							if ((int)resultCode == -2002 || (int)resultCode == -2000)
							{
								this.ProcessEndCameraControlSession(session.Value.PaneId, session.Value);

								error = new MediaPipelineEventArgs();
								error.PaneId = session.Value.PaneId;
								error.Result = false;
								error.StatusCode = -2006;
								error.ErrorCode = "CCClosed";
								break;
							}
						}
					}
				}
			}

			if (error != null)
			{
				this.OnMediaPipelineError(error);
				error = null;
			}
			else if (start != null)
			{
				this.OnCameraControlSession(start);
				start = null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		/// <param name="errorCode"></param>
		/// <param name="errorText"></param>
		/// <param name="trick"></param>
		public void ProcessNotifySourceErrorEvent(int paneId, string errorCode, string errorText, bool trick)
		{
			// The error event is always raised with Result false; trick tells the subscriber
			// whether the pane was in trick play.
			MediaPipelineEventArgs eventArgs = null;

			eventArgs = new MediaPipelineEventArgs();
			if (eventArgs != null)
			{
				eventArgs.PaneId = paneId;
				eventArgs.Result = false;
				eventArgs.ErrorCode = errorCode;
				eventArgs.TrickPlayError = trick;
				errorText = (errorText.Length > 0 ? errorText : errorText);
				this.OnMediaPipelineError(eventArgs);
				eventArgs = null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sourceId"></param>
		private void OnSourceInTrickPlay(int sourceId)
		{
			// The pipeline confirmed the source joined the group: every pane on it is selected and
			// marked Active, its PTZ and audio widgets are hidden and a solid yellow border is
			// drawn. The bar is started once. Investigator mode skips all of this.
			if (this._trickPlay.Mode == Mode.Investigator)
			{
				return;
			}

			if (!this._inTrickPlay.Contains(sourceId))
			{
				lock (this._inTrickPlayLock)
				{
					this._inTrickPlay.Add(sourceId);
				}
			}
			
			int[] sharedPaneIds;
			if (this.GetPaneIdsFromSourceId(sourceId, out sharedPaneIds))
			{
				foreach (int id in sharedPaneIds)
				{
					if (!this._selectedForTrickPlay.Contains(id))
					{
						this._selectedForTrickPlay.Add(id);
					}

					MediaSession session = this.GetMediaSession(id);
					if (session != null)
					{
						session.TrickPlayState = MediaTrickState.Active;
						// Only panes that have a dome control or an enabled audio icon need their
						// widgets hidden.
						if (((session.CamCtrl != null) && session.CamCtrl.IsDomeCamera) || (session.AudioControl != null) && (session.AudioEnabled))
						{
							this.OnSourceInTrickPlayHidePtzAndAudioLayers(session, id );
						}

						this.HighlightVideoPane(id, HighLightAction.TrickPlayActive);
					}
				}
			}

			// IsPlaying is checked so the bar is started only once per group.
			if (this._trickPlay != null && !this._trickPlay.IsPlaying)
			{
				this._trickPlay.EnableTrickPlay();
				this._trickPlay.IsPlaying = true;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="session"></param>
		/// <param name="paneId"></param>
		private void OnSourceInTrickPlayHidePtzAndAudioLayers(MediaSession session, int paneId)
		{
            // The session and pane are passed as object[] {session, paneId} and unpacked in the
            // callback.
            this.BeginInvokeAsNessessary(delegate(object argument)
            {
                MediaSession mediaSession = null;
                int internalPaneId = -1;
    
                object[] args = argument as object[];
                if(args != null)
                {
                    if(args.Length == 2)
                    {
                        mediaSession = args[0] as MediaSession;
                        internalPaneId = args[1] is Int32 ? (Int32)args[1] : -1;
                    }
                }

                if (mediaSession != null)
                {
                    // A dome's PTZ widget is hidden when either PTZ permission is given.
                    if (mediaSession.IsDomeCamera)
                    {
                        if (mediaSession.PtzAllowed || mediaSession.SetPtzAllowed)
                        {
                            if (mediaSession.CamCtrl != null)
                            {
                                mediaSession.UpdateCameraControlVisibility(Visibility.Collapsed);
                            }
                        }
                    }

                    if (mediaSession.AudioControl != null)
                    {
                        // In streaming mode the audio icon is always hidden; in investigator mode
                        // the current audio pane keeps its icon.
                        if (((internalPaneId != this._currentAudioPaneId) && (this._trickPlay.Mode == Mode.Investigator))
                             || (this._trickPlay.Mode != Mode.Investigator))
                        {
                            mediaSession.UpdateAudioControlVisibility(Visibility.Collapsed);
                        }
                    }
                }
            }, new object[] {session, paneId });
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sourceId"></param>
		public void RemoveSourceFromTrickPlay(int sourceId)
		{
			// Takes a source out of the group, clears each of its panes that has a trick-play
			// state, and when the group is empty exits trick play fully or only at the bar,
			// depending on whether anything is still selected.
			if (this._trickPlay.Mode == Mode.Investigator || this.PipelineInstance == null)
			{
				return;
			}

			if (this.IsDebugLoggingEnabled())
			{
				this._logger.Debug(sourceId);
			}

			if (this._inTrickPlay.Contains(sourceId))
			{
				lock (this._inTrickPlayLock)
				{
					// The source is removed before the pane loop, so the nested
					// RemoveSourceFromTrickPlay call made through RemovePaneFromTrickPlay finds it
					// gone and returns.
					this._inTrickPlay.Remove(sourceId);
				}

				int[] sharedPaneIds;
				if (this.GetPaneIdsFromSourceId(sourceId, out sharedPaneIds))
				{
					foreach (int id in sharedPaneIds)
					{
						MediaSession session = this.GetMediaSession(id);
						if ((session != null) && (session.TrickPlayState != MediaTrickState.None))
						{
							this.HighlightVideoPane(id, HighLightAction.TrickPlayClear);
							this.RemovePaneFromTrickPlay(id);
						}
					}
				}

				// An empty group with nothing selected resets everything; a remaining selection
				// keeps the selection and leaves trick play only at the bar.
				if (this._inTrickPlay.Count == 0)
				{
					if (this._selectedForTrickPlay.Count == 0 && this._trickPlay.Mode != Mode.Investigator)
					{
						this.ExitTrickPlaySession(true, false);
					}
					else
					{
						this._trickPlay.ExitTrickPlay();
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="paneId"></param>
		private void RemovePaneFromTrickPlay(int paneId)
		{
			this.RemoveSessionFromTrickPlay(this.GetMediaSession(paneId));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="session"></param>
		private void RemoveSessionFromTrickPlay(MediaSession session)
		{
			// Resets the pane's state and removes its source from the group unless another pane
			// shares it; its audio source is removed too when the pane plays audio. The pane is
			// unselected and its widgets are shown again if it has connected.
			if (session != null)
			{
				session.TrickPlayState = MediaTrickState.None;

				if (!this.IsSourceUsed(session.PaneId))
				{
					this.RemoveSourceFromTrickPlay(session.SourceId);
				}

				if (session.PaneId == this._currentAudioPaneId && session.AudioSourceId != -1)
				{
					this.RemoveSourceFromTrickPlay(session.AudioSourceId);
				}

				if (this._selectedForTrickPlay.Contains(session.PaneId))
				{
					this._selectedForTrickPlay.Remove(session.PaneId);
				}

				if ((session.CamCtrl != null) || (session.AudioControl != null))
				{
					if (session.HasConnected)
					{
						session.UpdateCameraControlVisibility(this._isDomeOverlay && session.PtzAllowed ? Visibility.Visible : Visibility.Hidden);
						session.UpdateAudioControlVisibility(this._isDomeOverlay && (session.AudioAllowed && session.AudioEnabled) ? Visibility.Visible : Visibility.Hidden);
					}
				}

				// Same exit rule as RemoveSourceFromTrickPlay once the group is empty.
				if (this._inTrickPlay.Count == 0)
				{
					if (this._selectedForTrickPlay.Count == 0 && this._trickPlay.Mode != Mode.Investigator)
					{
						this.ExitTrickPlaySession(true, false);
					}
					else
					{
						this._trickPlay.ExitTrickPlay();
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void Play()
		{
			// In streaming mode the first call builds the group. A pipeline failure resets trick
			// play, signals the pipeline and raises an error with pane -1 and the pipeline's
			// result code.
			if (this._startTrickPlay && this._trickPlay.Mode == Mode.Streaming)
			{
				this.SetTrickPlaySelection();
				this._startTrickPlay = false;
			}

			if (this.PipelineInstance != null)
			{
				PipelineResult result = this.PipelineInstance.PlayFrom(string.Empty);
				if (result != PipelineResult.OperationOK)
				{
					MediaPipelineEventArgs eventArgs = new MediaPipelineEventArgs();
					eventArgs.ErrorCode = string.Empty;
					eventArgs.PaneId = -1;
					eventArgs.Result = false;
					eventArgs.StatusCode = (int)result;
					// The reset comes before the error event, so subscribers see the control
					// already out of trick play.
					this.ResetTrickPlaySession(true);
					this.OnMediaPipelineError(eventArgs);
					eventArgs = null;
					return;
				}

				if (this._selectedForTrickPlay.Count > 0)
				{
					this._trickPlay.EnableTrickPlay();
					this._trickPlay.IsPlaying = true;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="time"></param>
		public void PlayFrom(DateTime time)
		{
			this.PlayFrom(time, false);
		}

        /// <summary>
        /// 
        /// </summary>
        /// <param name="time"></param>
        /// <param name="forensicMode"></param>
        public void PlayFrom(DateTime time, bool forensicMode)
        {
			// Same as Play, except the bar turns the time into a location string and the pipeline
			// plays from there, in forensic mode when asked.
			if (this._startTrickPlay && this._trickPlay.Mode == Mode.Streaming)
			{
				this.SetTrickPlaySelection();
				this._startTrickPlay = false;
			}

			if (this.PipelineInstance != null)
			{
				string location = this._trickPlay.GetLocationString(time);
				PipelineResult result = this.PipelineInstance.PlayFrom(location, forensicMode);

				if (result != PipelineResult.OperationOK)
				{
					MediaPipelineEventArgs eventArgs = new MediaPipelineEventArgs();
					eventArgs.ErrorCode = string.Empty;
					eventArgs.PaneId = -1;
					eventArgs.Result = false;
					eventArgs.StatusCode = (int)result;
					this.ResetTrickPlaySession(true);
					this.OnMediaPipelineError(eventArgs);
					eventArgs = null;
					return;
				}

				if (this._selectedForTrickPlay.Count > 0)
				{
					this._trickPlay.EnableTrickPlay();
					this._trickPlay.IsPlaying = true;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="action"></param>
		/// <param name="speed"></param>
		public void PerformTrickPlayAction(TrickPlayAction action, int speed)
		{
			// Records the action and speed, and acts only when something is selected. Speeds ±1,
			// ±2, ±3 and ±4 map to 1X, 2X, 4X and 16X, and the sign chooses Rewind or FastForward.
			// Example: -3 rewinds at 4X, and 0 fast-forwards at 1X.
			if (this._startTrickPlay && this._trickPlay.Mode == Mode.Streaming)
			{
				this.SetTrickPlaySelection();
				this._startTrickPlay = false;
			}

			if (this.PipelineInstance != null )
			{
                if ((this._trickPlay != null) && (this.PipelineInstance != null))
                {
                    Pipeline.PipelineManager pipeline = this.PipelineInstance;

				    if ( pipeline == null) {return;}
                this._lastTrickPlayAction = action;
                this._lastTrickPlaySpeed = speed;
			    if (this._selectedForTrickPlay.Count > 0)
			    {
					this._trickPlay.EnableTrickPlay();
					this._trickPlay.IsPlaying = true;

                    switch (action)
                    {
                    case TrickPlayAction.Play:
                        pipeline.Play();
                            this._trickPlay.CurrentSpeed = 1;
                        break;
                    // Stop signals the pipeline and clears the whole selection.
                    case TrickPlayAction.Stop:
                        ResetTrickPlaySession(true);
                        break;
                    case TrickPlayAction.Pause:
                        pipeline.Pause();
                            this._trickPlay.IsPaused = true;
                        break;
                    case TrickPlayAction.Speed:
                    {
                        pipeline.Play();
                        EPlaySpeed eSpeed = EPlaySpeed._1X;
                        switch (speed)
                        {
                        case -4:
                            eSpeed = EPlaySpeed._16X;
                            break;
                        case -3:
                            eSpeed = EPlaySpeed._4X;
                            break;
                        case -2:
                            eSpeed = EPlaySpeed._2X;
                            break;
                        case -1:
                            eSpeed = EPlaySpeed._1X;
                            break;
                        case 1:
                            eSpeed = EPlaySpeed._1X;
                            break;
                        case 2:
                            eSpeed = EPlaySpeed._2X;
                            break;
                        case 3:
                            eSpeed = EPlaySpeed._4X;
                            break;
                        case 4:
                            eSpeed = EPlaySpeed._16X;
                            break;
                        }
                        if (speed < 0)
                        {
                            pipeline.Rewind(eSpeed);
                        }
                        else
                        {
                            pipeline.FastForward(eSpeed);
                        }
                            this._trickPlay.CurrentSpeed = speed;
                    }
                        break;
                    // FrameStep passes the speed value to the pipeline as its step argument.
                    case TrickPlayAction.FrameStep:
                        pipeline.FrameStep(speed);
                        break;
                }
			        }
			    }
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="resetSessionState"></param>
		/// <param name="signalPipeline"></param>
		private void ExitTrickPlaySession(bool resetSessionState, bool signalPipeline)
		{
			// The pipeline is told to exit only when asked and a group exists; the group is
			// cleared and, if asked, every session's state is reset. _startTrickPlay returns to
			// true, so the next Play builds a new group.
			if (this._inTrickPlay.Count != 0)
			{
				if (signalPipeline)
				{
					this.PipelineInstance.ExitTrickPlay();
				}

				lock (this._inTrickPlayLock)
				{
					this._inTrickPlay.Clear();
				}
			}

			if (resetSessionState)
			{
				this.ResetTrickPlaySessionState();
			}

			this._trickPlay.ExitTrickPlay();
			this._startTrickPlay = true;
			// The bar's trick play stays on while panes remain selected, so Play can start again.
			if (this._selectedForTrickPlay.Count == 0)
			{
				if (this._trickPlay.IsTrickPlayEnabled)
				{
					this._trickPlay.DisableTrickPlay();
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		private void ResetTrickPlaySessionState()
		{
			// Every session returns to None, including panes that were never in the group.
			lock (this._sessionLock)
			{
				foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
				{
					kvp.Value.TrickPlayState = MediaTrickState.None;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="signalPipeline"></param>
		private void ResetTrickPlaySession(bool signalPipeline)
		{
			// The selection is copied first, because RemovePaneFromTrickPlay removes entries from
			// _selectedForTrickPlay while the loop runs.
			this.ExitTrickPlaySession(true, signalPipeline);

			List<int> paneIDsToClear = new List<int>();
			foreach (int id in this._selectedForTrickPlay)
			{
				paneIDsToClear.Add(id);
			}

			foreach (int id in paneIDsToClear)
			{
				this.HighlightVideoPane(id, HighLightAction.TrickPlayClear);
				this.RemovePaneFromTrickPlay(id);
			}

			// Cleared again in case panes without a session stayed in the list.
			this._selectedForTrickPlay.Clear();
			this._trickPlay.DisableTrickPlay();

            //Fixed VA - SPR8418 - Invalid Reference error if video is not loaded in SpecificMonitor window.
            paneIDsToClear.Clear();
            paneIDsToClear = null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sourceId"></param>
		/// <param name="paneIds"></param>
		/// <returns></returns>
		public bool GetPaneIdsFromSourceId(int sourceId, out int[] paneIds)
		{
			// Returns false, with paneIds null, when there is no pipeline or the pipeline lookup
			// fails; callers must check the result before reading the array.
			paneIds = null;

			if (this.PipelineInstance == null)
			{
				return false;
			}

			PipelineResult result = this.PipelineInstance.GetPaneIdsFromSourceId(sourceId, out paneIds);
			if (result == PipelineResult.OperationOK)
			{
				return true;
			}

			return false;
		}

		#region Trick Play

		/// <summary>
		/// 
		/// </summary>
		private void SetTrickPlaySelection()
		{
			// Builds the pipeline group: any old group is exited, an empty selection becomes every
			// capable pane, and each selected pane's source is added once and marked Pending, with
			// dome control ended. The current audio pane adds its audio source. Pending turns
			// Active when OnSourceInTrickPlay hears back.
			if (this._inTrickPlay.Count != 0)
			{
				this.PipelineInstance.ExitTrickPlay();
				lock (this._inTrickPlayLock)
				{
					this._inTrickPlay.Clear();
				}
			}

			if (this._selectedForTrickPlay.Count == 0)
			{
				// The nested HighlightVideoPane calls take _sessionLock again, which the
				// re-entrant lock allows on this thread.
				lock (this._sessionLock)
				{
					foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
					{
						if (kvp.Value.StreamingCapable)
						{
							this.HighlightVideoPane(kvp.Value.PaneId, HighLightAction.TrickPlaySelect);
							// HighlightVideoPane already adds the pane on a select; the check
							// keeps the pane from appearing twice.
							if (!this._selectedForTrickPlay.Contains(kvp.Value.PaneId))
							{
								this._selectedForTrickPlay.Add(kvp.Value.PaneId);
							}
						}
					}
				}
			}

			foreach (int id in this._selectedForTrickPlay)
			{
				MediaSession session = this.GetMediaSession(id);
				if (session != null)
				{
					// A source shared by two selected panes is added once; a pane that cannot
					// stream is skipped.
					if (!this._inTrickPlay.Contains(session.SourceId) && session.StreamingCapable)
					{
						lock (this._inTrickPlayLock)
						{
							this._inTrickPlay.Add(session.SourceId);
						}

						// A dome camera loses its control session because its PTZ cannot run
						// during trick play.
						if (session.IsDomeCamera)
						{
							this.ProcessEndCameraControlSession(id, session);
						}
						session.TrickPlayState = MediaTrickState.Pending;
					}

					if (!this._inTrickPlay.Contains(session.AudioSourceId) && session.AudioSourceId != -1 && id == this._currentAudioPaneId)
					{
						lock (this._inTrickPlayLock)
						{
							this._inTrickPlay.Add(session.AudioSourceId);
						}
					}
				}
			}

			// An empty group is not sent, and callers then treat trick play as not started.
			if (this._inTrickPlay.Count > 0)
			{
				this.PipelineInstance.SelectTrickPlaySourceGroup(this._inTrickPlay.ToArray());
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private void OnTrickPlayEvent(object sender, TrickPlayEventArgs e)
		{
			// Runs synchronously on the UI thread, so the bar's event returns only after the
			// pipeline call. Investigator mode rebuilds the group from every capable session each
			// time. Play builds the group on its first use; Play and Speed pick a rate, Stop
			// resets everything, and Pause, FrameStep and Sync need a group.
			this.Dispatcher.Invoke((Action)delegate()
			{
				if (this.IsDebugLoggingEnabled())
				{
					this._logger.Debug("Trick Play :: " + e.Action + " :: Speed " + e.Speed + " :: Location " + e.Location);
				}

				bool setAudioMute = false;
				bool applyCurrentVolume = false;

				this._lastTrickPlayAction = e.Action;
				this._lastTrickPlaySpeed = e.Speed;

				if (this._trickPlay.Mode == Mode.Investigator)
				{
					lock (this._inTrickPlayLock)
					{
						this._inTrickPlay.Clear();
					}

					// Audio sources of capable sessions join the investigator group as well.
					lock (this._sessionLock)
					{
						foreach (KeyValuePair<int, MediaSession> kvp in this._sessionList)
						{
							if (kvp.Value.StreamingCapable)
							{
								lock (this._inTrickPlayLock)
								{
									this._inTrickPlay.Add(kvp.Value.SourceId);
									if (kvp.Value.AudioSourceId != -1)
									{
										this._inTrickPlay.Add(kvp.Value.AudioSourceId);
									}
								}
							}
						}
					}
					this.PipelineInstance.SelectTrickPlaySourceGroup(this._inTrickPlay.ToArray());
				}

				PipelineResult res = PipelineResult.OperationOK;
				if (e.Action == TrickPlayAction.Play || e.Action == TrickPlayAction.Speed)
				{
					if (e.Action == TrickPlayAction.Play)
					{
						if (this._startTrickPlay)
						{
							// Play with nothing selected leaves trick play at the bar and sends
							// nothing to the pipeline.
							if (this._selectedForTrickPlay.Count == 0)
							{
								this._trickPlay.ExitTrickPlay();
								return;
							}
							else
							{
								this.SetTrickPlaySelection();
								// No selected pane could stream, so nothing joined and play is
								// abandoned.
								if (this._inTrickPlay.Count == 0)
								{
									this._trickPlay.ExitTrickPlay();
									return;
								}

								this._startTrickPlay = false;
								this.OnTrickPlayStateChanged(e);
							}
						}

						// A negative speed with Play means play from the bar's location; otherwise
						// play resumes at normal speed with the volume applied.
						if ( e.Speed < 0 )
						{
							res = this.PipelineInstance.PlayFrom(e.Location);
						}
						else
						{
							res = this.PipelineInstance.Play();
                            setAudioMute = false;
                            applyCurrentVolume = true;
						}
                        // Speed is set to 0 so the rate code below picks 1X and calls neither
                        // Rewind nor FastForward.
                        e.Speed = 0;
					}

					if (this._inTrickPlay.Count == 0)
					{
						this._trickPlay.ExitTrickPlay();
						return;
					}

					EPlaySpeed eSpeed = EPlaySpeed._1X;
					switch (e.Speed)
					{
						case -4:
							eSpeed = EPlaySpeed._16X;
							break;
						case -3:
							eSpeed = EPlaySpeed._4X;
							break;
						case -2:
							eSpeed = EPlaySpeed._2X;
							break;
						case -1:
							eSpeed = EPlaySpeed._1X;
							break;
						case 1:
							eSpeed = EPlaySpeed._1X;
							break;
						case 2:
							eSpeed = EPlaySpeed._2X;
							break;
						case 3:
							eSpeed = EPlaySpeed._4X;
							break;
						case 4:
							eSpeed = EPlaySpeed._16X;
							break;
					}


					// The audio pane is muted at any rate other than 0 or 1 and heard again at 1.
					// Example: speed 2 mutes, and speed 1 restores the volume.
					if (this._selectedForTrickPlay.Contains(this._currentAudioPaneId))
					{
						if (e.Speed != 1 && e.Speed != 0)
						{
							setAudioMute = true;
							applyCurrentVolume = true;
						}
						else if (e.Speed == 1)
						{
							setAudioMute = false;
							applyCurrentVolume = true;
						}
					}

					if (e.Speed < 0)
					{
						res = this.PipelineInstance.Rewind(eSpeed);
					}
					else if (e.Speed > 0)
					{
						res = this.PipelineInstance.FastForward(eSpeed);
					}
				}
				else if (e.Action == TrickPlayAction.Stop)
				{
					// With a group, subscribers are told, the pipeline is signalled and the volume
					// is restored; without one, only the local state is reset.
					if (this._inTrickPlay.Count > 0)
					{
						this.OnTrickPlayStateChanged(e);
						this.ResetTrickPlaySession(true);
						applyCurrentVolume = true;
						setAudioMute = false;
					}
					else
					{
						this.ResetTrickPlaySession(false);
					}

				}
                else if (e.Action == TrickPlayAction.AudioVol)
                {
                    // For AudioVol the bar sends the volume in e.Speed.
                    this.SetAudioVolume(e.Speed);
                }
				else if (this._inTrickPlay.Count > 0)
				{
					if (e.Action == TrickPlayAction.Pause)
					{
						res = this.PipelineInstance.Pause();
					}
					else if (e.Action == TrickPlayAction.FrameStep)
					{
						res = this.PipelineInstance.FrameStep(e.Speed);
                    }
                    else if (e.Action == TrickPlayAction.SyncOn)
                    {
                        res = this.PipelineInstance.EnableSyncTrickPlay(true);
                    }
                    else if (e.Action == TrickPlayAction.SyncOff)
                    {
                        res = this.PipelineInstance.EnableSyncTrickPlay(false);
                    }
				}

                // Volume changes apply in streaming mode only.
                if (applyCurrentVolume && this._trickPlay.Mode != Mode.Investigator)
				{
					this.UpdateStreamingPlaybackAudio(setAudioMute);
				}

				if (res != PipelineResult.OperationOK && this.IsDebugLoggingEnabled())
				{
					this._logger.Debug("result: " + res );
				}
			});
		}
		#endregion
		#endregion

		#region Output Methods
		/// <summary>
		/// Set the alarm border for a pane.
		/// </summary>
		/// <param name="paneId">Pane Identifier to set the alarm ont</param>
		/// <param name="alarm">The type of alarm</param>
		public void SetAlarmEvent(int paneId, AlarmType alarm)
		{
			// The three alarm types go through HighlightVideoPane, which does nothing in
			// investigator mode; any other type clears the alarm directly, which also works in
			// investigator mode.
			switch (alarm)
			{
				case AlarmType.Custom:
					this.HighlightVideoPane(paneId, HighLightAction.CustomAlarm);
					break;
				case AlarmType.Motion:
					this.HighlightVideoPane(paneId, HighLightAction.MotionAlarm);
					break;
				case AlarmType.VideoLoss:
					this.HighlightVideoPane(paneId, HighLightAction.VideoLoss);
					break;
				default:
					MediaSession session = this.GetMediaSession(paneId);
					if (session != null)
					{
						session.ClearAlarm();
						session.Alarm = AlarmType.None;
					}
					break;
			}
		}

		/// <summary>
		/// Clears the alarm border for a pane.
		/// </summary>
		/// <param name="paneId">Pane Identifier to clear the alarm on</param>
		public void ClearAlarmEvent(int paneId)
		{
			// Goes through HighlightVideoPane, so it has no effect in investigator mode.
			this.HighlightVideoPane(paneId, HighLightAction.Clear);
		}

		#endregion

		#region Interface Requests
		/// <summary>
		/// Sets the visibility/status of the given controls on a given pane.
		/// </summary>
		/// <param name="paneId">The parte to be affected.</param>
		/// <param name="runPtz">Control visibility for running PTZ.</param>
		/// <param name="setPtz">Control visibility for setting PTZ.</param>
		/// <param name="streaming">Control visibility for streaming.</param>
		/// <param name="liveAudio">Control visibility for live audio.</param>
		public void SetPanePermissions(int paneId, bool runPtz, bool setPtz, bool streaming, bool liveAudio)
		{
			// Only changed flags are applied. Taking away set-PTZ turns off preset and pattern
			// editing; taking away run-PTZ or live audio hides that widget; taking away streaming
			// re-checks the bar. Granting a permission only sets the flag, and the widget appears
			// at the next ShowPaneOverlay.
			MediaSession session = this.GetMediaSession(paneId);
            if (session != null)
            {
				if (session.SetPtzAllowed != setPtz)
				{
					// Editing is switched off only when the permission is taken away and a camera
					// control exists.
					if( !setPtz && null != session.CamCtrl )
					{
                        session.CamCtrl.ToggleSetPreset(setPtz);
                        session.CamCtrl.ToggleSetPattern(setPtz);
                    }
					session.SetPtzAllowed = setPtz;
				}

				if ( session.PtzAllowed != runPtz )
                {
                    if (!runPtz)
					{
							this.HideCameraControl(session);
                    }
					session.PtzAllowed = runPtz;
                }

				if ( session.StreamingAllowed != streaming )
                {
					session.StreamingAllowed = streaming;
					// The bar is checked only when streaming is taken away; granting it waits for
					// the next check.
					if(!streaming)
					{
						this.UpdateStreamingControl();
					}
                }

				if ( session.AudioAllowed != liveAudio )
				{
					if ( !liveAudio )
					{
							this.HideAudioControl(session);
					}

					session.AudioAllowed = liveAudio;
				}
            }
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="argument"></param>
		private void InvokeAsNessessary(System.Threading.WaitCallback callback, object argument)
		{
			// Off the UI thread the callback runs through a blocking Dispatcher.Invoke; on it, the
			// callback runs directly.
			if (callback != null)
			{
				if (this.RequiresInvoke())
				{
					this.Dispatcher.Invoke(callback, System.Windows.Threading.DispatcherPriority.Normal, argument);
				}
				else
				{
					callback(argument);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="action"></param>
		private void InvokeAsNessessary(Action action)
		{
			// Same as the callback overload, for an Action with no argument.
			if (action != null)
			{
				if (this.RequiresInvoke())
				{
					this.Dispatcher.Invoke(action, System.Windows.Threading.DispatcherPriority.Normal);
				}
				else
				{
					action();
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="argument"></param>
		private void BeginInvokeAsNessessary(System.Threading.WaitCallback callback, object argument)
		{
			// Off the UI thread the callback is posted and this returns at once; on the UI thread
			// it runs before this returns.
			if (callback != null)
			{
				if (this.RequiresInvoke())
				{
					this.Dispatcher.BeginInvoke(callback, System.Windows.Threading.DispatcherPriority.Normal, argument);
				}
				else
				{
					callback(argument);
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="action"></param>
		private void BeginInvokeAsNessessary(Action action)
		{
			// Unlike the other helpers, a null action is not checked here.
			if (this.RequiresInvoke())
			{
				this.Dispatcher.BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private bool RequiresInvoke()
		{
			// Dispatcher.CurrentDispatcher belongs to the calling thread, so a mismatch means the
			// call is off this control's UI thread.
			return Dispatcher.CurrentDispatcher != this.Dispatcher;
		}

		/// <summary>
		/// Debug Logging is enabled/disabled
		/// </summary>
		/// <returns></returns>
		private bool IsDebugLoggingEnabled()
		{
			// False until the logger exists, which is the case in design mode.
			if ((this._logger!=null)&&(this._logger.IsDebugEnabled))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private bool IsInfoLoggingEnabled()
		{
			// Same check as IsDebugLoggingEnabled for the Info level.
			if ((this._logger != null) && (this._logger.IsInfoEnabled))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		#region IDisposable Members

		/// <summary>
		/// 
		/// </summary>
		public void Dispose()
		{
			// GC.SuppressFinalize runs after the cleanup, so the finalizer queue skips this
			// object.
			this.Dispose(true);
            //tell the garbage collector we've done our cleanup
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
		/// 
		/// </summary>
		/// <param name="cleanup"></param>
        protected virtual void Dispose(bool cleanup)
        {
            // Order: window and load hooks are unhooked first so no restore or hide runs during
            // teardown, then the bar's handlers, then panes and pipeline handlers, then the
            // VideoEdge manager, and the child references are dropped last.
            if (cleanup)
            {
				this.Loaded -= this.OnLoaded;
				this.Unloaded -= this.OnUnloaded;
				Application.Current.MainWindow.StateChanged -= this.OnMainWindowStateChanged;

				this.CleanupTrickPlayControl();
				// All panes are cleared while the pipeline and the session list are still alive.
				this.DisposeMediaControl();
				this.DisposeVideoEdgeDeviceManager();

				this.Loaded -= delegate ( object loadedSender, RoutedEventArgs loadedArgs ) { Keyboard.Focus( (IInputElement)this._grid ); };
				this.MouseDown -= this.OnMouseDown;
				this.MouseWheel -= this.OnMouseWheel;

				if (this._inTrickPlayLock != null)
				{
					this._inTrickPlayLock = null;
				}
				// The child controls are dropped once every handler on them is detached.
				this._trickPlay = null;
				this._media = null;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		private void CleanupTrickPlayControl()
		{
			// Detaches the four bar events and the slider handler stored by SetSliderHandler.
			if (this._trickPlay != null)
			{
				this._trickPlay.PlayEvent -= this.OnTrickPlayEvent;
				this._trickPlay.SpeedEvent -= this.OnTrickPlayEvent;
				this._trickPlay.StopEvent -= this.OnTrickPlayEvent;
				this._trickPlay.PauseEvent -= this.OnTrickPlayEvent;

				if (this.sliderHandler != null)
				{
					this._trickPlay.SliderUpdateEvent -= this.sliderHandler;
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		private void DisposeMediaControl()
		{
			// Clears every pane, detaches the pipeline handlers and disposes the media control.
			if (this._media != null)
			{
				if (this._sessionLock != null && this._sessionList != null)
				{
					// Pane ids are copied first, because ClearMediaPane removes sessions from
					// _sessionList while the loop runs.
					List<int> panes = new List<int>();
					lock (this._sessionLock)
					{
						foreach (MediaSession session in this._sessionList.Values)
						{
							if (session != null)
							{
								panes.Add(session.PaneId);
							}
						}
					}

					foreach (int paneId in panes)
					{
					this.ClearMediaPane(paneId);
				}
				}

				// Handlers are detached before _media is disposed, so a late callback cannot reach
				// a control being torn down.
				if (this.PipelineInstance != null )
				{
				this.PipelineInstance.OnCameraInfo -= this.OnPipelineCameraInfo;
				this.PipelineInstance.OnCameraControlSession -= this.OnPipelineCameraControlSession;
				this.PipelineInstance.OnFileTransferInfo -= this.OnFileTransferInfo;

				this.PipelineInstance.OnNotifyDateTime -= this.OnPipelineNotifyDateTime;
				this.PipelineInstance.OnPlaybackInfo -= this.OnPlaybackInfo;
				this.PipelineInstance.OnNotifySourceError -= this.OnNotifySourceError;
				this.PipelineInstance.OnSourceStateChange -= this.OnSourceStateChange;
				this.PipelineInstance.OnFileDecompressProgress -= this.OnFileDecompressProgressInfo;

				this.PipelineInstance.OnConnectionDown -= this.OnConnectionDown;
				this.PipelineInstance.OnConnectionUp -= this.OnConnectionUp;

					this.PipelineInstance.OnAudioNotificationEvent -= this.OnAudioNotificationEvent;
					this.PipelineInstance.OnInitialConnectFail -= this.OnSourceInitialConnectFailed;
				}

				this._media.Dispose();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		private void DisposeVideoEdgeDeviceManager()
		{
			// The VideoEdge event is detached before Dispose, and the field is set to null so
			// later code checking for null skips the manager.
			if (this._veInstance != null)
			{
				this._veInstance.VideoEdgeCameraInfoEvent -= this.OnVideoEdgeCameraInfoEvent;
				this._veInstance.Dispose();
				this._veInstance = null;
			}
		}

		#endregion
		#endregion
		#endregion
		#endregion
	}
}

/*
 * Edits a recorder camera and plays its live stream beside the fields. On Load it reads the owning
 * recorder's address, user, decoded password and live port into fields. It then hosts a WPF
 * MediaRenderer in the ElementHost with a single-pane layout, applies overlay options for the
 * camera type and starts the stream. Changing the number box looks up any stored camera with that
 * number on the same recorder, copies its type into the combo box and restarts the stream; the
 * stream's nvr URI is rebuilt from those fields and the current number. On saving, the camera
 * takes the recorder's IP address, and a number already used by another non-template camera on
 * that recorder cancels the save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using CalmeLio.Common.VideoEdge4.Common;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using CalmeLio.Common.VideoEdge4.Objects;
using CalmeLio.Client.VideoEdge4.ClientComponent.Properties;
using CalraNia.Sdk.ControlsLib.Common;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using CalraNia.Sdk.ControlsLib.UserControls;
namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    public class VideoEdge4VideoCameraEditor : VideoCameraEditControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        #region Fields
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        /// <summary>
        /// Created only in Load; it stays null before Load runs or if Load fails earlier, and the
        /// handlers and Dispose check for null first.
        /// </summary>
        private MediaRenderer mediaControl;

        /// <summary>
        /// These keep their empty or zero defaults until Load finds the recorder;
        /// BuildVideoEdgeNvrUri writes placeholders such as &lt;user&gt; and &lt;port&gt; for any
        /// that are still empty or zero.
        /// </summary>
        private String videoServerAddress = String.Empty;
        private String userName = String.Empty;
        private String password = String.Empty;

        private Int32 mediaPort;
        #endregion

        #region Constructor

        public VideoEdge4VideoCameraEditor()
        {
            InitializeComponent();
            this.Load += new EventHandler(VideoEdge4VideoCameraEditor_Load);
            this.numberNUpDn.ValueChanged += new EventHandler(numberNUpDn_ValueChanged);
            this.cameraTypeCboBox.SelectedIndexChanged += new EventHandler(cameraTypeCboBox_SelectedIndexChanged);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer setup adds elementHost1 to the general tab with no child; the video control is
        /// attached in Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoEdge4VideoCameraEditor));
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            ((System.ComponentModel.ISupportInitialize)(this.videoCameraErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberNUpDn)).BeginInit();
            this.videoCameraTabControl.SuspendLayout();
            this.generalTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // numberLbl
            // 
            resources.ApplyResources(this.numberLbl, "numberLbl");
            // 
            // cameraTypeLbl
            // 
            resources.ApplyResources(this.cameraTypeLbl, "cameraTypeLbl");
            // 
            // numberNUpDn
            // 
            resources.ApplyResources(this.numberNUpDn, "numberNUpDn");
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.elementHost1);
            this.generalTabPage.Controls.SetChildIndex(this.elementHost1, 0);
            this.generalTabPage.Controls.SetChildIndex(this.cameraTypeLbl, 0);
            this.generalTabPage.Controls.SetChildIndex(this.numberLbl, 0);
            this.generalTabPage.Controls.SetChildIndex(this.cameraTypeCboBox, 0);
            this.generalTabPage.Controls.SetChildIndex(this.numberNUpDn, 0);
            // 
            // cameraTypeCboBox
            // 
            resources.ApplyResources(this.cameraTypeCboBox, "cameraTypeCboBox");
            // 
            // elementHost1
            // 
            this.elementHost1.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.elementHost1, "elementHost1");
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // VideoEdge4VideoCameraEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VideoEdge4VideoCameraEditor";
            this.videoCameraHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.videoCameraErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberNUpDn)).EndInit();
            this.videoCameraTabControl.ResumeLayout(false);
            this.generalTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Overrides
        protected override List<string> ValidAlarms
        {
            get
            {
                // A new list is built on each read, so a caller that changes it affects no other
                // read.
                return new List<string>(new string[] { "VideoCameraAlarm", 
                                                       "Videoloss",
                                                       "DryContact",
                                                       "UserAlarm" });
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Stops video on screen 0 and the audio stream before the base dispose. Any
                // exception here, including one from base.Dispose, is traced and not rethrown.
                if (mediaControl != null)
                {
                    mediaControl.MediaStreamStop(0);
                    mediaControl.AudioStreamStop();
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch (Exception e)
            {
                VideoEdge4ClientTrace.WriteLine(e.ToString());
            }
        }
        #endregion

        #region UI Controls
        #endregion

        #region Event Handlers
        private void cameraTypeCboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is Fixed and any other index pan-tilt-zoom, as numberNUpDn_ValueChanged selects them; the
            // camera takes the chosen type and the overlay follows it.
            VideoCamera camera = this.DataObject as VideoCamera;
            if (camera != null && this.cameraTypeCboBox.SelectedIndex >= 0)
            {
                camera.CameraType = this.cameraTypeCboBox.SelectedIndex == 0 ? VideoCameraType.Fixed : VideoCameraType.PanTiltZoom;
                if (this.mediaControl != null)
                {
                    this.mediaControl.SetOverlayProperties(GetOverlayDisplaySettingsByType(camera.CameraType));
                }
            }
        }

        /// <summary>
        /// Runs on every number change. The filter parameters bind in order: the camera's ServerID,
        /// then the number as an int. If a stored camera on the same recorder already has that
        /// number, its type is shown: Fixed selects index 0 and any other type selects index 1, and
        /// the overlay is set for that type. The stream is restarted whether or not a camera was
        /// found.
        /// </summary>
        private void numberNUpDn_ValueChanged(object sender, EventArgs e)
        {
            string filter = "ServerID = ? and Number = ?";

            object[] parameters = { ((VideoCamera)this.DataObject).ServerID, decimal.ToInt32(this.numberNUpDn.Value) };
            VideoCamera camera = ClientServerConnection.Instance.FindObject(typeof(VideoCamera), filter, parameters) as VideoCamera;
            if (camera != null)
            {
                VideoEdge4ClientTrace.WriteLine(camera.Name + " number changed");

                VideoCameraType type = camera.CameraType;
                if (type == VideoCameraType.Fixed)
                {
                    this.cameraTypeCboBox.SelectedIndex = 0;
                }
                else
                {
                    this.cameraTypeCboBox.SelectedIndex = 1; 
                }

                if (this.mediaControl != null)
                {
                    this.mediaControl.SetOverlayProperties(GetOverlayDisplaySettingsByType(type));
                }

            }
            StartLiveVideo();
        }

        private void VideoEdge4VideoCameraEditor_Load(object sender, EventArgs e)
        {
            try
            {
                VideoCamera camera = this.DataObject as VideoCamera;
                // Looks up the recorder by the camera's ServerID; when none is found, the
                // connection fields keep their defaults and the URI gets placeholders.
                VideoEdge4VideoServer server = ClientServerConnection.Instance.FindObject(typeof(VideoEdge4VideoServer), camera.ServerID) as VideoEdge4VideoServer;
                if (server != null)
                {
                    this.videoServerAddress = server.IPAddress;
                    this.userName = server.UserID;
                    this.password = server.DecodedPassword;
                    this.mediaPort = server.LivePort;
                }
                this.mediaControl = new MediaRenderer();
                this.elementHost1.Child = this.mediaControl;
                // A one-row, one-column layout with a single master pane, so screen 0 used by
                // StartLiveVideo is the only pane.
                string layoutXMLString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><Layout xmlns=\"urn:VideoLayoutSchema\" Name=\"1x1\" Rows=\"1\" Columns=\"1\" AspectRatio=\"4:3\"><Pane Id=\"0\" RowSpan=\"1\" ColumnSpan=\"1\" RowNumber=\"0\" ColumnNumber=\"0\" IsMasterPane=\"true\" /></Layout>";
                this.mediaControl.SetPaneLayout(layoutXMLString);

                if (camera != null)
                {
                    camera.CameraType = camera.CameraType;
                    // load camera type
                    this.cameraTypeCboBox.SelectedIndex = camera.CameraType == VideoCameraType.Fixed ? 0 : 1;
                }
                //disable update to camera type. must be read only.
                if (camera.State != ObjectState.AddPending)
                {
                    // The camera type stays editable only while the camera is AddPending; in every
                    // other state the combo box is disabled here.
                    this.cameraTypeCboBox.Enabled = false;
                }


                // Overlay setup and stream start follow creation of the renderer and its layout;
                // any exception in Load is written to the Windows event log under the fixed source
                // name rather than thrown.
                this.mediaControl.SetOverlayProperties(GetOverlayDisplaySettingsByType(camera.CameraType));
                StartLiveVideo();
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("CC9000_VideoEdge4_Client", ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }

        }

        #endregion

        #region IClientComponentControlBuilder Members

        string IClientComponentControlBuilder.HelpKeyWord
        {
            get { return Resources.VE4CameraEditHelpKeyWord; }
        }

        string IClientComponentControlBuilder.HelpNameSpace
        {
            get { return Resources.HelpNameSpace; }
        }

        #endregion

        #region IClientComponentControlEvents Members

        void IClientComponentControlEvents.Saving(object sender, SaveObjectEventArgs args)
        {
            //get camera
            IVideoCamera camera = base.DataObject as IVideoCamera;
            // Templates keep their own IP address; every other camera takes the address of its
            // VideoServer at save time.
            if (camera != null && !camera.Template)
            {
                camera.IPAddress = VideoServer.IPAddress;
            }

            if (args.SaveOption == SaveOption.Save)
            {
                // A plain Save re-enables the camera type box that Load disabled.
                this.cameraTypeCboBox.Enabled = true;
            }
            // Duplicate-number checking runs only for non-template cameras; a cancel set by
            // ValidateCameraData stays in args for the caller to act on.
            if (!camera.Template)
            {
                ValidateCameraData(sender, args);
                if (args.CancelArgs.Cancel)
                {
                    return;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Start live video.
        /// </summary>
        private void StartLiveVideo()
        {
            // The URI is built and traced even when no renderer exists.
            string nvrUri = BuildVideoEdgeNvrUri();
            if (mediaControl != null)
            {
                MediaResultCode result = MediaResultCode.E_CS_CAMERA_BUSY;
                Int32 screenID = 0;
                // Screen 0 is always stopped before the new URI is rendered into it, so repeated
                // calls restart the stream on the same pane; non-OK results from either call are
                // only traced and never raise.
                result = mediaControl.MediaStreamStop(screenID);
                if (result != MediaResultCode.S_OK)
                {
                    VideoEdge4ClientTrace.WriteLine(result.ToString());
                }
                result = mediaControl.MediaStreamRender(screenID, nvrUri);
                if (result != MediaResultCode.S_OK)
                {
                    VideoEdge4ClientTrace.WriteLine(result.ToString());
                }
            }
        }
        private string BuildVideoEdgeNvrUri()
        {
            String nvrUri = "";

            nvrUri = "nvr://";
            if (!String.IsNullOrEmpty(this.userName))
            {
                nvrUri += this.userName;
            }
            else
            {
                nvrUri += "<user>";
            }
            if (!String.IsNullOrEmpty(this.password))
            {
                nvrUri += ":" + this.password;
            }
            else
            {
                nvrUri += ":<pass>";
            }
            if (!String.IsNullOrEmpty(this.videoServerAddress))
            {
                nvrUri += "@" + this.videoServerAddress;
            }
            else
            {
                nvrUri += "@<address>";
            }
            if (this.mediaPort != 554)
            {
                if (this.mediaPort != 0)
                {
                    nvrUri += ":" + this.mediaPort.ToString() + "/";
                }
                else
                {
                    nvrUri += ":<port>/";
                }
            }
            else
            {
                nvrUri += "/";
            }
            decimal number = this.numberNUpDn.Value;
            if (!String.IsNullOrEmpty(number.ToString()))
            {
                nvrUri += "media/" + this.numberNUpDn.Value.ToString() + "/video/0";
            }
            else
            {
                nvrUri += "media/<camera>/video/0";
            }
            // Only the traced copy masks the password, by replacing ":password@" with ":****@";
            // the returned URI keeps the password in clear text.
            string loggedUri = String.IsNullOrEmpty(this.password) ? nvrUri : nvrUri.Replace(":" + this.password + "@", ":****@");
            VideoEdge4ClientTrace.WriteLine("uri is :" + loggedUri);
            return nvrUri;

        }

        /// <summary>
        /// Get overlay values by type.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private OverlayOptions GetOverlayDisplaySettingsByType(VideoCameraType type)
        {
            // Starts with no flags. Pan-tilt-zoom cameras also get ShowCommonOperations, and every
            // type gets the pause, forward, backward, status bar, play panel and configuration
            // flags.
            OverlayOptions ovlySetup = default(OverlayOptions);

            if (type == VideoCameraType.PanTiltZoom)
            {
                ovlySetup |= OverlayOptions.ShowCommonOperations;
            }

            ovlySetup |= OverlayOptions.ShowPauseButton |
                         OverlayOptions.ShowForwardButton |
                         OverlayOptions.ShowBackwardButton |
                         OverlayOptions.ShowStatusBar |
                         OverlayOptions.ShowPlayControlPanel |
                         OverlayOptions.ShowControlConfiguration;
            return ovlySetup;
        }

        /// <summary>
        /// validating the camera data.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ValidateCameraData(object sender, SaveObjectEventArgs args)
        {
            // Finds all stored cameras on the same recorder with the entered number. Templates are
            // ignored, and the edited camera itself is skipped by ObjectID, so saving again with
            // an unchanged number passes. The first other match sets the DuplicateNumber error on
            // the number box and cancels the save. When nothing matches, args are left untouched
            // and no earlier error is cleared here.
            IVideoCamera currentCamera = this.DataObject as IVideoCamera;
            if (currentCamera != null)
            {
                object[] parameters = { currentCamera.ServerID, this.numberNUpDn.Value };
                IDataServiceCollection cameraColl = ClientServerConnection.Instance.FindCollection(typeof(VideoCamera), "ServerID = ? and Number = ?", parameters) as IDataServiceCollection;
                if (cameraColl != null && cameraColl.Count > 0)
                {
                    foreach (DataServiceObject dbCamera in cameraColl)
                    {
                        IVideoCamera camera = (IVideoCamera)dbCamera;
                        if (!camera.Template && (camera.ObjectID != currentCamera.ObjectID))
                        {
                            //there is already camera with same number on the nvr.
                            this.videoCameraErrorProvider.SetError(this.numberNUpDn, Resources.DuplicateNumber);
                            args.CancelArgs.Cancel = true;
                            return;
                        }
                    }
                }
            }
        }

        #endregion
    }
}

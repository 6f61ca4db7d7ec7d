/*
 * A WinForms editor for a VideoEdge4 video server record, built on VideoServerEditControl, that
 * also supplies help keys and handles save events. On load it swaps the alarms page for an action
 * grid on its own tab and sets which inputs may be edited. Camera import merges the cameras stored
 * for the server with those the unit reports through the recorder SDK, then reconciles the
 * server's container: it marks cameras whose numbers are gone for deletion and creates the missing
 * ones. Saving checks that no other stored server uses the same IP address. It also sets
 * isSaveAndNew, which IsUnitPresent reads and then clears.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeLio.Common.VideoEdge4.Objects;
using CalraNia.Sdk;
using CalraNia.Sdk.Recorders;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using SoftwareHouse.CrossFire.Common.Core.Enums;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Common.VideoObjects;
using SoftwareHouse.CrossFire.Client.Actions;
using SoftwareHouse.CrossFire.Common.Actions;
using SoftwareHouse.CrossFire.Client.VideoActions;

namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    public partial class VideoEdge4VideoServerEditor : VideoServerEditControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// These hold the address and credentials from the last IsUnitPresent call. That method
        /// takes them from the stored record or from the text boxes, depending on the object's
        /// state.
        /// </summary>
        private string videoServerIP = string.Empty;
        private string userName = string.Empty;
        private string password = string.Empty;
        private INVR4VideoServer _videoEdge4VideoServer;
        #region constructors

        /// <summary>
        /// Default constructor.
        /// Returns a new instance of the class.
        /// It initializes the designer and sets the protocol to VideoEdge4
        /// </summary>
        public VideoEdge4VideoServerEditor()
        {
            InitializeComponent();

            // The protocol label is fixed to the VideoEdge4 resource, whatever the base class
            // shows.
            protocolLabel.Text = Properties.Resources.VideoEdge4;
        }
        #endregion
        /// <summary>
        /// Builds a new one-item list on each read. The trigger grid can only offer the
        /// VideoServerAlarm property, which is also in the designer's property list.
        /// </summary>
        protected List<string> ValidAlarms { get { return new List<string>(new string[] { "VideoServerAlarm" }); } }

        /// <summary>
        /// Called when the control is loaded.
        /// Initializes the user interface
        /// </summary>
        /// <param name="sender">standard param</param>
        /// <param name="e">standard param</param>
        private void VideoEdge4VideoServerEditor_Load(object sender, EventArgs e)
        {
            // remove the auto configure tab
            videoServerTabControl.Controls.Remove(alarmsPage);
            // The null check means the action grid is built and added to the alarm tab only once,
            // even if Load runs again.
            if (triggers == null)
            {
                triggers = new ActionControl();
                triggers.Dock = System.Windows.Forms.DockStyle.Fill;
                triggers.ActionFilterType = (ActionFilterTypes)65535;
                triggers.EnablePropertyValueColumns = true;
                triggers.EnableScheduleColumn = true;
                triggers.Resettable = false;
                // The grid is bound to the data object that exists at the time of loading.
                triggers.DataObject = DataObject;
                triggers.ValidProperties = ValidAlarms;
                triggers.AddActionConstraint(typeof(SoftwareHouse.CrossFire.Client.Actions.ActivateEvent), true, null, new object[0], false);
                // The camera action constraint uses _triggerWhereClause as its filter.
                triggers.AddActionConstraint(typeof(VideoCameraAction), true, _triggerWhereClause, new object[0], true);
                tabPageAlarm.Controls.Add(triggers);
            }
            // The enabled state below is the same every time. Import stays disabled unless a later
            // check turns it on.
            remotePortNUpdn.Enabled = true;
            livePortNUpdn.Enabled = true;
            domainTxtBox.Enabled = false;
            commFailDelayNumUpDn.Enabled = false;
            recordRateComboBox.Enabled = false;
            adjustFrameRateChkBox.Enabled = false;
            timeSyncCheckBox.Enabled = false;
            hhNumericUpDown.Enabled = false;
            mmNumericUpDown.Enabled = false;
            ssNumericUpDown.Enabled = false;
            importCameraBtn1.Enabled = false;
			
            // A new, unsaved server keeps import disabled and the IP editable. For a stored
            // server, the Online flag decides both: an online server gets a read-only IP and an
            // enabled import button.
            if (DataObject != null && DataObject.State != ObjectState.New)
            {
                bool isOnline = ((IVideoServer)DataObject).Online;
                onlineCheckBox.Checked = isOnline;
                IPAddress.ReadOnly = isOnline;
                importCameraBtn1.Enabled = isOnline;
            }
        }

        /// <summary>
        /// Handles the import camera button events
        /// </summary>
        /// <param name="sender">standard param</param>
        /// <param name="e">standard param</param>
        private void importCameraBtn1_Click(object sender, EventArgs e)
        {
            if (null == DataObject)
            {
                return;
            }
            _videoEdge4VideoServer = DataObject as INVR4VideoServer;            
            // Holds the stored cameras plus any extra ones the unit reports; see GetAllCameras.
            IList<SharedVideoCamera> availableCams = GetAllCameras();           
            if (null == availableCams)
            {
                return;
            }

            // The client component is used only to read the camera type to create, and it is
            // disposed right after.
            VideoServerClientComponentBase cc = ClientComponentsManager.GetComponent(_videoEdge4VideoServer.ClassType, false) as VideoServerClientComponentBase;
            // This list of numbers decides which cameras already in the container survive the
            // import.
            List<int> availableCamIds = new List<int>();
            foreach (SharedVideoCamera cam in availableCams)
            {
                availableCamIds.Add(cam.Number);
            }
            if (cc != null)
            {
                Type cameraTypeToCreate = cc.CameraType;
                cc.Dispose();

                if (cameraTypeToCreate != null)
                {
                    // With no cameras available, the loop below would not run, so every camera in
                    // the container is marked for deletion here.
                    if (availableCams.Count == 0)
                    {
                        // Mark all the cameras as deleted...                        
                        foreach (IDataServiceObject item in _videoEdge4VideoServer.Container)
                        {
                            if (item is IVideoCamera)
                            {
                                item.MarkForDeletion = true;
                            }
                        }
                    }
                    
                    // Each pass scans the whole container. It marks any camera whose number is not
                    // available and keeps the one matching this number. Example: available {1,2},
                    // container {2,5}. Pass 1 marks 5 and finds no match, so camera 1 is created.
                    // Pass 2 marks 5 again and keeps camera 2.
                    foreach (SharedVideoCamera availableCam in availableCams)
                    {
                        IVideoCamera camInClient = null;                        
                         
                        foreach (IDataServiceObject item in _videoEdge4VideoServer.Container)
                        {
                            if (item is IVideoCamera)
                            {
                                IVideoCamera videoCameraTemp = (IVideoCamera)item;
                                if (!availableCamIds.Contains(videoCameraTemp.Number))
                                {
                                    item.MarkForDeletion = true;
                                }
                                if (availableCam.Number == videoCameraTemp.Number)
                                {
                                    camInClient = videoCameraTemp;
                                }
                            }
                        }
                                
                            if (camInClient == null)
                            {
                                // The created object is cast to VideoEdge4VideoCamera. If the cast
                                // gives null, no camera is added for this number.
                                camInClient = ClientServerConnection.Instance.CreateObject(cameraTypeToCreate) as VideoEdge4VideoCamera;

                                if (camInClient != null)
                                {
                                    camInClient.Enabled = true;
                                    camInClient.Number = availableCam.Number;
                                    camInClient.Name = availableCam.Name;
                                    // A new camera takes the server's IP address and the number,
                                    // name and type reported for it.
                                    camInClient.IPAddress = _videoEdge4VideoServer.IPAddress;
                                    camInClient.CameraType = availableCam.VideoCameraType;

                                    // The camera is added to the edited object's container, so
                                    // later scans of the container see it.
                                    DataObject.Container.Add(camInClient);
                                }

                            }                                                                         
                    }
                    // The confirmation is shown only when the component gave a camera type. The
                    // dialog is modal and is disposed before focus returns to the editor.
                    VideoServerMessageForm dlg = new VideoServerMessageForm();
                    dlg.Owner = ParentForm;
                    dlg.MessageString = Properties.Resources.ImportCamera;
                    dlg.OkButton = true;
                    dlg.ShowDialog();
                    dlg.Dispose();
                    this.Focus();
                    Refresh();
                }
            }
        }

        #region IClientComponentControlBuilder Members

        /// <summary>
        /// Both help values come from the assembly's resources.
        /// </summary>
        string IClientComponentControlBuilder.HelpKeyWord
        {
            get
            {
                return Properties.Resources.VE4ServerEditHelpKeyWord;
            }
        }

        string IClientComponentControlBuilder.HelpNameSpace
        {
            get
            {
                return Properties.Resources.HelpNameSpace;
            }
        }

        #endregion

        #region IClientComponentControlEvents Members

        /// <summary>
        /// After Save and New the editor holds a fresh record. So the IP becomes editable, import
        /// is disabled, and the flag tells the next IsUnitPresent call to keep import disabled.
        /// </summary>
        void IClientComponentControlEvents.Saving(object sender, SaveObjectEventArgs args)
        {
            if (args.SaveOption == SaveOption.SaveAndNew)
            {
                IPAddress.ReadOnly = false;
                importCameraBtn1.Enabled = false;
                isSaveAndNew = true;
            }

            IVideoServer server = DataObject as IVideoServer;            
            // Templates skip the duplicate-IP check. Any other server that fails it cancels the
            // save before base.Saving runs.
            if (!server.Template)
            {
                ValidateServerData(sender, args);
                if (args.CancelArgs.Cancel)
                {
                    return;
                }
            }
            base.Saving(sender, args);
        }
        #endregion IClientComponentControlEvents Members

        private void openConfigBtn_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.WebBrowser webBrowser = new System.Windows.Forms.WebBrowser();

                webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
                VideoEdge4VideoServer server = DataObject as VideoEdge4VideoServer;
                webBrowser.Url = new Uri(string.Format(CultureInfo.InvariantCulture, "http://{0}", server.IPAddress));

                System.Windows.Forms.Form form = new System.Windows.Forms.Form();
                form.Height = 600;
                form.Width = 800;
                form.Text = server.Name;
                form.Controls.Add(webBrowser);
                IClientComponent clientComponent = ClientComponentsManager.GetComponent(server.ClassType, false);
                if (clientComponent != null)
                {
                    // The window takes the component's display icon, and the component is disposed
                    // after that.
                    form.Icon = clientComponent.DisplayIcon;
                    clientComponent.Dispose();
                }
                form.Show(ParentForm);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Resources.VideoEdge4, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region VideoServerClientComponentBase Overrides

        /// <summary>
        /// Checks if the unit is present: it gives its name to the address, port and credentials
        /// </summary>
        /// <returns>true if unit is present</returns>
        protected override bool IsUnitPresent()
        {
            // Old validation errors are cleared, and a wait cursor is shown until the finally
            // block restores it.
            videoServerErrorProvider.Clear();
            Cursor.Current = Cursors.WaitCursor;
            VideoEdge4VideoServer server = DataObject as VideoEdge4VideoServer;

            // A stored server is checked with its saved values, using the decoded password. A new
            // one is checked with what is typed in the form.
            if (DataObject.State != ObjectState.New)
            {
                videoServerIP = server.IPAddress;
                userName = server.UserID;
                password = server.DecodedPassword;
                adminPort = server.RemotePort;
            }
            else
            {
                videoServerIP = IPAddress.Text;
                userName = userNameTxtBox.Text;
                password = passwordTxtBox.Text;
                adminPort = (int)remotePortNUpdn.Value;
            }
            try
            {
                // the unit answers only to its address, port and credentials
                RecorderClass recorder = new RecorderFactoryClass().CreateVideoEdgeNvr(videoServerIP, userName, password, adminPort) as RecorderClass;
                string recorderName;
                // The unit counts as present only if the recorder was created and reading its name
                // returns NoError.
                bool present = recorder != null && recorder.GetRecorderName(out recorderName) == ResultCode.NoError;
                // The COM recorder is released at once, before the result is acted on.
                if (recorder != null && Marshal.IsComObject(recorder))
                    Marshal.FinalReleaseComObject(recorder);
                if (!present)
                {
                    return false;
                }
                // Templates leave the import button as it is. Otherwise import is enabled, unless
                // this check follows a Save and New.
                if (!server.Template)
                {
                    if (isSaveAndNew)
                    {
                        importCameraBtn1.Enabled = false;
                    }
                    else
                    {
                        importCameraBtn1.Enabled = true;
                    }
                }                
                return true;
            }
            catch (Exception)
            {
                // Any exception from the SDK counts as the unit being absent.
                return false;
            }
            finally
            {
                // The flag is cleared on every path, so Save and New affects only the first
                // presence check after it.
                isSaveAndNew = false;
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Passed as the where clause for the camera action constraint in the trigger grid.
        /// </summary>
        string _triggerWhereClause = string.Empty;
        /// <summary>
        /// Set by IsUnitPresent from the stored RemotePort or from the remote port field.
        /// </summary>
        private int adminPort;
        private ActionControl triggers;
        /// <summary>
        /// Set by Saving for Save and New, then read and cleared by IsUnitPresent.
        /// </summary>
        private bool isSaveAndNew;
        /// <summary>
        /// Always returns a list, which may be empty. Stored cameras come first, and unit-reported
        /// cameras are added only when their number is not yet taken.
        /// </summary>
        protected override IList<SharedVideoCamera> GetAllCameras()
        {
            IList<SharedVideoCamera> cameras = new List<SharedVideoCamera>();
            IVideoServer server = DataObject as IVideoServer;
            ServicePoint point = ServicePointManager.FindServicePoint(new Uri("http://" + server.IPAddress));
            // Raises the connection limit to 50 for this host's http endpoint, for the whole
            // process.
            point.ConnectionLimit = 50;
            string whereClause = "ServerID = ?";
            object[] parameters = new object[] { server.ObjectID };
            // Finds the cameras stored with this server's ObjectID as their ServerID. Null entries
            // are skipped.
            DataServiceCollection cameraCollection = ClientServerConnection.Instance.FindCollection(typeof(VideoCamera), whereClause, parameters) as DataServiceCollection;

            foreach (VideoCamera videoCamera in cameraCollection)
            {
                if (videoCamera != null)
                {
                    SharedVideoCamera sCamera = new SharedVideoCamera();
                    sCamera.Number = videoCamera.Number;
                    sCamera.Name = videoCamera.Name;
                    sCamera.VideoCameraType = videoCamera.CameraType;
                    cameras.Add(sCamera);
                }
            }

            // The unit's cameras that are not stored yet, asked of the unit as the driver asks it.
            VideoEdge4VideoServer unit = DataObject as VideoEdge4VideoServer;
            // The unit is always queried with the record's stored address, credentials and
            // RemotePort, even when the form holds different values.
            RecorderClass recorder = new RecorderFactoryClass().CreateVideoEdgeNvr(unit.IPAddress, unit.UserID, unit.DecodedPassword, unit.RemotePort) as RecorderClass;
            Array cameraList;
            // If the camera list can't be read, only the stored cameras are returned.
            if (recorder != null && recorder.GetCameraList(out cameraList) == ResultCode.NoError)
            {
                foreach (int index in cameraList)
                {
                    ICameraInfo info;
                    // A stored camera keeps its stored name and type. Example: with stored camera
                    // 3 present, index 3 from the unit is skipped, and only new indexes are
                    // fetched with GetCamera.
                    if (!cameras.Any(c => c.Number == index) && recorder.GetCamera(index, out info) == ResultCode.NoError)
                    {
                        // A camera the unit reports as controllable becomes PTZ. Any other camera
                        // becomes Fixed.
                        cameras.Add(new SharedVideoCamera { Number = info.Index, Name = info.Name, VideoCameraType = info.IsControlable ? VideoCameraType.PTZ : VideoCameraType.Fixed });
                    }
                }
            }
            // The COM recorder is released once the cameras have been read.
            if (recorder != null && Marshal.IsComObject(recorder))
                Marshal.FinalReleaseComObject(recorder);
            return cameras;
        }

        /// <summary>
        /// Validates the server data
        /// </summary>
        /// <param name="sender">sender param</param>
        /// <param name="args">SaveObjectEventArgs param</param>
        private void ValidateServerData(object sender, SaveObjectEventArgs args)
        {
            // Looks up stored servers whose IP address equals the text typed in the IP field.
            IDataServiceCollection dsc = ClientServerConnection.Instance.FindCollection(typeof(VideoServer), "IPAddress = ?", new object[] { IPAddress.Text }) as IDataServiceCollection;
            if (dsc != null && dsc.Count > 0)
            {
                IVideoServer currentserver = DataObject as IVideoServer;
                foreach (DataServiceObject stored in dsc)
                {
                    IVideoServer server = stored as IVideoServer;
                    // Only a non-template server with a different ObjectID counts as a clash.
                    // Example: when editing server 7, matches 7 and 12 give an error because of
                    // 12. The error is shown on the IP field and the save is cancelled.
                    if (!server.Template && (server.ObjectID != currentserver.ObjectID))
                    {
                        videoServerErrorProvider.SetError(IPAddress, Properties.Resources.DuplicateIP);
                        args.CancelArgs.Cancel = true;
                        return;
                    }
                }
            }
        }
       
        #endregion
    }
}

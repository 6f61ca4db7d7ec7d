// Stand-in for the host program's object editors: the recorder and camera editor bases (WinForms user controls
// holding the host's own fields, which a plug-in's designer code extends), the action (trigger) control, the message
// form, and the host's edit window that shows an editor for one object with Save and Close.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.VideoClientComponents;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core.Enums;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;
using SoftwareHouse.CrossFire.Common.VideoObjects;

namespace SoftwareHouse.CrossFire.Client.VideoClientComponents
{
    // Base of the host's editors and viewers: the object they show.
    public partial class ClientComponentControl : UserControl
    {
        DataServiceObject _dataObject;

        public DataServiceObject DataObject { get => _dataObject; set { _dataObject = value; OnDataObjectChanged(); } }

        protected virtual void OnDataObjectChanged() { }

        protected static T Put<T>(Control parent, T control, int x, int y, int width, string text = null) where T : Control
        {
            control.SetBounds(x, y, width, control.Height);
            if (text != null) control.Text = text;
            parent.Controls.Add(control);
            return control;
        }

        protected static Label Caption(Control parent, int x, int y, string text) => Put(parent, new Label { AutoSize = true }, x, y + 3, 100, text);
    }

    public partial class VideoServerEditControl : ClientComponentControl, IClientComponentControlEvents
    {
        protected TabControl videoServerTabControl = new TabControl { Dock = DockStyle.Fill };
        protected TabPage generalTabPage = new TabPage("General"), alarmsPage = new TabPage("Auto configure");
        protected GroupBox groupBox1 = new GroupBox { Text = "Time synchronization" }, groupBox2 = new GroupBox { Text = "Connection" }, groupBox4 = new GroupBox { Text = "Polling" };
        protected TextBox IPAddress = new TextBox { Name = "IPAddress" }, userNameTxtBox = new TextBox(), domainTxtBox = new TextBox(),
            passwordTxtBox = new TextBox { PasswordChar = '*' }, reenterPasswordTextBox = new TextBox { PasswordChar = '*' };
        protected NumericUpDown remotePortNUpdn = new NumericUpDown { Maximum = 65535 }, livePortNUpdn = new NumericUpDown { Maximum = 65535 },
            alarmPortNUpdn = new NumericUpDown { Maximum = 65535 }, pollPeriodNumUpDn = new NumericUpDown(), commFailDelayNumUpDn = new NumericUpDown(),
            hhNumericUpDown = new NumericUpDown { Maximum = 23 }, mmNumericUpDown = new NumericUpDown { Maximum = 59 }, ssNumericUpDown = new NumericUpDown { Maximum = 59 };
        protected ComboBox recordRateComboBox = new ComboBox();
        protected CheckBox adjustFrameRateChkBox = new CheckBox(), timeSyncCheckBox = new CheckBox(), onlineCheckBox = new CheckBox();
        protected Button importCameraBtn = new Button(), connectServerBtn = new Button();
        protected Label label2, label7, label10, alarmPortLbl, remotePortLbl, livePortLbl, ipAddressLbl, domainLbl, userNameLbl, passwordLbl, protocolLabel;
        protected TimeZoneSelectionControl timeZoneSelectionControl = new TimeZoneSelectionControl();
        protected ErrorProvider videoServerErrorProvider = new ErrorProvider();
        protected BindingSource videoServerBindingSource = new BindingSource();
        protected HelpProvider videoServerHelpProvider = new HelpProvider();
        protected ToolTip videoServerToolTip = new ToolTip();
        protected ToolStripPanel leftToolStripPanel = new ToolStripPanel(), rightToolStripPanel = new ToolStripPanel(), bottomToolStripPanel = new ToolStripPanel();

        public VideoServerEditControl()
        {
            Size = new Size(500, 360);
            Controls.Add(videoServerTabControl);
            videoServerTabControl.Controls.AddRange(new Control[] { generalTabPage, alarmsPage });
            Put(generalTabPage, groupBox2, 6, 6, 480).Height = 190;
            Put(generalTabPage, groupBox4, 6, 200, 236).Height = 84;
            Put(generalTabPage, groupBox1, 250, 200, 236).Height = 84;
            Put(generalTabPage, onlineCheckBox, 10, 294, 70, "Online");
            Put(generalTabPage, connectServerBtn, 90, 290, 120, "Test connection").Height = 25;
            Put(generalTabPage, importCameraBtn, 220, 290, 120, "Import cameras").Height = 25;
            protocolLabel = Caption(generalTabPage, 360, 292, "");
            ipAddressLbl = Caption(groupBox2, 10, 20, "IP address");
            Put(groupBox2, IPAddress, 130, 20, 140);
            userNameLbl = Caption(groupBox2, 10, 48, "User name");
            Put(groupBox2, userNameTxtBox, 130, 48, 140);
            passwordLbl = Caption(groupBox2, 10, 76, "Password");
            Put(groupBox2, passwordTxtBox, 130, 76, 140);
            label10 = Caption(groupBox2, 10, 104, "Re-enter password");
            Put(groupBox2, reenterPasswordTextBox, 130, 104, 140);
            domainLbl = Caption(groupBox2, 10, 132, "Domain");
            Put(groupBox2, domainTxtBox, 130, 132, 140);
            remotePortLbl = Caption(groupBox2, 10, 160, "Remote port");
            Put(groupBox2, remotePortNUpdn, 130, 160, 70);
            livePortLbl = Caption(groupBox2, 290, 104, "Live port");
            Put(groupBox2, livePortNUpdn, 390, 104, 70);
            alarmPortLbl = Caption(groupBox2, 290, 132, "Alarm port");
            Put(groupBox2, alarmPortNUpdn, 390, 132, 70);
            label2 = Caption(groupBox4, 8, 22, "Poll period (s)");
            Put(groupBox4, pollPeriodNumUpDn, 160, 22, 60);
            label7 = Caption(groupBox4, 8, 52, "Comm. fail delay (s)");
            Put(groupBox4, commFailDelayNumUpDn, 160, 52, 60);
            Put(groupBox1, timeSyncCheckBox, 8, 20, 70, "At");
            Put(groupBox1, hhNumericUpDown, 80, 20, 45);
            Put(groupBox1, mmNumericUpDown, 130, 20, 45);
            Put(groupBox1, ssNumericUpDown, 180, 20, 45);
            Put(groupBox1, timeZoneSelectionControl, 8, 52, 218);
            Caption(alarmsPage, 10, 12, "Alarm record rate");
            Put(alarmsPage, recordRateComboBox, 150, 12, 100);
            Put(alarmsPage, adjustFrameRateChkBox, 10, 44, 200, "Adjust frame rate");
            connectServerBtn.Click += (s, e) => IsUnitPresent();
        }

        // Fills the host's fields from the recorder; the online box is bound through videoServerBindingSource.
        protected override void OnDataObjectChanged()
        {
            videoServerBindingSource.DataSource = DataObject;
            if (DataObject is VideoServer s)
            {
                IPAddress.Text = s.IPAddress;
                userNameTxtBox.Text = s.UserID;
                passwordTxtBox.Text = reenterPasswordTextBox.Text = s.DecodedPassword;
                remotePortNUpdn.Value = s.RemotePort;
                livePortNUpdn.Value = s.LivePort;
            }
        }

        // Tests the connection to the unit (the connect button).
        protected virtual bool IsUnitPresent() => true;

        // The cameras the unit offers for import.
        protected virtual IList<SharedVideoCamera> GetAllCameras() => new List<SharedVideoCamera>();

        // Writes the fields into the recorder and saves it through the store; a refusal (the object's validation)
        // is shown on the IP address and cancels.
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            if (!(DataObject is VideoServer s)) return;
            videoServerErrorProvider.Clear();
            s.IPAddress = IPAddress.Text;
            s.UserID = userNameTxtBox.Text;
            s.DecodedPassword = passwordTxtBox.Text;
            s.RemotePort = (int)remotePortNUpdn.Value;
            s.LivePort = (int)livePortNUpdn.Value;
            s.Online = onlineCheckBox.Checked;
            Exception error = ClientServerConnection.Instance.PersistObject(s, s.GetType()).Exception;
            if (error != null)
            {
                videoServerErrorProvider.SetError(IPAddress, error.Message);
                args.CancelArgs.Cancel = true;
            }
        }
    }

    public partial class VideoCameraEditControl : ClientComponentControl
    {
        protected TabControl videoCameraTabControl = new TabControl { Dock = DockStyle.Fill };
        protected TabPage generalTabPage = new TabPage("General");
        protected Label numberLbl, cameraTypeLbl;
        protected NumericUpDown numberNUpDn = new NumericUpDown { Maximum = 9999 };
        protected ComboBox cameraTypeCboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        protected ErrorProvider videoCameraErrorProvider = new ErrorProvider();
        protected HelpProvider videoCameraHelpProvider = new HelpProvider();

        public VideoCameraEditControl()
        {
            Size = new Size(500, 360);
            Controls.Add(videoCameraTabControl);
            videoCameraTabControl.Controls.Add(generalTabPage);
            numberLbl = Caption(generalTabPage, 10, 12, "Number");
            Put(generalTabPage, numberNUpDn, 120, 12, 80);
            cameraTypeLbl = Caption(generalTabPage, 10, 42, "Camera type");
            Put(generalTabPage, cameraTypeCboBox, 120, 42, 120);
            cameraTypeCboBox.Items.AddRange(new object[] { VideoCameraType.Fixed, VideoCameraType.PTZ });
            numberNUpDn.ValueChanged += (s, e) => { if (DataObject is VideoCamera c) c.Number = (int)numberNUpDn.Value; };
        }

        // The camera's recorder.
        public VideoServer VideoServer => DataObject is VideoCamera c ? ClientServerConnection.Instance.FindObject(typeof(VideoServer), c.ServerID, false) as VideoServer : null;

        // The camera properties its triggers may name.
        protected virtual List<string> ValidAlarms => new List<string>();

        protected override void OnDataObjectChanged()
        {
            if (DataObject is VideoCamera c)
            {
                numberNUpDn.Value = c.Number;
                cameraTypeCboBox.SelectedIndex = c.CameraType == VideoCameraType.Fixed ? 0 : 1;
            }
        }
    }

    public partial class TimeZoneSelectionControl : ComboBox
    {
        public string[] ValidPropertyList { get; set; }
    }

    public partial class SharedVideoCamera
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public VideoCameraType VideoCameraType { get; set; }
    }

    public partial class VideoServerMessageForm : Form
    {
        readonly Label message = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        readonly Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom, Visible = false };

        public VideoServerMessageForm()
        {
            ClientSize = new Size(320, 120);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(message);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public string MessageString { get => message.Text; set => message.Text = value; }
        public bool OkButton { get => ok.Visible; set => ok.Visible = value; }
    }
}

namespace SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary
{
    // The host's trigger (action) list for an object: here it lists the action types it is constrained to.
    public partial class ActionControl : UserControl
    {
        readonly ListBox actions = new ListBox { Dock = DockStyle.Fill };

        public ActionControl() { Controls.Add(actions); }

        public ActionFilterTypes ActionFilterType { get; set; }
        public bool EnablePropertyValueColumns { get; set; }
        public bool EnableScheduleColumn { get; set; }
        public bool Resettable { get; set; }
        public DataServiceObject DataObject { get; set; }
        public List<string> ValidProperties { get; set; }

        public void AddActionConstraint(Type actionType, bool allowed, string whereClause, object[] whereArgs, bool propertyBased)
        {
            if (allowed) actions.Items.Add(actionType.Name);
        }
    }
}

namespace SoftwareHouse.CrossFire.Client.Core
{
    // The host's edit window: an editor for one object, with Save and Close.
    public partial class ObjectEditForm : Form
    {
        public ObjectEditForm(ClientComponentControl editor, DataServiceObject dataObject)
        {
            Editor = editor;
            ClientSize = editor.Size + new Size(0, 34);
            Text = dataObject.Name;
            editor.DataObject = dataObject;
            editor.Dock = DockStyle.Fill;
            var save = new Button { Text = "Save" };
            var close = new Button { Text = "Close" };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { close, save });
            save.Click += (s, e) => Save(SaveOption.Save);
            close.Click += (s, e) => Close();
            Controls.Add(editor);
            Controls.Add(bar);
        }

        public ClientComponentControl Editor { get; }

        // Lets the editor check (and cancel), then saves; a recorder editor saves in its Saving.
        public bool Save(SaveOption option)
        {
            var args = new SaveObjectEventArgs(option);
            (Editor as IClientComponentControlEvents)?.Saving(this, args);
            if (args.CancelArgs.Cancel) return false;
            if (Editor is VideoServerEditControl) return true;
            Exception error = ClientServerConnection.Instance.PersistObject(Editor.DataObject, Editor.DataObject.GetType()).Exception;
            if (error != null) MessageBox.Show(this, error.Message, Text);
            return error == null;
        }
    }
}

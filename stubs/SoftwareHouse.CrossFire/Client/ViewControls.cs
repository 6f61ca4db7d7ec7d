// Stand-in for the host program's camera viewer framework: the viewer base (a WinForms user control with the host's
// toolbar, PTZ buttons and recorded-video panel, whose buttons call the virtual members a plug-in's viewer
// overrides), the video (tour) view that hosts viewers, and the small forms and items the viewer uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Common.VideoObjectDefinitions;

namespace SoftwareHouse.CrossFire.Client.VideoClientComponents
{
    public partial class VideoCameraViewControl : ClientComponentControl
    {
        protected Panel recordedPanel = new Panel { Dock = DockStyle.Bottom, Height = 96, Visible = false };
        protected GroupBox recordedVideoGroupBox = new GroupBox { Dock = DockStyle.Fill, Text = "Recorded video" };
        protected Label timeRange = new Label(), rate = new Label(), recordedVideoCurrentTime = new Label(), recordedVideoTotalTime = new Label();
        protected TrackBar recordedVideoTrack = new TrackBar();
        protected ComboBox rateDropDown = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        protected Button playBtn = new Button(), stopBtn = new Button(), pauseBtn = new Button();
        protected ToolStrip videoCameraToolStrip = new ToolStrip();
        protected ToolStripButton toolStripButtonRetrieveVideo = new ToolStripButton("Recorded") { CheckOnClick = true },
            toolStripButtonShowText = new ToolStripButton("Text") { CheckOnClick = true }, toolStripButtonSnapshot = new ToolStripButton("Snapshot"),
            toolStripButtonEmailSnapShot = new ToolStripButton("E-mail"), toolStripButtonRecordVideo = new ToolStripButton("Record"),
            toolStripButtonRefresh = new ToolStripButton("Refresh"), leftPTZBtn = new ToolStripButton("Left"), downPTZBtn = new ToolStripButton("Down");
        protected ToolStripDropDownButton presetDropDownBtn = new ToolStripDropDownButton("Presets"), patternDropDownBtn = new ToolStripDropDownButton("Patterns");
        // The name of the host's own video control (none here).
        protected string videoControlName = "videoControl";

        public VideoCameraViewControl()
        {
            Size = new Size(480, 400);
            recordedVideoGroupBox.Controls.AddRange(new Control[] { timeRange, rate, recordedVideoCurrentTime, recordedVideoTotalTime, recordedVideoTrack, rateDropDown, playBtn, stopBtn, pauseBtn });
            Put(recordedVideoGroupBox, recordedVideoTrack, 6, 16, 300);
            Put(recordedVideoGroupBox, recordedVideoCurrentTime, 310, 18, 70);
            Put(recordedVideoGroupBox, recordedVideoTotalTime, 384, 18, 70);
            Put(recordedVideoGroupBox, playBtn, 6, 60, 60, "Play");
            Put(recordedVideoGroupBox, pauseBtn, 70, 60, 60, "Pause");
            Put(recordedVideoGroupBox, stopBtn, 134, 60, 60, "Stop");
            Put(recordedVideoGroupBox, rate, 200, 64, 40, "Rate");
            Put(recordedVideoGroupBox, rateDropDown, 240, 60, 60);
            Put(recordedVideoGroupBox, timeRange, 310, 64, 150);
            recordedPanel.Controls.Add(recordedVideoGroupBox);
            videoCameraToolStrip.Items.AddRange(new ToolStripItem[] { toolStripButtonRetrieveVideo, toolStripButtonSnapshot, toolStripButtonEmailSnapShot,
                toolStripButtonRecordVideo, toolStripButtonShowText, toolStripButtonRefresh, presetDropDownBtn, patternDropDownBtn, leftPTZBtn, downPTZBtn });
            Controls.Add(recordedPanel);
            Controls.Add(videoCameraToolStrip);
            rateDropDown.Items.AddRange(new object[] { 0.5, 1.0, 2.0, 4.0 });
            rateDropDown.SelectedIndexChanged += (s, e) => OnRateChanged((double)rateDropDown.SelectedItem);
            playBtn.Click += (s, e) => OnPlay();
            pauseBtn.Click += (s, e) => OnPause();
            stopBtn.Click += (s, e) => OnStop();
            toolStripButtonRetrieveVideo.CheckedChanged += (s, e) => toolStripButtonRetrieveVideo_CheckedChanged(s, e);
            toolStripButtonShowText.Click += (s, e) => ShowOverlay(((ToolStripButton)s).Checked);
            toolStripButtonSnapshot.Click += (s, e) => OnSnapshot();
            toolStripButtonEmailSnapShot.Click += (s, e) => OnEmailSnapShot();
            toolStripButtonRefresh.Click += (s, e) => OnRefresh();
            Resize += (s, e) => OnResize();
            ShowPTZControl(false);
        }

        // The tour the viewer shows (null for a single camera).
        public ITourView TourView { get; set; }

        // The journal's "view recorded video" for a time span.
        public void RetrieveVideo(DateTime startDateTime, DateTime endDateTime) => OnRetrieveVideo(startDateTime, endDateTime);

        protected virtual void liveControl() { }

        // Shows a progress label while the viewer connects.
        protected virtual void Connect()
        {
            if (!Controls.ContainsKey("Progress"))
                Controls.Add(new Label { Name = "Progress", Text = "Connecting...", Dock = DockStyle.Top });
        }

        protected virtual void Disconnect() => Controls.RemoveByKey("Progress");

        protected void OnRefresh()
        {
            Disconnect();
            Connect();
        }

        public virtual void OnLive() { }
        public virtual void ShowOverlay(bool show) => toolStripButtonShowText.Checked = show;
        public virtual void OnControlActivatedChanged(bool activated) { }
        public virtual void OnResize() { }
        protected virtual void OnRecorded() { }
        protected virtual void OnSnapshot() { }
        protected virtual string OnEmailSnapShot() => string.Empty;
        protected virtual void OnRetrieveVideo(DateTime startDateTime, DateTime endDateTime) { }
        protected virtual void OnRateChanged(double rate) { }
        protected virtual void OnPlay() { }
        protected virtual void OnStop() { }
        protected virtual void OnPause() { }

        // The recorded-video button switches between the recorded panel and live video.
        protected virtual void toolStripButtonRetrieveVideo_CheckedChanged(object sender, EventArgs e)
        {
            recordedPanel.Visible = toolStripButtonRetrieveVideo.Checked;
            if (recordedPanel.Visible) OnRecorded(); else OnLive();
        }

        protected void ShowStatusBar(bool show) { }
        protected void ShowPTZControl(bool show) => presetDropDownBtn.Visible = patternDropDownBtn.Visible = leftPTZBtn.Visible = downPTZBtn.Visible = show;
        protected void ShowPatterns(bool show) => patternDropDownBtn.Visible = show;
        // The camera's stored presets and patterns (the host keeps none here).
        protected IList<SharedPreset> LoadPresets() => new List<SharedPreset>();
        protected IList<SharedPattern> LoadPatterns() => new List<SharedPattern>();
    }

    // The host's video view: a grid of viewers showing a tour (its DataObject).
    public partial class VideoViewView : ClientComponentControl
    {
        public bool EditMode { get; set; }
    }

    public partial class SharedPreset : ToolStripMenuItem { public int Number { get; set; } }

    public partial class SharedPattern : ToolStripMenuItem { public int Number { get; set; } }

    // Shown in place of the video of a camera that cannot be shown.
    public partial class VideoUnavaliable : UserControl
    {
        public VideoUnavaliable(string ipAddress, string cameraNumber)
        {
            Name = "VideoUnavaliable";
            BackColor = Color.Black;
            Controls.Add(new Label { Dock = DockStyle.Fill, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter, Text = "Video unavailable: " + ipAddress + " camera " + cameraNumber });
        }
    }

    // Asks for the time span of recorded video.
    public partial class VideoRecordedForm : Form
    {
        readonly DateTimePicker start = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Value = DateTime.Now.AddMinutes(-5) };
        readonly DateTimePicker end = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss" };

        public VideoRecordedForm()
        {
            ClientSize = new Size(300, 110);
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { start, end });
            start.SetBounds(10, 10, 280, 24);
            end.SetBounds(10, 40, 280, 24);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(130, 76, 75, 25) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(215, 76, 75, 25) };
            Controls.AddRange(new Control[] { ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public DateTime StartDateTime => start.Value;
        public DateTime EndDateTime => end.Value;
    }
}

namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    partial class VideoEdge4VideoServerEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button openConfigBtn;
        private System.Windows.Forms.TabPage tabPageAlarm;
        private System.Windows.Forms.Button importCameraBtn1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoEdge4VideoServerEditor));
            this.openConfigBtn = new System.Windows.Forms.Button();
            this.tabPageAlarm = new System.Windows.Forms.TabPage();
            this.importCameraBtn1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.videoServerErrorProvider)).BeginInit();
            this.generalTabPage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.videoServerBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pollPeriodNumUpDn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.commFailDelayNumUpDn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.remotePortNUpdn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.livePortNUpdn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmPortNUpdn)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ssNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mmNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hhNumericUpDown)).BeginInit();
            this.videoServerTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // videoServerHelpProvider
            // 
            this.videoServerHelpProvider.SetShowHelp(this.alarmPortLbl, ((bool)(resources.GetObject("alarmPortLbl.ShowHelp"))));
            this.videoServerHelpProvider.SetShowHelp(this.remotePortLbl, ((bool)(resources.GetObject("remotePortLbl.ShowHelp"))));
            this.videoServerHelpProvider.SetShowHelp(this.livePortLbl, ((bool)(resources.GetObject("livePortLbl.ShowHelp"))));
            this.videoServerHelpProvider.SetShowHelp(this.ipAddressLbl, ((bool)(resources.GetObject("ipAddressLbl.ShowHelp"))));
            this.videoServerHelpProvider.SetShowHelp(this.leftToolStripPanel, ((bool)(resources.GetObject("leftToolStripPanel.ShowHelp"))));
            this.videoServerHelpProvider.SetShowHelp(this.rightToolStripPanel, ((bool)(resources.GetObject("rightToolStripPanel.ShowHelp"))));
            this.videoServerHelpProvider.SetShowHelp(this.bottomToolStripPanel, ((bool)(resources.GetObject("bottomToolStripPanel.ShowHelp"))));
            // 
            // generalTabPage
            // 
            this.generalTabPage.Controls.Add(this.importCameraBtn1);
            resources.ApplyResources(this.generalTabPage, "generalTabPage");
            this.generalTabPage.Controls.SetChildIndex(this.importCameraBtn, 0);
            this.generalTabPage.Controls.SetChildIndex(this.importCameraBtn1, 0);
            this.generalTabPage.Controls.SetChildIndex(this.groupBox2, 0);
            this.generalTabPage.Controls.SetChildIndex(this.groupBox4, 0);
            this.generalTabPage.Controls.SetChildIndex(this.onlineCheckBox, 0);
            this.generalTabPage.Controls.SetChildIndex(this.groupBox1, 0);
            this.generalTabPage.Controls.SetChildIndex(this.connectServerBtn, 0);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            // 
            // importCameraBtn
            // 
            resources.ApplyResources(this.importCameraBtn, "importCameraBtn");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.openConfigBtn);
            this.groupBox2.Controls.SetChildIndex(this.openConfigBtn, 0);
            this.groupBox2.Controls.SetChildIndex(this.alarmPortNUpdn, 0);
            this.groupBox2.Controls.SetChildIndex(this.livePortNUpdn, 0);
            this.groupBox2.Controls.SetChildIndex(this.alarmPortLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.remotePortLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.livePortLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.domainLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.userNameLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.IPAddress, 0);
            this.groupBox2.Controls.SetChildIndex(this.passwordLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.domainTxtBox, 0);
            this.groupBox2.Controls.SetChildIndex(this.remotePortNUpdn, 0);
            this.groupBox2.Controls.SetChildIndex(this.userNameTxtBox, 0);
            this.groupBox2.Controls.SetChildIndex(this.passwordTxtBox, 0);
            this.groupBox2.Controls.SetChildIndex(this.ipAddressLbl, 0);
            this.groupBox2.Controls.SetChildIndex(this.reenterPasswordTextBox, 0);
            this.groupBox2.Controls.SetChildIndex(this.label10, 0);
            // 
            // videoServerBindingSource
            // 
            this.videoServerBindingSource.DataSource = typeof(CalmeLio.Common.VideoEdge4.Objects.VideoEdge4VideoServer);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            // 
            // IPAddress
            // 
            resources.ApplyResources(this.IPAddress, "IPAddress");
            // 
            // remotePortNUpdn
            // 
            this.remotePortNUpdn.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.remotePortNUpdn.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
            // 
            // livePortNUpdn
            // 
            this.livePortNUpdn.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.livePortNUpdn.Value = new decimal(new int[] {
            554,
            0,
            0,
            0});
            // 
            // alarmPortNUpdn
            // 
            resources.ApplyResources(this.alarmPortNUpdn, "alarmPortNUpdn");
            // 
            // onlineCheckBox
            // 
            this.onlineCheckBox.Checked = true;
            this.onlineCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.onlineCheckBox.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.videoServerBindingSource, "Online", true));
            // 
            // passwordTxtBox
            // 
            resources.ApplyResources(this.passwordTxtBox, "passwordTxtBox");
            // 
            // userNameTxtBox
            // 
            resources.ApplyResources(this.userNameTxtBox, "userNameTxtBox");
            // 
            // reenterPasswordTextBox
            // 
            resources.ApplyResources(this.reenterPasswordTextBox, "reenterPasswordTextBox");
            // 
            // protocolLabel
            // 
            resources.ApplyResources(this.protocolLabel, "protocolLabel");
            // 
            // timeZoneSelectionControl
            // 
            this.timeZoneSelectionControl.ValidPropertyList = new string[] {
        "TimeSyncAtTimeSpan",
        "PartitionKey",
        "MonitorState",
        "CommFailEventKey",
        "TimeZoneKey",
        "VideoProtocolEnum",
        "DecodedPassword",
        "ParentObjectID",
        "ParentObjectType",
        "ObjectID",
        "Name",
        "Description",
        "GUID",
        "Protected",
        "PartitionID",
        "LastModifiedTime",
        "LastModifiedByID",
        "Template",
        "Enabled",
        "FolderID",
        "IPAddress",
        "LivePort",
        "RemotePort",
        "AlarmPort",
        "TimeZoneID",
        "VideoProtocol",
        "Domain",
        "UserID",
        "Password",
        "IPVirtualMode",
        "CommFailEventID",
        "PollPeriod",
        "CommFailDelay",
        "IsAdjustFrameRate",
        "CodecType",
        "Online",
        "TimeSync",
        "TimeSyncAt",
        "AlarmRecordRate",
        "AlarmType",
        "Commloss",
        "CommRestore",
        "VideoServerAlarm",
        "AdjustFrameRate",
        "ObjectKey",
        "PermissionKeys",
        "Property",
        "State",
        "Container",
        "MarkForDeletion",
        "ContextId",
        "ApplicationServer",
        "Aggregate",
        "ClassType",
        "TypeFullName",
        "Tag",
        "ChangedProperties",
        "ChangedPropertyDictionary",
        "DeletedProperties",
        "DeletedPropertyDictionary",
        "NotificationKey",
        "NotificationObject",
        "OptimizedObject",
        "RoutingInfo",
        "ExtendedType"};
            // 
            // alarmsPage
            // 
            resources.ApplyResources(this.alarmsPage, "alarmsPage");
            // 
            // videoServerTabControl
            // 
            this.videoServerTabControl.Controls.Add(this.tabPageAlarm);
            resources.ApplyResources(this.videoServerTabControl, "videoServerTabControl");
            this.videoServerTabControl.Controls.SetChildIndex(this.tabPageAlarm, 0);
            this.videoServerTabControl.Controls.SetChildIndex(this.alarmsPage, 0);
            this.videoServerTabControl.Controls.SetChildIndex(this.generalTabPage, 0);
            // 
            // openConfigBtn
            // 
            resources.ApplyResources(this.openConfigBtn, "openConfigBtn");
            this.openConfigBtn.Name = "openConfigBtn";
            this.videoServerToolTip.SetToolTip(this.openConfigBtn, resources.GetString("openConfigBtn.ToolTip"));
            this.openConfigBtn.UseVisualStyleBackColor = true;
            this.openConfigBtn.Click += new System.EventHandler(this.openConfigBtn_Click);
            // 
            // tabPageAlarm
            // 
            resources.ApplyResources(this.tabPageAlarm, "tabPageAlarm");
            this.tabPageAlarm.Name = "tabPageAlarm";
            this.tabPageAlarm.UseVisualStyleBackColor = true;
            // 
            // importCameraBtn1
            // 
            resources.ApplyResources(this.importCameraBtn1, "importCameraBtn1");
            this.importCameraBtn1.Name = "importCameraBtn1";
            this.importCameraBtn1.UseVisualStyleBackColor = true;
            this.importCameraBtn1.Click += new System.EventHandler(this.importCameraBtn1_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VideoEdge4VideoServerEditor";
            this.videoServerHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.VideoEdge4VideoServerEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.videoServerErrorProvider)).EndInit();
            this.generalTabPage.ResumeLayout(false);
            this.generalTabPage.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.videoServerBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pollPeriodNumUpDn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.commFailDelayNumUpDn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.remotePortNUpdn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.livePortNUpdn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alarmPortNUpdn)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ssNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mmNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hhNumericUpDown)).EndInit();
            this.videoServerTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}

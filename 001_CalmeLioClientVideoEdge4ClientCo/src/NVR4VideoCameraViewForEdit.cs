/*
 * Shows a black panel whose only child is a read-only, centred, multiline text box naming the
 * recorder and the camera. The names come from the two-argument constructor or from the NvrName
 * and CameraName setters, and each of these rebuilds the whole text. A SizeChanged handler then
 * keeps the text box centred in the parent and picks a font size from the parent's height.
 */
using System;
using System.Windows.Forms;

using CalmeLio.Common.VideoEdge4.Common;

namespace CalmeLio.Client.VideoEdge4.ClientComponent
{
    /// <summary>
    /// NVR Video Camera View  for Edit
    /// </summary>
    /// 
    public class NVR4VideoCameraViewForEdit : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox videoLoss;
        /// <summary>
        /// Both names are stored so each setter can rebuild the full text with the other name
        /// unchanged; they start empty, so setting only one name leaves the other line blank.
        /// </summary>
        private string _NvrName = string.Empty;
        private string _CameraName = string.Empty;
        private string _formatTemplate = "{0} \r\n{1}";
        public NVR4VideoCameraViewForEdit()
        {
            InitializeComponent();
            this.Name = "For Edit Video View";
            // Repositioning is triggered by this control's own size change but measured against
            // Parent, so it does nothing until the control has a parent.
            this.SizeChanged += new EventHandler(VideoUnavaliable_SizeChanged);

        }

        public NVR4VideoCameraViewForEdit(string nvrName, string cameraName)
            : this()
        {
            _NvrName = nvrName;
            _CameraName = cameraName;

            // Formats the designer text, which carries the "NVR Name:" and "Camera Name:" labels;
            // afterwards Text holds no placeholders, and the setters rebuild it from
            // _formatTemplate, which has no labels.
            videoLoss.Text = string.Format(videoLoss.Text, nvrName, cameraName);
        }

        /// <summary>
        /// Write-only; each set replaces the whole text using the stored camera name.
        /// </summary>
        public string NvrName
        {
            set
            {
                _NvrName = value;
                videoLoss.Text = string.Format(_formatTemplate, _NvrName, _CameraName);
            }
        }

        public string CameraName
        {
            set
            {
                _CameraName = value;
                videoLoss.Text = string.Format(_formatTemplate, _NvrName, _CameraName);
            }
        }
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
            this.videoLoss = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // videoLoss
            // 
            this.videoLoss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.videoLoss.BackColor = System.Drawing.Color.Black;
            this.videoLoss.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.videoLoss.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.videoLoss.ForeColor = System.Drawing.Color.White;
            this.videoLoss.Location = new System.Drawing.Point(3, 78);
            this.videoLoss.Multiline = true;
            this.videoLoss.Name = "videoLoss";
            this.videoLoss.ReadOnly = true;
            this.videoLoss.Size = new System.Drawing.Size(238, 86);
            this.videoLoss.TabIndex = 1;
            this.videoLoss.Text = "NVR Name: {0} \r\nCamera Name: {1}";
            this.videoLoss.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.videoLoss.WordWrap = false;
            // 
            // VideoUnavaliable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.videoLoss);
            this.Name = "VideoUnavaliable";
            this.Size = new System.Drawing.Size(244, 249);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Hides or shows only the text box; the black background stays.
        /// </summary>
        public bool ShowVideoLossText
        {
            get
            {
                return this.videoLoss.Visible;
            }

            set
            {
                this.videoLoss.Visible = value;
            }
        }

        private void VideoUnavaliable_SizeChanged(object sender, EventArgs e)
        {
            if (this.Parent != null)
            {
                // Centres the box: for a parent 500 wide and the box 238 wide, x = (500 - 238) / 2
                // = 131. A parent narrower or shorter than the box is clamped to 0 before halving,
                // which pins the box to the left or top edge.
                int x = this.Parent.Width - this.videoLoss.Width;
                if (x < 0)
                {
                    x = 0;
                }
                x /= 2;

                int y = this.Parent.Height - videoLoss.Height;
                if (y < 0)
                {
                    y = 0;
                }
                y /= 2;

                this.videoLoss.Location = new System.Drawing.Point(x, y);

                // Font size steps with parent height: below 200 gives 9pt, above 500 gives 16pt,
                // and 200 to 500 inclusive gives the designer's 13pt. A new Font is created on
                // every size change, and the one it replaces is disposed.
                System.Drawing.Font replaced = this.videoLoss.Font;
                if (this.Parent.Height < 200)
                {
                    this.videoLoss.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
                else if (this.Parent.Height > 500)
                {
                    this.videoLoss.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
                else
                {
                    this.videoLoss.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
                replaced.Dispose();
            }
        }
    }
}

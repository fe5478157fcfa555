namespace AlveRio
{
    partial class TimelineTickerForm
    {
        /// <summary>
        /// designer components
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimelineTickerForm));
            this.controlFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.settingButton = new System.Windows.Forms.Button();
            this.twitterButton = new System.Windows.Forms.Button();
            this.tweetButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.rightButton = new System.Windows.Forms.Button();
            this.leftButton = new System.Windows.Forms.Button();
            this.speedTrackBar = new System.Windows.Forms.TrackBar();
            this.closePictureBox = new System.Windows.Forms.PictureBox();
            this.timelineModeLabel = new System.Windows.Forms.Label();
            this.infoPanel = new System.Windows.Forms.Panel();
            this.error420Label = new System.Windows.Forms.Label();
            this.showControlButton = new System.Windows.Forms.Button();
            this.limitRateLabel = new System.Windows.Forms.Label();
            this.timelineTickerPanel = new TimelineTickerPanel();
            this.controlFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.speedTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).BeginInit();
            this.infoPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // controlFlowLayoutPanel
            //
            resources.ApplyResources(this.controlFlowLayoutPanel, "controlFlowLayoutPanel");
            this.controlFlowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.controlFlowLayoutPanel.Controls.Add(this.settingButton);
            this.controlFlowLayoutPanel.Controls.Add(this.twitterButton);
            this.controlFlowLayoutPanel.Controls.Add(this.tweetButton);
            this.controlFlowLayoutPanel.Controls.Add(this.stopButton);
            this.controlFlowLayoutPanel.Controls.Add(this.rightButton);
            this.controlFlowLayoutPanel.Controls.Add(this.leftButton);
            this.controlFlowLayoutPanel.Controls.Add(this.speedTrackBar);
            this.controlFlowLayoutPanel.Name = "controlFlowLayoutPanel";
            //
            // settingButton
            //
            this.settingButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.settingButton, "settingButton");
            this.settingButton.Name = "settingButton";
            this.settingButton.UseVisualStyleBackColor = false;
            this.settingButton.Click += new System.EventHandler(this.SettingButton_Click);
            //
            // twitterButton
            //
            this.twitterButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.twitterButton, "twitterButton");
            this.twitterButton.Image = Properties.Resources.twitter;
            this.twitterButton.Name = "twitterButton";
            this.twitterButton.UseVisualStyleBackColor = false;
            this.twitterButton.Click += new System.EventHandler(this.TwitterButton_Click);
            //
            // tweetButton
            //
            this.tweetButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tweetButton, "tweetButton");
            this.tweetButton.Name = "tweetButton";
            this.tweetButton.UseVisualStyleBackColor = false;
            this.tweetButton.Click += new System.EventHandler(this.TweetButton_Click);
            //
            // stopButton
            //
            this.stopButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.stopButton, "stopButton");
            this.stopButton.Image = Properties.Resources.stop;
            this.stopButton.Name = "stopButton";
            this.stopButton.UseVisualStyleBackColor = false;
            this.stopButton.Click += new System.EventHandler(this.StopButton_Click);
            //
            // rightButton
            //
            this.rightButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.rightButton, "rightButton");
            this.rightButton.Image = Properties.Resources.right;
            this.rightButton.Name = "rightButton";
            this.rightButton.UseVisualStyleBackColor = false;
            this.rightButton.Click += new System.EventHandler(this.RightButton_Click);
            //
            // leftButton
            //
            this.leftButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.leftButton, "leftButton");
            this.leftButton.Image = Properties.Resources.left;
            this.leftButton.Name = "leftButton";
            this.leftButton.UseVisualStyleBackColor = false;
            this.leftButton.Click += new System.EventHandler(this.LeftButton_Click);
            //
            // speedTrackBar
            //
            resources.ApplyResources(this.speedTrackBar, "speedTrackBar");
            this.speedTrackBar.Minimum = 1;
            this.speedTrackBar.Name = "speedTrackBar";
            this.speedTrackBar.TickFrequency = 5;
            this.speedTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.speedTrackBar.Value = 1;
            this.speedTrackBar.Scroll += new System.EventHandler(this.SpeedTrackBar_Scroll);
            //
            // closePictureBox
            //
            this.closePictureBox.Image = Properties.Resources.x;
            resources.ApplyResources(this.closePictureBox, "closePictureBox");
            this.closePictureBox.Name = "closePictureBox";
            this.closePictureBox.TabStop = false;
            this.closePictureBox.Click += new System.EventHandler(this.ClosePictureBox_Click);
            //
            // timelineModeLabel
            //
            resources.ApplyResources(this.timelineModeLabel, "timelineModeLabel");
            this.timelineModeLabel.Name = "timelineModeLabel";
            //
            // infoPanel
            //
            this.infoPanel.BackColor = System.Drawing.Color.Transparent;
            this.infoPanel.Controls.Add(this.error420Label);
            this.infoPanel.Controls.Add(this.showControlButton);
            this.infoPanel.Controls.Add(this.limitRateLabel);
            this.infoPanel.Controls.Add(this.timelineModeLabel);
            this.infoPanel.Controls.Add(this.closePictureBox);
            resources.ApplyResources(this.infoPanel, "infoPanel");
            this.infoPanel.Name = "infoPanel";
            //
            // error420Label
            //
            resources.ApplyResources(this.error420Label, "error420Label");
            this.error420Label.ForeColor = System.Drawing.Color.Red;
            this.error420Label.Name = "error420Label";
            //
            // showControlButton
            //
            this.showControlButton.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.showControlButton, "showControlButton");
            this.showControlButton.Name = "showControlButton";
            this.showControlButton.UseVisualStyleBackColor = false;
            this.showControlButton.Click += new System.EventHandler(this.ShowControlButton_Click);
            //
            // limitRateLabel
            //
            resources.ApplyResources(this.limitRateLabel, "limitRateLabel");
            this.limitRateLabel.Name = "limitRateLabel";
            //
            // timelineTickerPanel
            //
            this.timelineTickerPanel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.timelineTickerPanel, "timelineTickerPanel");
            this.timelineTickerPanel.Name = "timelineTickerPanel";
            //
            // TimelineTickerForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.timelineTickerPanel);
            this.Controls.Add(this.infoPanel);
            this.Controls.Add(this.controlFlowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimelineTickerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.TimelineTickerForm_Deactivate);
            this.Load += new System.EventHandler(this.TimelineTickerForm_Load);
            this.Shown += new System.EventHandler(this.TimelineTickerForm_Shown);
            this.Activated += new System.EventHandler(this.TimelineTickerForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TimelineTickerForm_FormClosing);
            this.controlFlowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.speedTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).EndInit();
            this.infoPanel.ResumeLayout(false);
            this.infoPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel controlFlowLayoutPanel;
        private System.Windows.Forms.PictureBox closePictureBox;
        private System.Windows.Forms.Button rightButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Button leftButton;
        private System.Windows.Forms.Button twitterButton;
        private System.Windows.Forms.Button tweetButton;
        private System.Windows.Forms.Button settingButton;
        private System.Windows.Forms.Label timelineModeLabel;
        private System.Windows.Forms.Panel infoPanel;
        private System.Windows.Forms.Label limitRateLabel;
        private System.Windows.Forms.Button showControlButton;
        private System.Windows.Forms.Label error420Label;
        private TimelineTickerPanel timelineTickerPanel;
        private System.Windows.Forms.TrackBar speedTrackBar;
    }
}

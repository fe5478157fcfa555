namespace AlveRio
{
    partial class TimelineTickerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimelineTickerControl));
            this.accountLabel = new System.Windows.Forms.Label();
            this.timeLabel = new System.Windows.Forms.Label();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.statusBitmapLabel = new BitmapLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.newPictureBox = new System.Windows.Forms.PictureBox();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.tweetToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.retweetedByIconPictureBox = new System.Windows.Forms.PictureBox();
            this.retweetByToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statusPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.retweetedByIconPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // accountLabel
            // 
            this.accountLabel.AutoSize = true;
            this.accountLabel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.accountLabel.Location = new System.Drawing.Point(32, 0);
            this.accountLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.accountLabel.Name = "accountLabel";
            this.accountLabel.Size = new System.Drawing.Size(52, 12);
            this.accountLabel.TabIndex = 2;
            this.accountLabel.Text = "account";
            this.accountLabel.SizeChanged += new System.EventHandler(this.AccountLabel_SizeChanged);
            // 
            // timeLabel
            // 
            this.timeLabel.AutoSize = true;
            this.timeLabel.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.timeLabel.Location = new System.Drawing.Point(96, 2);
            this.timeLabel.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.timeLabel.Name = "timeLabel";
            this.timeLabel.Size = new System.Drawing.Size(25, 11);
            this.timeLabel.TabIndex = 3;
            this.timeLabel.Text = "time";
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = System.Drawing.Color.Transparent;
            this.statusPanel.Controls.Add(this.statusBitmapLabel);
            this.statusPanel.Location = new System.Drawing.Point(34, 12);
            this.statusPanel.Margin = new System.Windows.Forms.Padding(0);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(210, 16);
            this.statusPanel.TabIndex = 4;
            this.statusPanel.Click += new System.EventHandler(this.StatusPanel_Click);
            // 
            // statusBitmapLabel
            // 
            this.statusBitmapLabel.Location = new System.Drawing.Point(0, 0);
            this.statusBitmapLabel.Margin = new System.Windows.Forms.Padding(0);
            this.statusBitmapLabel.Name = "statusBitmapLabel";
            this.statusBitmapLabel.Size = new System.Drawing.Size(100, 16);
            this.statusBitmapLabel.TabIndex = 0;
            this.statusBitmapLabel.Click += new System.EventHandler(this.StatusPanel_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.Timer1_Tick);
            // 
            // newPictureBox
            // 
            this.newPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("newPictureBox.Image")));
            this.newPictureBox.Location = new System.Drawing.Point(215, 0);
            this.newPictureBox.Name = "newPictureBox";
            this.newPictureBox.Size = new System.Drawing.Size(28, 11);
            this.newPictureBox.TabIndex = 6;
            this.newPictureBox.TabStop = false;
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.iconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.iconPictureBox.InitialImage = global::AlveRio.Properties.Resources.alverio1;
            this.iconPictureBox.Location = new System.Drawing.Point(0, 0);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(30, 30);
            this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.iconPictureBox.TabIndex = 0;
            this.iconPictureBox.TabStop = false;
            this.iconPictureBox.Click += new System.EventHandler(this.IconPictureBox_Click);
            // 
            // tweetToolTip
            // 
            this.tweetToolTip.AutomaticDelay = 100;
            this.tweetToolTip.AutoPopDelay = 5000;
            this.tweetToolTip.InitialDelay = 100;
            this.tweetToolTip.IsBalloon = true;
            this.tweetToolTip.ReshowDelay = 20;
            this.tweetToolTip.ShowAlways = true;
            // 
            // retweetedByIconPictureBox
            // 
            this.retweetedByIconPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.retweetedByIconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.retweetedByIconPictureBox.InitialImage = global::AlveRio.Properties.Resources.alverio1;
            this.retweetedByIconPictureBox.Location = new System.Drawing.Point(15, 15);
            this.retweetedByIconPictureBox.Margin = new System.Windows.Forms.Padding(1);
            this.retweetedByIconPictureBox.Name = "retweetedByIconPictureBox";
            this.retweetedByIconPictureBox.Size = new System.Drawing.Size(15, 15);
            this.retweetedByIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.retweetedByIconPictureBox.TabIndex = 7;
            this.retweetedByIconPictureBox.TabStop = false;
            this.retweetedByIconPictureBox.Click += new System.EventHandler(this.RetweetedByIconPictureBox_Click);
            // 
            // retweetByToolTip
            // 
            this.retweetByToolTip.AutomaticDelay = 100;
            this.retweetByToolTip.AutoPopDelay = 5000;
            this.retweetByToolTip.InitialDelay = 100;
            this.retweetByToolTip.IsBalloon = true;
            this.retweetByToolTip.ReshowDelay = 20;
            this.retweetByToolTip.ShowAlways = true;
            // 
            // TimelineTickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.retweetedByIconPictureBox);
            this.Controls.Add(this.newPictureBox);
            this.Controls.Add(this.statusPanel);
            this.Controls.Add(this.timeLabel);
            this.Controls.Add(this.accountLabel);
            this.Controls.Add(this.iconPictureBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TimelineTickerControl";
            this.Size = new System.Drawing.Size(250, 30);
            this.VisibleChanged += new System.EventHandler(this.TimelineTickerControl_VisibleChanged);
            this.statusPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.newPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.retweetedByIconPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.Label accountLabel;
        private System.Windows.Forms.Label timeLabel;
        private System.Windows.Forms.Panel statusPanel;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.PictureBox newPictureBox;
        private System.Windows.Forms.ToolTip tweetToolTip;
        private System.Windows.Forms.PictureBox retweetedByIconPictureBox;
        private System.Windows.Forms.ToolTip retweetByToolTip;
        private BitmapLabel statusBitmapLabel;
    }
}

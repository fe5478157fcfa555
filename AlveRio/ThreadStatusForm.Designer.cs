namespace AlveRio
{
    partial class ThreadStatusForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThreadStatusForm));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.mensionControlButton = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.mensionRunningLabel = new System.Windows.Forms.Label();
            this.friendRunningLabel = new System.Windows.Forms.Label();
            this.mensionResultLabel = new System.Windows.Forms.Label();
            this.friendResultLabel = new System.Windows.Forms.Label();
            this.mensionSuccessDateLabel = new System.Windows.Forms.Label();
            this.friendSuccessDateLabel = new System.Windows.Forms.Label();
            this.mensionNowGetButton = new System.Windows.Forms.Button();
            this.friendControlButton = new System.Windows.Forms.Button();
            this.friendNowGetButton = new System.Windows.Forms.Button();
            this.DMRunningLabel = new System.Windows.Forms.Label();
            this.DMResultLabel = new System.Windows.Forms.Label();
            this.DMSuccessDateLabel = new System.Windows.Forms.Label();
            this.DMControlButton = new System.Windows.Forms.Button();
            this.DMNowGetButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Background_DoWork);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.mensionControlButton, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.mensionRunningLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.friendRunningLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.mensionResultLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.friendResultLabel, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.mensionSuccessDateLabel, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.friendSuccessDateLabel, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.mensionNowGetButton, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.friendControlButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.friendNowGetButton, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.DMRunningLabel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.DMResultLabel, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.DMSuccessDateLabel, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.DMControlButton, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.DMNowGetButton, 5, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // mensionControlButton
            // 
            resources.ApplyResources(this.mensionControlButton, "mensionControlButton");
            this.mensionControlButton.Name = "mensionControlButton";
            this.mensionControlButton.UseVisualStyleBackColor = true;
            this.mensionControlButton.Click += new System.EventHandler(this.MensionControl_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // mensionRunningLabel
            // 
            resources.ApplyResources(this.mensionRunningLabel, "mensionRunningLabel");
            this.mensionRunningLabel.Name = "mensionRunningLabel";
            // 
            // friendRunningLabel
            // 
            resources.ApplyResources(this.friendRunningLabel, "friendRunningLabel");
            this.friendRunningLabel.Name = "friendRunningLabel";
            // 
            // mensionResultLabel
            // 
            resources.ApplyResources(this.mensionResultLabel, "mensionResultLabel");
            this.mensionResultLabel.Name = "mensionResultLabel";
            // 
            // friendResultLabel
            // 
            resources.ApplyResources(this.friendResultLabel, "friendResultLabel");
            this.friendResultLabel.Name = "friendResultLabel";
            // 
            // mensionSuccessDateLabel
            // 
            resources.ApplyResources(this.mensionSuccessDateLabel, "mensionSuccessDateLabel");
            this.mensionSuccessDateLabel.Name = "mensionSuccessDateLabel";
            // 
            // friendSuccessDateLabel
            // 
            resources.ApplyResources(this.friendSuccessDateLabel, "friendSuccessDateLabel");
            this.friendSuccessDateLabel.Name = "friendSuccessDateLabel";
            // 
            // mensionNowGetButton
            // 
            resources.ApplyResources(this.mensionNowGetButton, "mensionNowGetButton");
            this.mensionNowGetButton.Name = "mensionNowGetButton";
            this.mensionNowGetButton.UseVisualStyleBackColor = true;
            this.mensionNowGetButton.Click += new System.EventHandler(this.MensionNowGet_Click);
            // 
            // friendControlButton
            // 
            resources.ApplyResources(this.friendControlButton, "friendControlButton");
            this.friendControlButton.Name = "friendControlButton";
            this.friendControlButton.UseVisualStyleBackColor = true;
            this.friendControlButton.Click += new System.EventHandler(this.FriendControl_Click);
            // 
            // friendNowGetButton
            // 
            resources.ApplyResources(this.friendNowGetButton, "friendNowGetButton");
            this.friendNowGetButton.Name = "friendNowGetButton";
            this.friendNowGetButton.UseVisualStyleBackColor = true;
            this.friendNowGetButton.Click += new System.EventHandler(this.FriendGetNow_Click);
            // 
            // DMRunningLabel
            // 
            resources.ApplyResources(this.DMRunningLabel, "DMRunningLabel");
            this.DMRunningLabel.Name = "DMRunningLabel";
            // 
            // DMResultLabel
            // 
            resources.ApplyResources(this.DMResultLabel, "DMResultLabel");
            this.DMResultLabel.Name = "DMResultLabel";
            // 
            // DMSuccessDateLabel
            // 
            resources.ApplyResources(this.DMSuccessDateLabel, "DMSuccessDateLabel");
            this.DMSuccessDateLabel.Name = "DMSuccessDateLabel";
            // 
            // DMControlButton
            // 
            resources.ApplyResources(this.DMControlButton, "DMControlButton");
            this.DMControlButton.Name = "DMControlButton";
            this.DMControlButton.UseVisualStyleBackColor = true;
            this.DMControlButton.Click += new System.EventHandler(this.DMControl_Click);
            // 
            // DMNowGetButton
            // 
            resources.ApplyResources(this.DMNowGetButton, "DMNowGetButton");
            this.DMNowGetButton.Name = "DMNowGetButton";
            this.DMNowGetButton.UseVisualStyleBackColor = true;
            this.DMNowGetButton.Click += new System.EventHandler(this.DMGetNow_Click);
            // 
            // ThreadStatusForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ThreadStatusForm";
            this.Load += new System.EventHandler(this.ThreadStatusForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ThreadStatusForm_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label mensionRunningLabel;
        private System.Windows.Forms.Label friendRunningLabel;
        private System.Windows.Forms.Label mensionResultLabel;
        private System.Windows.Forms.Label friendResultLabel;
        private System.Windows.Forms.Label mensionSuccessDateLabel;
        private System.Windows.Forms.Label friendSuccessDateLabel;
        private System.Windows.Forms.Button mensionControlButton;
        private System.Windows.Forms.Button mensionNowGetButton;
        private System.Windows.Forms.Button friendControlButton;
        private System.Windows.Forms.Button friendNowGetButton;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label DMRunningLabel;
        private System.Windows.Forms.Label DMResultLabel;
        private System.Windows.Forms.Label DMSuccessDateLabel;
        private System.Windows.Forms.Button DMControlButton;
        private System.Windows.Forms.Button DMNowGetButton;
    }
}

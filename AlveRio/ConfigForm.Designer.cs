namespace AlveRio
{
    partial class ConfigForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.label1 = new System.Windows.Forms.Label();
            this.mensionIntervalTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.mensionCountTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.friendIntervalTextBox = new System.Windows.Forms.TextBox();
            this.settingButton = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.urlFindEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.insertRadioButton = new System.Windows.Forms.RadioButton();
            this.noInsertRadioButton = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.updateRadioButton = new System.Windows.Forms.RadioButton();
            this.confirmRadioButton = new System.Windows.Forms.RadioButton();
            this.directMessageCountTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.directMessageIntervalTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.mensionEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.DMEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.otositterEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.timeLineTickerCheckBox = new System.Windows.Forms.CheckBox();
            this.cosoCommCheckBox = new System.Windows.Forms.CheckBox();
            this.cosoCommDetailButton = new System.Windows.Forms.Button();
            this.picUploadGroupBox = new System.Windows.Forms.GroupBox();
            this.picTwitPicRadioButton = new System.Windows.Forms.RadioButton();
            this.picTwitterRadioButton = new System.Windows.Forms.RadioButton();
            this.getTitleCheckBox = new System.Windows.Forms.CheckBox();
            this.changeLRControlCheckBox = new System.Windows.Forms.CheckBox();
            this.picUploadGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // mensionIntervalTextBox
            // 
            resources.ApplyResources(this.mensionIntervalTextBox, "mensionIntervalTextBox");
            this.mensionIntervalTextBox.Name = "mensionIntervalTextBox";
            this.mensionIntervalTextBox.TextChanged += new System.EventHandler(this.TextBox_Changed);
            this.mensionIntervalTextBox.Leave += new System.EventHandler(this.MensionInterval_Leava);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // mensionCountTextBox
            // 
            resources.ApplyResources(this.mensionCountTextBox, "mensionCountTextBox");
            this.mensionCountTextBox.Name = "mensionCountTextBox";
            this.mensionCountTextBox.TextChanged += new System.EventHandler(this.TextBox_Changed);
            this.mensionCountTextBox.Leave += new System.EventHandler(this.MensionCount_Leave);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // friendIntervalTextBox
            // 
            resources.ApplyResources(this.friendIntervalTextBox, "friendIntervalTextBox");
            this.friendIntervalTextBox.Name = "friendIntervalTextBox";
            this.friendIntervalTextBox.TextChanged += new System.EventHandler(this.TextBox_Changed);
            this.friendIntervalTextBox.Leave += new System.EventHandler(this.FriendInterval_Leave);
            // 
            // settingButton
            // 
            resources.ApplyResources(this.settingButton, "settingButton");
            this.settingButton.Name = "settingButton";
            this.settingButton.UseVisualStyleBackColor = true;
            this.settingButton.Click += new System.EventHandler(this.SettingButton_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // urlFindEnableCheckBox
            // 
            resources.ApplyResources(this.urlFindEnableCheckBox, "urlFindEnableCheckBox");
            this.urlFindEnableCheckBox.Name = "urlFindEnableCheckBox";
            this.urlFindEnableCheckBox.UseVisualStyleBackColor = true;
            this.urlFindEnableCheckBox.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // insertRadioButton
            // 
            resources.ApplyResources(this.insertRadioButton, "insertRadioButton");
            this.insertRadioButton.Name = "insertRadioButton";
            this.insertRadioButton.TabStop = true;
            this.insertRadioButton.UseVisualStyleBackColor = true;
            this.insertRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // noInsertRadioButton
            // 
            resources.ApplyResources(this.noInsertRadioButton, "noInsertRadioButton");
            this.noInsertRadioButton.Name = "noInsertRadioButton";
            this.noInsertRadioButton.TabStop = true;
            this.noInsertRadioButton.UseVisualStyleBackColor = true;
            this.noInsertRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // updateRadioButton
            // 
            resources.ApplyResources(this.updateRadioButton, "updateRadioButton");
            this.updateRadioButton.Name = "updateRadioButton";
            this.updateRadioButton.TabStop = true;
            this.updateRadioButton.UseVisualStyleBackColor = true;
            this.updateRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // confirmRadioButton
            // 
            resources.ApplyResources(this.confirmRadioButton, "confirmRadioButton");
            this.confirmRadioButton.Name = "confirmRadioButton";
            this.confirmRadioButton.TabStop = true;
            this.confirmRadioButton.UseVisualStyleBackColor = true;
            this.confirmRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // directMessageCountTextBox
            // 
            resources.ApplyResources(this.directMessageCountTextBox, "directMessageCountTextBox");
            this.directMessageCountTextBox.Name = "directMessageCountTextBox";
            this.directMessageCountTextBox.TextChanged += new System.EventHandler(this.TextBox_Changed);
            this.directMessageCountTextBox.Leave += new System.EventHandler(this.DirectMessageCount_Leave);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // directMessageIntervalTextBox
            // 
            resources.ApplyResources(this.directMessageIntervalTextBox, "directMessageIntervalTextBox");
            this.directMessageIntervalTextBox.Name = "directMessageIntervalTextBox";
            this.directMessageIntervalTextBox.TextChanged += new System.EventHandler(this.TextBox_Changed);
            this.directMessageIntervalTextBox.Leave += new System.EventHandler(this.DirectMessageInterval_Leave);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // mensionEnableCheckBox
            // 
            resources.ApplyResources(this.mensionEnableCheckBox, "mensionEnableCheckBox");
            this.mensionEnableCheckBox.Name = "mensionEnableCheckBox";
            this.mensionEnableCheckBox.UseVisualStyleBackColor = true;
            this.mensionEnableCheckBox.CheckedChanged += new System.EventHandler(this.MensionEnable_CheckedChanged);
            // 
            // DMEnableCheckBox
            // 
            resources.ApplyResources(this.DMEnableCheckBox, "DMEnableCheckBox");
            this.DMEnableCheckBox.Name = "DMEnableCheckBox";
            this.DMEnableCheckBox.UseVisualStyleBackColor = true;
            this.DMEnableCheckBox.CheckedChanged += new System.EventHandler(this.DMEnable_CheckedChanged);
            // 
            // otositterEnableCheckBox
            // 
            resources.ApplyResources(this.otositterEnableCheckBox, "otositterEnableCheckBox");
            this.otositterEnableCheckBox.Name = "otositterEnableCheckBox";
            this.otositterEnableCheckBox.UseVisualStyleBackColor = true;
            this.otositterEnableCheckBox.CheckedChanged += new System.EventHandler(this.OtositterEnable_CheckedChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // timeLineTickerCheckBox
            // 
            resources.ApplyResources(this.timeLineTickerCheckBox, "timeLineTickerCheckBox");
            this.timeLineTickerCheckBox.Name = "timeLineTickerCheckBox";
            this.timeLineTickerCheckBox.UseVisualStyleBackColor = true;
            this.timeLineTickerCheckBox.CheckedChanged += new System.EventHandler(this.timeLineTicker_CheckedChanged);
            // 
            // cosoCommCheckBox
            // 
            resources.ApplyResources(this.cosoCommCheckBox, "cosoCommCheckBox");
            this.cosoCommCheckBox.Name = "cosoCommCheckBox";
            this.cosoCommCheckBox.UseVisualStyleBackColor = true;
            this.cosoCommCheckBox.CheckedChanged += new System.EventHandler(this.CosoCommCheckBox_CheckedChanged);
            // 
            // cosoCommDetailButton
            // 
            resources.ApplyResources(this.cosoCommDetailButton, "cosoCommDetailButton");
            this.cosoCommDetailButton.Name = "cosoCommDetailButton";
            this.cosoCommDetailButton.UseVisualStyleBackColor = true;
            this.cosoCommDetailButton.Click += new System.EventHandler(this.CosoCommDetailButton_Click);
            // 
            // picUploadGroupBox
            // 
            this.picUploadGroupBox.Controls.Add(this.picTwitPicRadioButton);
            this.picUploadGroupBox.Controls.Add(this.picTwitterRadioButton);
            resources.ApplyResources(this.picUploadGroupBox, "picUploadGroupBox");
            this.picUploadGroupBox.Name = "picUploadGroupBox";
            this.picUploadGroupBox.TabStop = false;
            // 
            // picTwitPicRadioButton
            // 
            resources.ApplyResources(this.picTwitPicRadioButton, "picTwitPicRadioButton");
            this.picTwitPicRadioButton.Name = "picTwitPicRadioButton";
            this.picTwitPicRadioButton.TabStop = true;
            this.picTwitPicRadioButton.UseVisualStyleBackColor = true;
            this.picTwitPicRadioButton.CheckedChanged += new System.EventHandler(this.PicTwitPicRadioButton_CheckedChanged);
            // 
            // picTwitterRadioButton
            // 
            resources.ApplyResources(this.picTwitterRadioButton, "picTwitterRadioButton");
            this.picTwitterRadioButton.Name = "picTwitterRadioButton";
            this.picTwitterRadioButton.TabStop = true;
            this.picTwitterRadioButton.UseVisualStyleBackColor = true;
            this.picTwitterRadioButton.CheckedChanged += new System.EventHandler(this.PicTwitterRadioButton_CheckedChanged);
            // 
            // getTitleCheckBox
            // 
            resources.ApplyResources(this.getTitleCheckBox, "getTitleCheckBox");
            this.getTitleCheckBox.Name = "getTitleCheckBox";
            this.getTitleCheckBox.UseVisualStyleBackColor = true;
            this.getTitleCheckBox.CheckedChanged += new System.EventHandler(this.GetTitleCheckBox_CheckedChanged);
            // 
            // changeLRControlCheckBox
            // 
            resources.ApplyResources(this.changeLRControlCheckBox, "changeLRControlCheckBox");
            this.changeLRControlCheckBox.Name = "changeLRControlCheckBox";
            this.changeLRControlCheckBox.UseVisualStyleBackColor = true;
            this.changeLRControlCheckBox.CheckedChanged += new System.EventHandler(this.changeLRControlCheckBox_CheckedChanged);
            // 
            // ConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.changeLRControlCheckBox);
            this.Controls.Add(this.getTitleCheckBox);
            this.Controls.Add(this.picUploadGroupBox);
            this.Controls.Add(this.cosoCommDetailButton);
            this.Controls.Add(this.cosoCommCheckBox);
            this.Controls.Add(this.timeLineTickerCheckBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.otositterEnableCheckBox);
            this.Controls.Add(this.DMEnableCheckBox);
            this.Controls.Add(this.mensionEnableCheckBox);
            this.Controls.Add(this.directMessageCountTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.directMessageIntervalTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.confirmRadioButton);
            this.Controls.Add(this.updateRadioButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.noInsertRadioButton);
            this.Controls.Add(this.insertRadioButton);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.urlFindEnableCheckBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.settingButton);
            this.Controls.Add(this.friendIntervalTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.mensionCountTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mensionIntervalTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ConfigForm";
            this.Load += new System.EventHandler(this.ConfigForm_Load);
            this.picUploadGroupBox.ResumeLayout(false);
            this.picUploadGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox mensionIntervalTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox mensionCountTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox friendIntervalTextBox;
        private System.Windows.Forms.Button settingButton;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox urlFindEnableCheckBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton insertRadioButton;
        private System.Windows.Forms.RadioButton noInsertRadioButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.RadioButton updateRadioButton;
        private System.Windows.Forms.RadioButton confirmRadioButton;
        private System.Windows.Forms.TextBox directMessageCountTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox directMessageIntervalTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox mensionEnableCheckBox;
        private System.Windows.Forms.CheckBox DMEnableCheckBox;
        private System.Windows.Forms.CheckBox otositterEnableCheckBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox timeLineTickerCheckBox;
        private System.Windows.Forms.CheckBox cosoCommCheckBox;
        private System.Windows.Forms.Button cosoCommDetailButton;
        private System.Windows.Forms.GroupBox picUploadGroupBox;
        private System.Windows.Forms.RadioButton picTwitPicRadioButton;
        private System.Windows.Forms.RadioButton picTwitterRadioButton;
        private System.Windows.Forms.CheckBox getTitleCheckBox;
        private System.Windows.Forms.CheckBox changeLRControlCheckBox;
    }
}

/*
 * A settings dialog copies the timeline ticker values from Properties.Settings.Default into its
 * controls and lets the user edit them. When the user saves, it writes the values back, persists
 * them and closes. Every editing handler turns on the save button, and that button is the only
 * path that writes settings. The constructor has to load all values before it turns the button
 * off, because loading raises those same handlers. The path text decides whether the arguments box
 * is editable, and the follow/track choice decides whether the track-word box is editable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
	/// <summary>
	/// TimelineTickerConfigForm の概要の説明です。
	/// </summary>
	public class TimelineTickerConfigForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		
		public TimelineTickerConfigForm()
		{
			// デザイナ サポートに必要です。
			InitializeComponent();
			if (AlveRioSkin.AlveRioIcon != null) {
				Icon = AlveRioSkin.AlveRioIcon;
			}
			
			// デフォルトプロパティの呼出し
			aplPathTextBox.Text = Properties.Settings.Default.TwitterAplCommandLine;
			commandArgTextBox.Text = Properties.Settings.Default.TwitterAplCommandArg;
			// Arguments are editable only when the path ends in "exe", case ignored; an empty path
			// disables them.
			if (! (aplPathTextBox.Text.EndsWith("exe", StringComparison.OrdinalIgnoreCase))) {
				commandArgTextBox.Enabled = false;
			}
			// Only 0 means follow; any other stored value shows track mode.
			if (Properties.Settings.Default.TimelineMode == TIMELINEMODE_FOLLOW) {
				followRadioButton.Checked = true;
				trackRadioButton.Checked = false;
				trackwordTextBox.Enabled = false;
			} else {
				followRadioButton.Checked = false;
				trackRadioButton.Checked = true;
				trackwordTextBox.Enabled = true;
			}
			trackwordTextBox.Text = Properties.Settings.Default.TimelineTrackwords;
			topMostCheckBox.Checked = Properties.Settings.Default.TimelineFormTopMost;
			translateCheckBox.Checked = Properties.Settings.Default.TimelineTranslate;
			calmStreamCheckBox.Checked = Properties.Settings.Default.TimelineCalmStream;
			mouseStopCheckBox.Checked = Properties.Settings.Default.TimelineNotReconnectMouseStopping;
			
			// The mode handler is attached only after the radio buttons are set, so the initial
			// selection does not count as an edit.
			followRadioButton.CheckedChanged += this.TimelineModeRadioButton_CheckedChanged;
			trackRadioButton.CheckedChanged += this.TimelineModeRadioButton_CheckedChanged;
			
			// Loading the values above raises the TextChanged and CheckedChanged handlers, which
			// enable this button, so it has to be disabled after all loads to start the dialog
			// with nothing to save.
			settingButton.Enabled = false;
		}
		
		/// <summary>
		/// Setting the path text raises aplPathTextBox_TextChanged. That handler enables saving and
		/// re-checks whether the arguments box is editable, so picking a file needs no further work
		/// here.
		/// </summary>
		void FileSelectButton_Click(object sender, System.EventArgs e)
		{
			// Cancelling keeps the current path.
			if (openFileDialog1.ShowDialog(this) == DialogResult.Cancel)
				return;
			aplPathTextBox.Text = openFileDialog1.FileName;
		}
		
		/// <summary>
		/// The text boxes are written without comparison. Track words, the mode and the four flags
		/// are assigned only when they differ from the stored value. Save() still runs either way.
		/// </summary>
		void SettingButton_Click(object sender, System.EventArgs e)
		{
			settingButton.Enabled = false;
			
			Properties.Settings.Default.TwitterAplCommandLine = aplPathTextBox.Text;
			// The arguments are saved even while their box is disabled.
			Properties.Settings.Default.TwitterAplCommandArg = commandArgTextBox.Text;
			
			// Track words are stored trimmed, so edits that only add surrounding spaces leave the
			// setting unchanged.
			if (!trackwordTextBox.Text.Trim().Equals(Properties.Settings.Default.TimelineTrackwords)) {
				// Example: "  news " is stored as "news". If "news" is already stored, the
				// comparison matches and nothing is assigned. Words are saved even while follow
				// mode has their box disabled.
				Properties.Settings.Default.TimelineTrackwords = trackwordTextBox.Text.Trim();
			}
			// TimelineMode is only ever written as 0 or 1.
			if (followRadioButton.Checked) {
				if (Properties.Settings.Default.TimelineMode != TIMELINEMODE_FOLLOW) {
					Properties.Settings.Default.TimelineMode = TIMELINEMODE_FOLLOW;
				}
			} else {
				if (Properties.Settings.Default.TimelineMode != TIMELINEMODE_TRACK) {
					Properties.Settings.Default.TimelineMode = TIMELINEMODE_TRACK;
				}
			}
			if (topMostCheckBox.Checked != Properties.Settings.Default.TimelineFormTopMost) {
				Properties.Settings.Default.TimelineFormTopMost = topMostCheckBox.Checked;
			}
			if (translateCheckBox.Checked != Properties.Settings.Default.TimelineTranslate) {
				Properties.Settings.Default.TimelineTranslate = translateCheckBox.Checked;
			}
			if (calmStreamCheckBox.Checked != Properties.Settings.Default.TimelineCalmStream) {
				Properties.Settings.Default.TimelineCalmStream = calmStreamCheckBox.Checked;
			}
			if (mouseStopCheckBox.Checked != Properties.Settings.Default.TimelineNotReconnectMouseStopping) {
				Properties.Settings.Default.TimelineNotReconnectMouseStopping = mouseStopCheckBox.Checked;
			}
			
			// Save() persists every setting in Properties.Settings.Default, not only the ones
			// changed above.
			Properties.Settings.Default.Save();
			
			this.Close();
		}

		
		void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
		
		/// <summary>
		/// Only the suffix is checked. "C:\x\app.EXE" enables the arguments box, "app.exe " with a
		/// trailing space disables it, and any path ending in "exe", even without a dot, enables
		/// it.
		/// </summary>
		void aplPathTextBox_TextChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
			// exeでないなら引数をEnabled=false
			if (! (aplPathTextBox.Text.EndsWith("exe", StringComparison.OrdinalIgnoreCase))) {
				commandArgTextBox.Enabled = false;
			} else {
				commandArgTextBox.Enabled = true;
			}
		}
		
		/// <summary>
		/// Any change marks the dialog as having something to save. The text is not compared with
		/// the stored value, so typing and then undoing still leaves saving enabled.
		/// </summary>
		void CommandArgTextBox_TextChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
		}
		
		void TrackwordTextBox_TextChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
		}
		
		/// <summary>
		/// Both radio buttons share this handler, so one click runs it twice. It reads only
		/// followRadioButton, so both runs give the same state.
		/// </summary>
		void TimelineModeRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// The handler also sets both radio buttons and the track-word box to match that
			// choice. Follow always leaves the word box disabled, and track always leaves it
			// enabled, whichever button raised the event.
			if (followRadioButton.Checked) {
				followRadioButton.Checked = true;
				trackRadioButton.Checked = false;
				trackwordTextBox.Enabled = false;
			} else {
				followRadioButton.Checked = false;
				trackRadioButton.Checked = true;
				trackwordTextBox.Enabled = true;
			}
			settingButton.Enabled = true;
		}

		/// <summary>
		/// Each check box only enables saving. Whether a value actually changed is decided in
		/// SettingButton_Click.
		/// </summary>
		void TopMostCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
		}
		
		void TranslateCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
		}
		
		void CalmStreamCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
		}
		
		void MouseStopCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			settingButton.Enabled = true;
		}
		
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private Button fileSelectButton;
		private OpenFileDialog openFileDialog1;
		private Button settingButton;
		private RadioButton followRadioButton;
		private RadioButton trackRadioButton;
		private GroupBox timelineGroupBox;
		private TextBox trackwordTextBox;
		private Label label1;
		private TextBox aplPathTextBox;
		private Label label3;
		private TextBox commandArgTextBox;
		private GroupBox groupBox1;
		private GroupBox formSettingGroupBox;
		private CheckBox topMostCheckBox;
		private CheckBox translateCheckBox;
		private CheckBox calmStreamCheckBox;
		
		/// <summary>
		/// These match the values stored in the TimelineMode setting.
		/// </summary>
		public const byte TIMELINEMODE_FOLLOW = 0;
		public const byte TIMELINEMODE_TRACK = 1;
		
		private CheckBox mouseStopCheckBox;
		/// <summary>
		/// Layout and texts come from the form's resources. The radio buttons get no CheckedChanged
		/// handler here, because the constructor attaches it after their initial state is set.
		/// Layout is suspended while controls are added to their group boxes and resumed at the
		/// end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimelineTickerConfigForm));
			this.fileSelectButton = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.settingButton = new System.Windows.Forms.Button();
			this.followRadioButton = new System.Windows.Forms.RadioButton();
			this.trackRadioButton = new System.Windows.Forms.RadioButton();
			this.timelineGroupBox = new System.Windows.Forms.GroupBox();
			this.trackwordTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.aplPathTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.commandArgTextBox = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.formSettingGroupBox = new System.Windows.Forms.GroupBox();
			this.mouseStopCheckBox = new System.Windows.Forms.CheckBox();
			this.calmStreamCheckBox = new System.Windows.Forms.CheckBox();
			this.translateCheckBox = new System.Windows.Forms.CheckBox();
			this.topMostCheckBox = new System.Windows.Forms.CheckBox();
			this.timelineGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.formSettingGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fileSelectButton
			// 
			this.fileSelectButton.AccessibleDescription = null;
			this.fileSelectButton.AccessibleName = null;
			resources.ApplyResources(this.fileSelectButton, "fileSelectButton");
			this.fileSelectButton.BackgroundImage = null;
			this.fileSelectButton.Name = "fileSelectButton";
			this.fileSelectButton.UseVisualStyleBackColor = true;
			this.fileSelectButton.Click += new System.EventHandler(this.FileSelectButton_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.AddExtension = false;
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
			// 
			// settingButton
			// 
			this.settingButton.AccessibleDescription = null;
			this.settingButton.AccessibleName = null;
			resources.ApplyResources(this.settingButton, "settingButton");
			this.settingButton.BackgroundImage = null;
			this.settingButton.Font = null;
			this.settingButton.Name = "settingButton";
			this.settingButton.UseVisualStyleBackColor = true;
			this.settingButton.Click += new System.EventHandler(this.SettingButton_Click);
			// 
			// followRadioButton
			// 
			this.followRadioButton.AccessibleDescription = null;
			this.followRadioButton.AccessibleName = null;
			resources.ApplyResources(this.followRadioButton, "followRadioButton");
			this.followRadioButton.BackgroundImage = null;
			this.followRadioButton.Name = "followRadioButton";
			this.followRadioButton.TabStop = true;
			this.followRadioButton.UseVisualStyleBackColor = true;
			// 
			// trackRadioButton
			// 
			this.trackRadioButton.AccessibleDescription = null;
			this.trackRadioButton.AccessibleName = null;
			resources.ApplyResources(this.trackRadioButton, "trackRadioButton");
			this.trackRadioButton.BackgroundImage = null;
			this.trackRadioButton.Name = "trackRadioButton";
			this.trackRadioButton.TabStop = true;
			this.trackRadioButton.UseVisualStyleBackColor = true;
			// 
			// timelineGroupBox
			// 
			this.timelineGroupBox.AccessibleDescription = null;
			this.timelineGroupBox.AccessibleName = null;
			resources.ApplyResources(this.timelineGroupBox, "timelineGroupBox");
			this.timelineGroupBox.BackgroundImage = null;
			this.timelineGroupBox.Controls.Add(this.trackwordTextBox);
			this.timelineGroupBox.Controls.Add(this.trackRadioButton);
			this.timelineGroupBox.Controls.Add(this.followRadioButton);
			this.timelineGroupBox.Name = "timelineGroupBox";
			this.timelineGroupBox.TabStop = false;
			// 
			// trackwordTextBox
			// 
			this.trackwordTextBox.AccessibleDescription = null;
			this.trackwordTextBox.AccessibleName = null;
			resources.ApplyResources(this.trackwordTextBox, "trackwordTextBox");
			this.trackwordTextBox.BackgroundImage = null;
			this.trackwordTextBox.Name = "trackwordTextBox";
			this.trackwordTextBox.TextChanged += new System.EventHandler(this.TrackwordTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// aplPathTextBox
			// 
			this.aplPathTextBox.AccessibleDescription = null;
			this.aplPathTextBox.AccessibleName = null;
			resources.ApplyResources(this.aplPathTextBox, "aplPathTextBox");
			this.aplPathTextBox.BackgroundImage = null;
			this.aplPathTextBox.Name = "aplPathTextBox";
			this.aplPathTextBox.TextChanged += new System.EventHandler(this.aplPathTextBox_TextChanged);
			// 
			// label3
			// 
			this.label3.AccessibleDescription = null;
			this.label3.AccessibleName = null;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// commandArgTextBox
			// 
			this.commandArgTextBox.AccessibleDescription = null;
			this.commandArgTextBox.AccessibleName = null;
			resources.ApplyResources(this.commandArgTextBox, "commandArgTextBox");
			this.commandArgTextBox.BackgroundImage = null;
			this.commandArgTextBox.Name = "commandArgTextBox";
			this.commandArgTextBox.TextChanged += new System.EventHandler(this.CommandArgTextBox_TextChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = null;
			this.groupBox1.AccessibleName = null;
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.BackgroundImage = null;
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.commandArgTextBox);
			this.groupBox1.Controls.Add(this.fileSelectButton);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.aplPathTextBox);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// formSettingGroupBox
			// 
			this.formSettingGroupBox.AccessibleDescription = null;
			this.formSettingGroupBox.AccessibleName = null;
			resources.ApplyResources(this.formSettingGroupBox, "formSettingGroupBox");
			this.formSettingGroupBox.BackgroundImage = null;
			this.formSettingGroupBox.Controls.Add(this.mouseStopCheckBox);
			this.formSettingGroupBox.Controls.Add(this.calmStreamCheckBox);
			this.formSettingGroupBox.Controls.Add(this.translateCheckBox);
			this.formSettingGroupBox.Controls.Add(this.topMostCheckBox);
			this.formSettingGroupBox.Name = "formSettingGroupBox";
			this.formSettingGroupBox.TabStop = false;
			// 
			// mouseStopCheckBox
			// 
			this.mouseStopCheckBox.AccessibleDescription = null;
			this.mouseStopCheckBox.AccessibleName = null;
			resources.ApplyResources(this.mouseStopCheckBox, "mouseStopCheckBox");
			this.mouseStopCheckBox.BackgroundImage = null;
			this.mouseStopCheckBox.Name = "mouseStopCheckBox";
			this.mouseStopCheckBox.UseVisualStyleBackColor = true;
			this.mouseStopCheckBox.CheckedChanged += new System.EventHandler(this.MouseStopCheckBox_CheckedChanged);
			// 
			// calmStreamCheckBox
			// 
			this.calmStreamCheckBox.AccessibleDescription = null;
			this.calmStreamCheckBox.AccessibleName = null;
			resources.ApplyResources(this.calmStreamCheckBox, "calmStreamCheckBox");
			this.calmStreamCheckBox.BackgroundImage = null;
			this.calmStreamCheckBox.Name = "calmStreamCheckBox";
			this.calmStreamCheckBox.UseVisualStyleBackColor = true;
			this.calmStreamCheckBox.CheckedChanged += new System.EventHandler(this.CalmStreamCheckBox_CheckedChanged);
			// 
			// translateCheckBox
			// 
			this.translateCheckBox.AccessibleDescription = null;
			this.translateCheckBox.AccessibleName = null;
			resources.ApplyResources(this.translateCheckBox, "translateCheckBox");
			this.translateCheckBox.BackgroundImage = null;
			this.translateCheckBox.Name = "translateCheckBox";
			this.translateCheckBox.UseVisualStyleBackColor = true;
			this.translateCheckBox.CheckedChanged += new System.EventHandler(this.TranslateCheckBox_CheckedChanged);
			// 
			// topMostCheckBox
			// 
			this.topMostCheckBox.AccessibleDescription = null;
			this.topMostCheckBox.AccessibleName = null;
			resources.ApplyResources(this.topMostCheckBox, "topMostCheckBox");
			this.topMostCheckBox.BackgroundImage = null;
			this.topMostCheckBox.Name = "topMostCheckBox";
			this.topMostCheckBox.UseVisualStyleBackColor = true;
			this.topMostCheckBox.CheckedChanged += new System.EventHandler(this.TopMostCheckBox_CheckedChanged);
			// 
			// TimelineTickerConfigForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.formSettingGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.timelineGroupBox);
			this.Controls.Add(this.settingButton);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "TimelineTickerConfigForm";
			this.timelineGroupBox.ResumeLayout(false);
			this.timelineGroupBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.formSettingGroupBox.ResumeLayout(false);
			this.formSettingGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		
	}
}

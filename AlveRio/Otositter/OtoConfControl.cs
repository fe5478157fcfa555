/*
 * Provides a WinForms panel that edits one Config entry: a posting on/off switch and three
 * messages, each with an optional From-To time-of-day window, where messages 2 and 3 can also be
 * switched off on their own. The constructor copies the Config values into the controls and
 * computes which controls are enabled and visible. Only then does it attach the change handlers,
 * so loading raises no events. After that, each checkbox, radio button and picker handler runs
 * ChangeControlsEnabled to recompute the layout from the controls' current values, then
 * UpdateConfig to copy every value back and raise ConfigChanged, while text edits go straight to
 * UpdateConfig. The controls themselves hold the state, and time values pass through
 * ChangeDateTime so only the clock time counts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using AlveRio;

namespace Otositter
{
	/// <summary>
	/// Edits one Config entry and writes each change straight back to it. Type is read once, in the
	/// constructor, only to pick the group box title.
	/// </summary>
	public class OtoConfControl : UserControl
	{
		/// <summary>
		/// Listeners receive only the control as sender, so they read the new values from the
		/// Config or from the public properties.
		/// </summary>
		public delegate void ConfigChangedEventHandler(object sender);
		public event ConfigChangedEventHandler ConfigChanged;

		/// <summary>
		/// Called in this class only from UpdateConfig, so each write-back produces exactly one
		/// notification.
		/// </summary>
		protected virtual void RaiseConfigChanged()
		{
			// Copying to a local keeps the null check and the call on the same delegate even if a
			// handler is removed in between.
			ConfigChangedEventHandler handler = ConfigChanged;
			if (handler != null) {
				handler(this);
			}
		}

		/// <summary>
		/// The Config being edited; after the constructor it is only written, field by field, in
		/// UpdateConfig and never read back.
		/// </summary>
		private Config conf;

		private IContainer components;
		private Label label1;
		private GroupBox enableGroupBox;
		private RadioButton noRadioButton;
		private RadioButton yesRadioButton;
		private TextBox message1TextBox;
		private CheckBox time1EnableCheckBox;
		private DateTimePicker from1DateTimePicker;
		private DateTimePicker to1DateTimePicker;
		private Label nyoroLabel1;
		private CheckBox checkBox1;
		private CheckBox message2EnableCheckBox;
		private Label nyoroLabel2;
		private DateTimePicker to2DateTimePicker;
		private DateTimePicker from2DateTimePicker;
		private CheckBox time2EnableCheckBox;
		private Label label4;
		private TextBox message2TextBox;
		private CheckBox message3EnableCheckBox;
		private Label nyoroLabel3;
		private DateTimePicker to3DateTimePicker;
		private DateTimePicker from3DateTimePicker;
		private CheckBox time3EnableCheckBox;
		private Label label6;
		private TextBox message3TextBox;

		/// <summary>
		/// Set from conf.Type in the constructor; changing it later neither retitles the group box
		/// nor is written back, because UpdateConfig does not touch conf.Type.
		/// </summary>
		public int Type { get; set; }

		/// <summary>
		/// The yes button alone decides the value, and the no button is treated as its opposite.
		/// </summary>
		public bool TweetEnable {
			get {
				return this.yesRadioButton.Checked;
			}
			// Sets both buttons so the pair stays exclusive even before the change handlers are
			// attached.
			set {
				if (value) {
					this.yesRadioButton.Checked = true;
					this.noRadioButton.Checked = false;
				} else {
					this.yesRadioButton.Checked = false;
					this.noRadioButton.Checked = true;
				}
			}
		}

		public bool Time1Enable {
			get {
				return this.time1EnableCheckBox.Checked;
			}
			set {
				this.time1EnableCheckBox.Checked = value;
			}
		}

		/// <summary>
		/// The getter returns the picker value as is, while the setter normalizes through
		/// ChangeDateTime; the other From and To properties work the same way, and the picker
		/// handlers rely on this to pull a picked value back onto the fixed date.
		/// </summary>
		public DateTime From1DateTime {
			get {
				return this.from1DateTimePicker.Value;
			}
			set {
				this.from1DateTimePicker.Value = ChangeDateTime(value);
			}
		}

		public DateTime To1DateTime {
			get {
				return this.to1DateTimePicker.Value;
			}
			set {
				this.to1DateTimePicker.Value = ChangeDateTime(value);
			}
		}

		public bool Time2Enable {
			get {
				return this.time2EnableCheckBox.Checked;
			}
			set {
				this.time2EnableCheckBox.Checked = value;
			}
		}

		public DateTime From2DateTime {
			get {
				return this.from2DateTimePicker.Value;
			}
			set {
				this.from2DateTimePicker.Value = ChangeDateTime(value);
			}
		}

		public DateTime To2DateTime {
			get {
				return this.to2DateTimePicker.Value;
			}
			set {
				this.to2DateTimePicker.Value = ChangeDateTime(value);
			}
		}

		public bool Time3Enable {
			get {
				return this.time3EnableCheckBox.Checked;
			}
			set {
				this.time3EnableCheckBox.Checked = value;
			}
		}

		public DateTime From3DateTime {
			get {
				return this.from3DateTimePicker.Value;
			}
			set {
				this.from3DateTimePicker.Value = ChangeDateTime(value);
			}
		}

		public DateTime To3DateTime {
			get {
				return this.to3DateTimePicker.Value;
			}
			set {
				this.to3DateTimePicker.Value = ChangeDateTime(value);
			}
		}

		/// <summary>
		/// Message 1 has no enable flag of its own, so its text is saved and shown whenever posting
		/// is on.
		/// </summary>
		public string Message1 {
			get {
				return this.message1TextBox.Text;
			}
			set {
				this.message1TextBox.Text = value;
			}
		}

		public bool Message2Enable {
			get {
				return this.message2EnableCheckBox.Checked;
			}
			set {
				this.message2EnableCheckBox.Checked = value;
			}
		}

		public string Message2 {
			get {
				return this.message2TextBox.Text;
			}
			set {
				this.message2TextBox.Text = value;
			}
		}

		public bool Message3Enable {
			get {
				return this.message3EnableCheckBox.Checked;
			}
			set {
				this.message3EnableCheckBox.Checked = value;
			}
		}

		public string Message3 {
			get {
				return this.message3TextBox.Text;
			}
			set {
				this.message3TextBox.Text = value;
			}
		}

		/// <summary>
		/// Write-only, with one limit for all three boxes. TextBox.MaxLength limits typing and
		/// pasting, not text assigned from code, so a longer stored message loaded afterwards is
		/// not cut.
		/// </summary>
		public int MessageMaxLength {
			set {
				this.message1TextBox.MaxLength = value;
				this.message2TextBox.MaxLength = value;
				this.message3TextBox.MaxLength = value;
			}
		}

		/// <summary>
		/// Holds on to conf, and later edits are written to that object, not to a copy made here.
		/// </summary>
		public OtoConfControl(ref Config conf)
		{		
			// この呼び出しはデザイナーで必要です。
			InitializeComponent();


			// 設定を取得
			this.conf = conf;
			// The limit set below is 139 minus the timestamp length, so a message plus that
			// timestamp string fits in 139 characters; for example, a 20-character stamp leaves
			// 119 per message. If Type matches none of the six constants, the group box keeps its
			// title from the resources.
			this.Type = conf.Type;

			// メッセージの最大文字数を設定
			this.MessageMaxLength = 139 - Twitter.GetTimeStamp().Length;

			// 各コントロールにデータを読み込む
			if (this.Type == Config.TYPE_START) {
				this.enableGroupBox.Text = AlveRio.Properties.MessageResource.OtoConfControl_OnStartRadioText;
			} else if (this.Type == Config.TYPE_END) {
				this.enableGroupBox.Text = AlveRio.Properties.MessageResource.OtoConfControl_OnEndRadioText;
			} else if (this.Type == Config.TYPE_LOGOFF) {
				this.enableGroupBox.Text = AlveRio.Properties.MessageResource.OtoConfControl_OnLogoffRadioText;
			} else if (this.Type == Config.TYPE_SHUTDOWN) {
				this.enableGroupBox.Text = AlveRio.Properties.MessageResource.OtoConfControl_OnShutdownRadioText;
			} else if (this.Type == Config.TYPE_SLEEP) {
				this.enableGroupBox.Text = AlveRio.Properties.MessageResource.OtoConfControl_OnSleepRadioText;
			} else if (this.Type == Config.TYPE_RESUME) {
				this.enableGroupBox.Text = AlveRio.Properties.MessageResource.OtoConfControl_OnResumeRadioText;
			}
			// These assignments raise CheckedChanged, ValueChanged and TextChanged, but no
			// handlers are attached yet, so loading neither rewrites conf nor raises
			// ConfigChanged. The times also pass through ChangeDateTime here.
			this.TweetEnable = conf.Enabled;
			this.Time1Enable = conf.TimeSelect1Enable;
			this.From1DateTime = conf.FromTime1;
			this.To1DateTime = conf.ToTime1;
			this.Message1 = conf.Message;
			this.Message2Enable = conf.Message2Enable;
			this.Time2Enable = conf.TimeSelect2Enable;
			this.From2DateTime = conf.FromTime2;
			this.To2DateTime = conf.ToTime2;
			this.Message2 = conf.Message2;
			this.Message3Enable = conf.Message3Enable;
			this.Time3Enable = conf.TimeSelect3Enable;
			this.From3DateTime = conf.FromTime3;
			this.To3DateTime = conf.ToTime3;
			this.Message3 = conf.Message3;

			// Must run after every value is loaded because it reads them through the properties,
			// and no handler calls it until a change occurs, so without this call the panel would
			// show the designer's default states.
			this.ChangeControlsEnabled();

			// イベントハンドラ追加
			this.yesRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			// Both radio buttons share one handler, as do the checkboxes, pickers and text boxes
			// of each kind; only the picker handlers need to tell the sources apart by sender.
			this.noRadioButton.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
			this.message2EnableCheckBox.CheckedChanged += new EventHandler(this.MessageEnableCheckBox_CheckedChanged);
			this.message3EnableCheckBox.CheckedChanged += new EventHandler(this.MessageEnableCheckBox_CheckedChanged);
			this.time1EnableCheckBox.CheckedChanged += new EventHandler(this.TimeEnableCheckBox_CheckedChanged);
			this.time2EnableCheckBox.CheckedChanged += new EventHandler(this.TimeEnableCheckBox_CheckedChanged);
			this.time3EnableCheckBox.CheckedChanged += new EventHandler(this.TimeEnableCheckBox_CheckedChanged);
			this.from1DateTimePicker.ValueChanged += new EventHandler(this.FromDateTimePicker_ValueChanged);
			this.from2DateTimePicker.ValueChanged += new EventHandler(this.FromDateTimePicker_ValueChanged);
			this.from3DateTimePicker.ValueChanged += new EventHandler(this.FromDateTimePicker_ValueChanged);
			this.to1DateTimePicker.ValueChanged += new EventHandler(this.ToDateTimePicker_ValueChanged);
			this.to2DateTimePicker.ValueChanged += new EventHandler(this.ToDateTimePicker_ValueChanged);
			this.to3DateTimePicker.ValueChanged += new EventHandler(this.ToDateTimePicker_ValueChanged);
			this.message1TextBox.TextChanged += new EventHandler(this.MessageTextBox_TextChanged);
			this.message2TextBox.TextChanged += new EventHandler(this.MessageTextBox_TextChanged);
			this.message3TextBox.TextChanged += new EventHandler(this.MessageTextBox_TextChanged);
		}

		/// <summary>
		/// Recomputes Enabled and Visible for every control from the current values, so it can be
		/// called after any change. With posting off, nothing can be edited, but a window that is
		/// checked stays visible in grey so the saved times still show. Message 1 has no enable
		/// checkbox and is editable whenever posting is on and its window is off or valid.
		/// </summary>
		private void ChangeControlsEnabled()
		{
			// With posting on, each message row is decided on its own, and each message 2 or 3 row
			// also depends on its own enable checkbox.
			if (this.TweetEnable) {
				this.message2EnableCheckBox.Enabled = true;
				this.message3EnableCheckBox.Enabled = true;
				this.time1EnableCheckBox.Enabled = true;
				if (this.Time1Enable) {
					this.from1DateTimePicker.Visible = true;
					this.nyoroLabel1.Visible = true;
					this.to1DateTimePicker.Visible = true;
					this.from1DateTimePicker.Enabled = true;
					this.to1DateTimePicker.Enabled = true;
					// A window is valid only when From is strictly before To. Equal times, or a
					// window crossing midnight such as 22:00 to 02:00, disable the message box,
					// but its text is still saved.
					if (this.From1DateTime.CompareTo(this.To1DateTime) < 0) {
						this.message1TextBox.Enabled = true;
					} else {
						this.message1TextBox.Enabled = false;
					}
				} else {
					this.from1DateTimePicker.Visible = false;
					this.nyoroLabel1.Visible = false;
					this.to1DateTimePicker.Visible = false;
					this.from1DateTimePicker.Enabled = false;
					this.to1DateTimePicker.Enabled = false;
					// With no window selected, message 1 stays editable whenever posting is on.
					this.message1TextBox.Enabled = true;
				}
				// The window checkbox for message 2 is usable only while message 2 is on; the
				// From-before-To test is the same as for message 1.
				if (this.Message2Enable) {
					this.time2EnableCheckBox.Enabled = true;
					if (this.Time2Enable) {
						this.from2DateTimePicker.Visible = true;
						this.nyoroLabel2.Visible = true;
						this.to2DateTimePicker.Visible = true;
						this.from2DateTimePicker.Enabled = true;
						this.to2DateTimePicker.Enabled = true;
						if (this.From2DateTime.CompareTo(this.To2DateTime) < 0) {
							this.message2TextBox.Enabled = true;
						} else {
							this.message2TextBox.Enabled = false;
						}
					} else {
						this.from2DateTimePicker.Visible = false;
						this.nyoroLabel2.Visible = false;
						this.to2DateTimePicker.Visible = false;
						this.from2DateTimePicker.Enabled = false;
						this.to2DateTimePicker.Enabled = false;
						this.message2TextBox.Enabled = true;
					}
				} else {
					// Message 2 is off here, but its window stays visible if checked, so the
					// stored times remain on view.
					if (this.Time2Enable) {
						this.from2DateTimePicker.Visible = true;
						this.nyoroLabel2.Visible = true;
						this.to2DateTimePicker.Visible = true;
					} else {
						this.from2DateTimePicker.Visible = false;
						this.nyoroLabel2.Visible = false;
						this.to2DateTimePicker.Visible = false;
					}
					this.time2EnableCheckBox.Enabled = false;
					this.from2DateTimePicker.Enabled = false;
					this.to2DateTimePicker.Enabled = false;
					this.message2TextBox.Enabled = false;
				}
				// Message 3 follows the same rules as message 2 and does not depend on message 2's
				// state.
				if (this.Message3Enable) {
					this.time3EnableCheckBox.Enabled = true;
					if (this.Time3Enable) {
						this.from3DateTimePicker.Visible = true;
						this.nyoroLabel3.Visible = true;
						this.to3DateTimePicker.Visible = true;
						this.from3DateTimePicker.Enabled = true;
						this.to3DateTimePicker.Enabled = true;
						if (this.From3DateTime.CompareTo(this.To3DateTime) < 0) {
							this.message3TextBox.Enabled = true;
						} else {
							this.message3TextBox.Enabled = false;
						}
					} else {
						this.from3DateTimePicker.Visible = false;
						this.nyoroLabel3.Visible = false;
						this.to3DateTimePicker.Visible = false;
						this.from3DateTimePicker.Enabled = false;
						this.to3DateTimePicker.Enabled = false;
						this.message3TextBox.Enabled = true;
					}
				} else {
					if (this.Time3Enable) {
						this.from3DateTimePicker.Visible = true;
						this.nyoroLabel3.Visible = true;
						this.to3DateTimePicker.Visible = true;
					} else {
						this.from3DateTimePicker.Visible = false;
						this.nyoroLabel3.Visible = false;
						this.to3DateTimePicker.Visible = false;
					}
					this.time3EnableCheckBox.Enabled = false;
					this.from3DateTimePicker.Enabled = false;
					this.to3DateTimePicker.Enabled = false;
					this.message3TextBox.Enabled = false;
				}
			} else {
				// With posting off, only the radio buttons stay usable; each window remains shown,
				// greyed, when its checkbox is checked, even if its message is off.
				if (this.Time1Enable) {
					this.from1DateTimePicker.Visible = true;
					this.nyoroLabel1.Visible = true;
					this.to1DateTimePicker.Visible = true;
				} else {
					this.from1DateTimePicker.Visible = false;
					this.nyoroLabel1.Visible = false;
					this.to1DateTimePicker.Visible = false;
				}
				this.time1EnableCheckBox.Enabled = false;
				this.from1DateTimePicker.Enabled = false;
				this.to1DateTimePicker.Enabled = false;
				this.message1TextBox.Enabled = false;
				if (this.Time2Enable) {
					this.from2DateTimePicker.Visible = true;
					this.nyoroLabel2.Visible = true;
					this.to2DateTimePicker.Visible = true;
				} else {
					this.from2DateTimePicker.Visible = false;
					this.nyoroLabel2.Visible = false;
					this.to2DateTimePicker.Visible = false;
				}
				this.message2EnableCheckBox.Enabled = false;
				this.time2EnableCheckBox.Enabled = false;
				this.from2DateTimePicker.Enabled = false;
				this.to2DateTimePicker.Enabled = false;
				this.message2TextBox.Enabled = false;
				if (this.Time3Enable) {
					this.from3DateTimePicker.Visible = true;
					this.nyoroLabel3.Visible = true;
					this.to3DateTimePicker.Visible = true;
				} else {
					this.from3DateTimePicker.Visible = false;
					this.nyoroLabel3.Visible = false;
					this.to3DateTimePicker.Visible = false;
				}
				this.message3EnableCheckBox.Enabled = false;
				this.time3EnableCheckBox.Enabled = false;
				this.from3DateTimePicker.Enabled = false;
				this.to3DateTimePicker.Enabled = false;
				this.message3TextBox.Enabled = false;
			}
		}

		private void FromDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			// Only the three From pickers are attached to this handler, and the layout and
			// write-back run whichever one changed.
			if (sender is DateTimePicker) {
				if (sender.Equals(this.from1DateTimePicker)) {
					// Assigning back through the property runs the value through ChangeDateTime,
					// so the stored value keeps the fixed date even when the picker supplied
					// another one.
					this.From1DateTime = this.from1DateTimePicker.Value;
				} else if (sender.Equals(this.from2DateTimePicker)) {
					// If normalizing changes the value, the picker raises ValueChanged again and
					// this handler re-enters once, finding the value already on the fixed date.
					this.From2DateTime = this.from2DateTimePicker.Value;
				} else if (sender.Equals(this.from3DateTimePicker)) {
					this.From3DateTime = this.from3DateTimePicker.Value;
				}
				// Runs after the normalizing write so the From-before-To test sees fixed-date
				// values; for example, From 18:00 with To 09:00 compares greater than zero and
				// disables that message box.
				this.ChangeControlsEnabled();
				this.UpdateConfig();
			}
		}

		/// <summary>
		/// Mirrors the From handler for the three To pickers, with the same normalizing write and
		/// the same possible single re-entry.
		/// </summary>
		private void ToDateTimePicker_ValueChanged(object sender, EventArgs e)
		{
			if (sender is DateTimePicker) {
				if (sender.Equals(this.to1DateTimePicker)) {
					this.To1DateTime = this.to1DateTimePicker.Value;
				} else if (sender.Equals(this.to2DateTimePicker)) {
					this.To2DateTime = this.to2DateTimePicker.Value;
				} else if (sender.Equals(this.to3DateTimePicker)) {
					this.To3DateTime = this.to3DateTimePicker.Value;
				}
				this.ChangeControlsEnabled();
				this.UpdateConfig();
			}
		}

		/// <summary>
		/// Shared by the message 2 and 3 enable checkboxes; which one fired does not matter,
		/// because both steps recompute and copy everything.
		/// </summary>
		private void MessageEnableCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is CheckBox) {
				this.ChangeControlsEnabled();
				this.UpdateConfig();
			}
		}

		/// <summary>
		/// Turning a window on brings back the times it already held, and those times immediately
		/// decide whether the message box is editable.
		/// </summary>
		private void TimeEnableCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is CheckBox) {
				this.ChangeControlsEnabled();
				this.UpdateConfig();
			}
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (sender is RadioButton) {
				// yesRadioButtonがCheckedのとき、noRadioButtonを外す
				// yesRadioButtonのチェックを外したとき、noRadioButtonを付ける
				if (this.yesRadioButton.Checked) {
					this.noRadioButton.Checked = false;
				} else {
					this.noRadioButton.Checked = true;
				}

				// One click changes both buttons and each reports its change, so this block can
				// run twice per click and raise ConfigChanged twice.
				this.ChangeControlsEnabled();

				this.UpdateConfig();
			}
		}

		/// <summary>
		/// Runs on every keystroke, so each edit writes back to conf and raises ConfigChanged.
		/// </summary>
		private void MessageTextBox_TextChanged(object sender, EventArgs e)
		{
			// Layout is not recomputed here, since ChangeControlsEnabled never reads message text.
			this.UpdateConfig();
		}

		/// <summary>
		/// Copies every field on each call, not only the one that changed, so conf always matches
		/// the whole panel. It then notifies listeners once per call.
		/// </summary>
		private void UpdateConfig()
		{
			// Texts of disabled messages are still copied, so switching a message or posting off
			// keeps its wording in conf.
			this.conf.Enabled = this.TweetEnable;
			this.conf.TimeSelect1Enable = this.Time1Enable;
			this.conf.FromTime1 = this.From1DateTime;
			this.conf.ToTime1 = this.To1DateTime;
			this.conf.Message = this.Message1;
			this.conf.Message2Enable = this.Message2Enable;
			this.conf.TimeSelect2Enable = this.Time2Enable;
			this.conf.FromTime2 = this.From2DateTime;
			this.conf.ToTime2 = this.To2DateTime;
			this.conf.Message2 = this.Message2;
			this.conf.Message3Enable = this.Message3Enable;
			this.conf.TimeSelect3Enable = this.Time3Enable;
			this.conf.FromTime3 = this.From3DateTime;
			this.conf.ToTime3 = this.To3DateTime;
			this.conf.Message3 = this.Message3;

			// Raised only after every field is written, so listeners never see a half-updated
			// Config.
			this.RaiseConfigChanged();
		}

		/// <summary>
		/// Keeps only the time of day by moving it onto a fixed date, so windows compare by clock
		/// time alone. For example, 23:45:10 on any day becomes 2000-01-01 23:45:10. Milliseconds
		/// are dropped.
		/// </summary>
		private DateTime ChangeDateTime(DateTime dt)
		{
			// The result has DateTimeKind.Unspecified whatever kind dt had, so all stored times
			// compare on equal terms.
			return new DateTime(2000, 1, 1, dt.Hour, dt.Minute, dt.Second);
		}

		/// <summary>
		/// Releases the designer container when disposing; the child controls are released by
		/// base.Dispose through the Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates every child control and takes its text, position and size from the resource file
		/// through ApplyResources, with layout suspended so it runs once at the end. The
		/// constructor must call this first, because every control field is null until it runs.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(OtoConfControl));
			this.label1 = new Label();
			this.enableGroupBox = new GroupBox();
			this.noRadioButton = new RadioButton();
			this.yesRadioButton = new RadioButton();
			this.message1TextBox = new TextBox();
			this.time1EnableCheckBox = new CheckBox();
			this.from1DateTimePicker = new DateTimePicker();
			this.to1DateTimePicker = new DateTimePicker();
			this.nyoroLabel1 = new Label();
			this.checkBox1 = new CheckBox();
			this.message2EnableCheckBox = new CheckBox();
			this.nyoroLabel2 = new Label();
			this.to2DateTimePicker = new DateTimePicker();
			this.from2DateTimePicker = new DateTimePicker();
			this.time2EnableCheckBox = new CheckBox();
			this.label4 = new Label();
			this.message2TextBox = new TextBox();
			this.message3EnableCheckBox = new CheckBox();
			this.nyoroLabel3 = new Label();
			this.to3DateTimePicker = new DateTimePicker();
			this.from3DateTimePicker = new DateTimePicker();
			this.time3EnableCheckBox = new CheckBox();
			this.label6 = new Label();
			this.message3TextBox = new TextBox();
			this.enableGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// enableGroupBox
			// 
			this.enableGroupBox.Controls.Add(this.noRadioButton);
			this.enableGroupBox.Controls.Add(this.yesRadioButton);
			resources.ApplyResources(this.enableGroupBox, "enableGroupBox");
			this.enableGroupBox.Name = "enableGroupBox";
			this.enableGroupBox.TabStop = false;
			// 
			// noRadioButton
			// 
			resources.ApplyResources(this.noRadioButton, "noRadioButton");
			this.noRadioButton.Name = "noRadioButton";
			this.noRadioButton.TabStop = true;
			this.noRadioButton.UseVisualStyleBackColor = true;
			// 
			// yesRadioButton
			// 
			resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
			this.yesRadioButton.Name = "yesRadioButton";
			this.yesRadioButton.TabStop = true;
			this.yesRadioButton.UseVisualStyleBackColor = true;
			// 
			// message1TextBox
			// 
			resources.ApplyResources(this.message1TextBox, "message1TextBox");
			this.message1TextBox.Name = "message1TextBox";
			// 
			// time1EnableCheckBox
			// 
			resources.ApplyResources(this.time1EnableCheckBox, "time1EnableCheckBox");
			this.time1EnableCheckBox.Name = "time1EnableCheckBox";
			this.time1EnableCheckBox.UseVisualStyleBackColor = true;
			// 
			// from1DateTimePicker
			// 
			this.from1DateTimePicker.Format = DateTimePickerFormat.Time;
			resources.ApplyResources(this.from1DateTimePicker, "from1DateTimePicker");
			this.from1DateTimePicker.Name = "from1DateTimePicker";
			this.from1DateTimePicker.ShowUpDown = true;
			// 
			// to1DateTimePicker
			// 
			this.to1DateTimePicker.Format = DateTimePickerFormat.Time;
			resources.ApplyResources(this.to1DateTimePicker, "to1DateTimePicker");
			this.to1DateTimePicker.Name = "to1DateTimePicker";
			this.to1DateTimePicker.ShowUpDown = true;
			// 
			// nyoroLabel1
			// 
			resources.ApplyResources(this.nyoroLabel1, "nyoroLabel1");
			this.nyoroLabel1.Name = "nyoroLabel1";
			// 
			// checkBox1
			// 
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// message2EnableCheckBox
			// 
			resources.ApplyResources(this.message2EnableCheckBox, "message2EnableCheckBox");
			this.message2EnableCheckBox.Name = "message2EnableCheckBox";
			this.message2EnableCheckBox.UseVisualStyleBackColor = true;
			// 
			// nyoroLabel2
			// 
			resources.ApplyResources(this.nyoroLabel2, "nyoroLabel2");
			this.nyoroLabel2.Name = "nyoroLabel2";
			// 
			// to2DateTimePicker
			// 
			this.to2DateTimePicker.Format = DateTimePickerFormat.Time;
			resources.ApplyResources(this.to2DateTimePicker, "to2DateTimePicker");
			this.to2DateTimePicker.Name = "to2DateTimePicker";
			this.to2DateTimePicker.ShowUpDown = true;
			// 
			// from2DateTimePicker
			// 
			this.from2DateTimePicker.Format = DateTimePickerFormat.Time;
			resources.ApplyResources(this.from2DateTimePicker, "from2DateTimePicker");
			this.from2DateTimePicker.Name = "from2DateTimePicker";
			this.from2DateTimePicker.ShowUpDown = true;
			// 
			// time2EnableCheckBox
			// 
			resources.ApplyResources(this.time2EnableCheckBox, "time2EnableCheckBox");
			this.time2EnableCheckBox.Name = "time2EnableCheckBox";
			this.time2EnableCheckBox.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// message2TextBox
			// 
			resources.ApplyResources(this.message2TextBox, "message2TextBox");
			this.message2TextBox.Name = "message2TextBox";
			// 
			// message3EnableCheckBox
			// 
			resources.ApplyResources(this.message3EnableCheckBox, "message3EnableCheckBox");
			this.message3EnableCheckBox.Name = "message3EnableCheckBox";
			this.message3EnableCheckBox.UseVisualStyleBackColor = true;
			// 
			// nyoroLabel3
			// 
			resources.ApplyResources(this.nyoroLabel3, "nyoroLabel3");
			this.nyoroLabel3.Name = "nyoroLabel3";
			// 
			// to3DateTimePicker
			// 
			this.to3DateTimePicker.Format = DateTimePickerFormat.Time;
			resources.ApplyResources(this.to3DateTimePicker, "to3DateTimePicker");
			this.to3DateTimePicker.Name = "to3DateTimePicker";
			this.to3DateTimePicker.ShowUpDown = true;
			// 
			// from3DateTimePicker
			// 
			this.from3DateTimePicker.Format = DateTimePickerFormat.Time;
			resources.ApplyResources(this.from3DateTimePicker, "from3DateTimePicker");
			this.from3DateTimePicker.Name = "from3DateTimePicker";
			this.from3DateTimePicker.ShowUpDown = true;
			// 
			// time3EnableCheckBox
			// 
			resources.ApplyResources(this.time3EnableCheckBox, "time3EnableCheckBox");
			this.time3EnableCheckBox.Name = "time3EnableCheckBox";
			this.time3EnableCheckBox.UseVisualStyleBackColor = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// message3TextBox
			// 
			resources.ApplyResources(this.message3TextBox, "message3TextBox");
			this.message3TextBox.Name = "message3TextBox";
			// 
			// OtoConfControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.message3EnableCheckBox);
			this.Controls.Add(this.nyoroLabel3);
			this.Controls.Add(this.to3DateTimePicker);
			this.Controls.Add(this.from3DateTimePicker);
			this.Controls.Add(this.time3EnableCheckBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.message3TextBox);
			this.Controls.Add(this.message2EnableCheckBox);
			this.Controls.Add(this.nyoroLabel2);
			this.Controls.Add(this.to2DateTimePicker);
			this.Controls.Add(this.from2DateTimePicker);
			this.Controls.Add(this.time2EnableCheckBox);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.message2TextBox);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.nyoroLabel1);
			this.Controls.Add(this.to1DateTimePicker);
			this.Controls.Add(this.from1DateTimePicker);
			this.Controls.Add(this.time1EnableCheckBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.enableGroupBox);
			this.Controls.Add(this.message1TextBox);
			this.Name = "OtoConfControl";
			this.enableGroupBox.ResumeLayout(false);
			this.enableGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

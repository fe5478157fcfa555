using System;
using System.Drawing;
using System.Windows.Forms;
using AlveRio;
using AlveRio.Properties;

namespace Otositter {
	/// <summary>
	/// The Otositter settings: one OtoConfControl on its own tab for each of the six events. Save
	/// writes all six.
	/// </summary>
	public class OtoConfigForm : Form {
		private Config[] confs;
		private TabControl tabControl;
		private Button settingButton;

		public OtoConfigForm() {
			InitializeComponent();

			if (AlveRioSkin.AlveRioIcon != null) {
				this.Icon = AlveRioSkin.AlveRioIcon;
			}

			// This array runs parallel to titles. Tab i shows titles[i] for types[i], so both
			// arrays need the same order and length.
			int[] types = { Config.TYPE_START, Config.TYPE_END, Config.TYPE_LOGOFF, Config.TYPE_SHUTDOWN, Config.TYPE_SLEEP, Config.TYPE_RESUME };
			string[] titles = { MessageResource.OtoConfControl_OnStartRadioText, MessageResource.OtoConfControl_OnEndRadioText,
				MessageResource.OtoConfControl_OnLogoffRadioText, MessageResource.OtoConfControl_OnShutdownRadioText,
				MessageResource.OtoConfControl_OnSleepRadioText, MessageResource.OtoConfControl_OnResumeRadioText };
			confs = new Config[types.Length];
			for (int i = 0; i < types.Length; i++) {
				confs[i] = new Config(types[i]);
				OtoConfControl control = new OtoConfControl(ref confs[i]);
				// An edit on any tab enables Save.
				control.ConfigChanged += delegate(object sender) { this.settingButton.Enabled = true; };
				TabPage page = new TabPage(titles[i]);
				page.Controls.Add(control);
				this.tabControl.TabPages.Add(page);
			}
			this.settingButton.Enabled = false;
		}

		private void SettingButton_Click(object sender, EventArgs e) {
			foreach (Config conf in confs) {
				// All six are written, changed or not. Closing the form any other way saves none
				// of them.
				conf.Save();
			}
			this.Close();
		}

		private void InitializeComponent() {
			this.tabControl = new TabControl();
			this.settingButton = new Button();
			this.tabControl.Location = new Point(8, 8);
			this.tabControl.Size = new Size(626, 166);
			this.settingButton.Location = new Point(534, 182);
			this.settingButton.Size = new Size(100, 25);
			this.settingButton.Text = "Save";
			this.settingButton.Click += new EventHandler(this.SettingButton_Click);
			this.ClientSize = new Size(642, 215);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.settingButton);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Otositter";
		}
	}
}

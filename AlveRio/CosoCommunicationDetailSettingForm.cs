/*
 * Lets the user choose between Vidalia and a local proxy port, then writes that choice back into
 * the settings object passed to the constructor. The constructor loads the controls from that
 * object. The change handlers keep the two radio buttons opposite and mark the dialog as edited.
 * The button click stores the values and closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace AlveRio
{
	/// <summary>
	/// 通信周りの詳細設定
	/// </summary>
	public class CosoCommunicationDetailSettingForm : System.Windows.Forms.Form
	{
        private CosoCommunicationSetting cosoCommSetting;
        private IContainer components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CosoCommunicationDetailSettingForm(ref CosoCommunicationSetting cosoCommSetting)
		{
			InitializeComponent();
            /* アイコンの変更 */
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            this.cosoCommSetting = cosoCommSetting;
            // The Vidalia option can be selected only when a VidaliaConf loads, but its checked
            // state still follows the stored setting.
            this.vidaliaRadioButton.Enabled = new VidaliaConf().Loaded;
            this.vidaliaRadioButton.Checked = this.cosoCommSetting.UseVidalia;
            this.localProxyRadioButton.Checked = !this.cosoCommSetting.UseVidalia;
            this.localProxyPortTextBox.Text = Convert.ToString(this.cosoCommSetting.LocalProxyPort);
            this.localProxyPortTextBox.Enabled = this.localProxyRadioButton.Checked;
            this.prevPort = this.localProxyPortTextBox.Text;
			// Setting Checked and Text above fires the change handlers, which enable the button,
			// so it is disabled last and stays off until the user edits something.
			this.settingButton.Enabled = false;
		}

		private void VidaliaRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
            // Assigning the other button fires its handler, which sets this one to the value it
            // already has, so the pair settles after one round.
            localProxyRadioButton.Checked = !vidaliaRadioButton.Checked;
            localProxyPortTextBox.Enabled = localProxyRadioButton.Checked;
            this.settingButton.Enabled = true;
		}

		private void LocalProxyRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
            vidaliaRadioButton.Checked = !localProxyRadioButton.Checked;
            localProxyPortTextBox.Enabled = localProxyRadioButton.Checked;
            this.settingButton.Enabled = true;
		}

		private void LocalProxyPortTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
            // Only digits and control keys such as Backspace get through; pasted text skips this
            // check and is handled in TextChanged.
            if (e.KeyChar < '0' || '9' < e.KeyChar)
            {
                if (!Char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
		}

		/// <summary>
		/// Overwritten in the constructor and not updated elsewhere, so unparsable text reverts to
		/// the port shown when the dialog opened.
		/// </summary>
		private string prevPort = "8080";
		private void LocalProxyPortTextBox_TextChanged(object sender, System.EventArgs e)
		{
			int num = 0;
            if (this.localProxyPortTextBox.Text.Length == 0)
            {
                // This assignment fires the handler again, and "0" then parses; on save, 0 fails
                // the range check.
                this.localProxyPortTextBox.Text = "0";
            }
            else if (!int.TryParse(this.localProxyPortTextBox.Text, out num))
            {
                this.localProxyPortTextBox.Text = this.prevPort;
            }
            this.settingButton.Enabled = true;
		}

		private void settingButton_Click(object sender, System.EventArgs e)
		{
			int num = 0;
            this.cosoCommSetting.UseVidalia = this.vidaliaRadioButton.Checked;
            // If the text doesn't parse as a port number, the stored port is kept, but the relay
            // choice is still saved.
            if (int.TryParse(this.localProxyPortTextBox.Text, out num) && num > 0 && num <= System.Net.IPEndPoint.MaxPort)
            {
                // Example: 70000 exceeds IPEndPoint.MaxPort (65535), so it is not stored.
                this.cosoCommSetting.LocalProxyPort = num;
            }
			this.Close();
		}

		#region Windows フォーム デザイナで生成されたコード 

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private System.Windows.Forms.RadioButton vidaliaRadioButton;
		private System.Windows.Forms.RadioButton localProxyRadioButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox localProxyPortTextBox;
		private System.Windows.Forms.Button settingButton;
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CosoCommunicationDetailSettingForm));
			this.vidaliaRadioButton = new System.Windows.Forms.RadioButton();
			this.localProxyRadioButton = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.localProxyPortTextBox = new System.Windows.Forms.TextBox();
			this.settingButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// vidaliaRadioButton
			// 
			this.vidaliaRadioButton.AccessibleDescription = null;
			this.vidaliaRadioButton.AccessibleName = null;
			resources.ApplyResources(this.vidaliaRadioButton, "vidaliaRadioButton");
			this.vidaliaRadioButton.BackgroundImage = null;
			this.vidaliaRadioButton.Font = null;
			this.vidaliaRadioButton.Name = "vidaliaRadioButton";
			this.vidaliaRadioButton.TabStop = true;
			this.vidaliaRadioButton.UseVisualStyleBackColor = true;
			this.vidaliaRadioButton.CheckedChanged += new System.EventHandler(this.VidaliaRadioButton_CheckedChanged);
			// 
			// localProxyRadioButton
			// 
			this.localProxyRadioButton.AccessibleDescription = null;
			this.localProxyRadioButton.AccessibleName = null;
			resources.ApplyResources(this.localProxyRadioButton, "localProxyRadioButton");
			this.localProxyRadioButton.BackgroundImage = null;
			this.localProxyRadioButton.Font = null;
			this.localProxyRadioButton.Name = "localProxyRadioButton";
			this.localProxyRadioButton.TabStop = true;
			this.localProxyRadioButton.UseVisualStyleBackColor = true;
			this.localProxyRadioButton.CheckedChanged += new System.EventHandler(this.LocalProxyRadioButton_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AccessibleDescription = null;
			this.label2.AccessibleName = null;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Font = null;
			this.label2.Name = "label2";
			// 
			// localProxyPortTextBox
			// 
			this.localProxyPortTextBox.AccessibleDescription = null;
			this.localProxyPortTextBox.AccessibleName = null;
			resources.ApplyResources(this.localProxyPortTextBox, "localProxyPortTextBox");
			this.localProxyPortTextBox.BackgroundImage = null;
			this.localProxyPortTextBox.Font = null;
			this.localProxyPortTextBox.Name = "localProxyPortTextBox";
			this.localProxyPortTextBox.TextChanged += new System.EventHandler(this.LocalProxyPortTextBox_TextChanged);
			this.localProxyPortTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LocalProxyPortTextBox_KeyPress);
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
			this.settingButton.Click += new System.EventHandler(this.settingButton_Click);
			// 
			// CosoCommunicationDetailSettingForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.settingButton);
			this.Controls.Add(this.localProxyPortTextBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.localProxyRadioButton);
			this.Controls.Add(this.vidaliaRadioButton);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CosoCommunicationDetailSettingForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}

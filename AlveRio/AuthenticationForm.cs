/*
 * Takes an account name and password, requests an access token through
 * Twitter.GetAccessTokenByXAuth, and reports the outcome in the message label. authMode decides
 * what the single button does: in authentication mode it starts the request and locks the inputs,
 * and after a success it only closes the form with OK. A successful callback also starts a
 * five-second timer that closes the form by itself, while a failed one restores the inputs for
 * another try. The form starts with DialogResult Cancel, so any other way of closing reports
 * Cancel.
 */
using System;
using System.Windows.Forms;

namespace AlveRio
{
    public class AuthenticationForm : Form
    {
        /// <summary>
        /// True while the button means authenticate; false once a token was obtained and the button
        /// means close.
        /// </summary>
        private bool authMode;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox accountTextBox;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Button authButton;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Timer timer1;

        public AuthenticationForm()
        {
            this.InitializeComponent();

            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }

            this.DialogResult = DialogResult.Cancel;
            this.authMode = true;
            this.authButton.Text = Properties.MessageResource.AuthenticationForm_Button_Authentication;
            // The button stays disabled until both text boxes hold text, a rule kept by
            // TextBox_TextChanged.
            this.authButton.Enabled = false;
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if(this.accountTextBox.Text.Length != 0 && this.passwordTextBox.Text.Length != 0)
            {
                this.authButton.Enabled = true;
            }
            else
            {
                this.authButton.Enabled = false;
            }
        }

        private void AuthButton_Click(object sender, EventArgs e)
        {
            // Ignores clicks while the button is disabled, such as while a request is pending.
            if(this.authButton.Enabled)
            {
                if (this.authMode && this.accountTextBox.Text.Length > 0 && this.passwordTextBox.Text.Length > 0)
                {
                    // Button and inputs stay locked until GetAccessTokenCallback runs, so the same
                    // credentials are not sent twice.
                    this.authButton.Enabled = false;
                    this.accountTextBox.Enabled = false;
                    this.passwordTextBox.Enabled = false;

                    new Twitter().GetAccessTokenByXAuth(this, this.accountTextBox.Text, this.passwordTextBox.Text,
                        AlverioMainForm.Proxy,
                        new Twitter.GetAccessTokenCallback(this.GetAccessTokenCallback));
                }
                else
                {
                    // Reached after a successful authentication, when the button reads close.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        private void GetAccessTokenCallback(int ret)
        {
            // 0 means success; any other value is handled as a failure.
            if (ret == 0) //完了
            {
                this.authMode = false;
                this.messageLabel.ForeColor = System.Drawing.Color.Black;
                this.messageLabel.Text = Properties.MessageResource.AuthenticationForm_MSG_SUCCESS;
                this.authButton.Text = Properties.MessageResource.AuthenticationForm_Button_Close;
                this.authButton.Enabled = true;

                // With a 5000 ms interval the form closes with OK five seconds after success
                // unless the user presses close first.
                this.timer1.Interval = 5000;
                this.timer1.Tick += new EventHandler(Timer1_Tick);
                this.timer1.Start();
            }
            else
            {
                this.messageLabel.ForeColor = System.Drawing.Color.Red;
                this.messageLabel.Text = Properties.MessageResource.AuthenticationForm_MSG_ERROR;
                this.authMode = true;
                this.authButton.Text = Properties.MessageResource.AuthenticationForm_Button_Authentication;
                this.accountTextBox.Enabled = true;
                this.passwordTextBox.Enabled = true;
                // Applies the same rule as TextBox_TextChanged so the button matches the
                // re-enabled text boxes.
                if (this.accountTextBox.Text.Length != 0 && this.passwordTextBox.Text.Length != 0)
                {
                    this.authButton.Enabled = true;
                }
                else
                {
                    this.authButton.Enabled = false;
                }
            }
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            this.timer1.Stop();
            // The timer is disposed and nulled so the FormClosing handler, which runs during the
            // Close below, skips it.
            this.timer1.Dispose();
            this.timer1 = null;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void AuthenticationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a pending auto-close timer when the form closes through the button or the
            // window frame.
            if(this.timer1 != null)
            {
                this.timer1.Stop();
                this.timer1.Dispose();
                this.timer1 = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.accountTextBox = new System.Windows.Forms.TextBox();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.authButton = new System.Windows.Forms.Button();
            this.messageLabel = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            // label2
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            // accountTextBox
            resources.ApplyResources(this.accountTextBox, "accountTextBox");
            this.accountTextBox.Name = "accountTextBox";
            this.accountTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);

            // passwordTextBox
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);

            // authButton
            resources.ApplyResources(this.authButton, "authButton");
            this.authButton.Name = "authButton";
            this.authButton.UseVisualStyleBackColor = true;
            this.authButton.Click += new System.EventHandler(this.AuthButton_Click);

            // messageLabel
            resources.ApplyResources(this.messageLabel, "messageLabel");
            this.messageLabel.Name = "messageLabel";

            // AuthenticationForm
            this.AcceptButton = this.authButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.authButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.accountTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthenticationForm";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AuthenticationForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

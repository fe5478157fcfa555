/*
 * Hosts an embedded browser that opens the user authorization page, waits for the page that holds
 * the PIN, and then trades the request token and PIN for an access token. Navigating starts a
 * moving text indicator and each DocumentCompleted stops it. The label's visibility change shrinks
 * or regrows the browser so the two share the panel. On success the account is stored through
 * AccessTokenManager and the form closes with OK; on an exception it closes with Abort. After
 * closing, Restart tells the caller whether a proxy was in use.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace AlveRio
{
    public class AuthBrowserForm : Form
    {
        /// <summary>
        /// Endpoint and realm passed to the access token exchange along with the request token and
        /// PIN.
        /// </summary>
        const string OAUTH_ACCESSTOKENURL = "https://api.twitter.com/oauth/access_token";
        const string OAUTH_REALM = "https://api.twitter.com/";
        /// <summary>
        /// Element id and child tag searched by GetPin; the PIN is read only when that element
        /// holds exactly one such child.
        /// </summary>
        const string PINTAGID = "oauth_pin";
        const string CODETAGNAME = "code";
        /// <summary>
        /// Indicator text shown while it moves right; the second string is shown on the way back.
        /// </summary>
        const string PROGRESS_STR1 = "≡（ ゜ Θ ゜）";
        const string PROGRESS_STR2 = "（ ゜Θ  ゜）≡";
        private string userAuthorizationURL;
        private OAuthAccess.Consumer consumer;
        private OAuthAccess.RequestToken reqToken;
        private System.Net.WebProxy proxy;
        /// <summary>
        /// Animation step in 0–31, advanced by the timer and reset to 0 by StopProgress.
        /// </summary>
        private int progressCount;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.Timer progressTimer;

        public AuthBrowserForm(string userAuthorizationURL,
            OAuthAccess.Consumer consumer,
            OAuthAccess.RequestToken reqToken,
            System.Net.WebProxy proxy)
        {
            this.InitializeComponent();

            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }

            this.userAuthorizationURL = userAuthorizationURL;
            this.consumer = consumer;
            this.reqToken = reqToken;
            this.proxy = proxy;

            this.progressLabel.Text = "";
            this.progressLabel.Visible = false;
            this.progressCount = 0;

            this.Restart = false;
        }

        /// <summary>
        /// Set on close from whether a proxy was supplied, not from whether authorization
        /// succeeded; the caller reads it after the form closes.
        /// </summary>
        public bool Restart
        {
            get;
            internal set;
        }

        private void WebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Each completed load ends the indicator started in Navigating, so pages other than
            // the PIN page leave it hidden.
            this.StopProgress();

            // Only the page reached after the user submits the authorization form is inspected;
            // any other loaded page is left for the user to act on.
            if (this.webBrowser1.Url.PathAndQuery.Equals("/oauth/authorize"))
            {      // 認証後の遷移
                try
                {
                    string pin = this.GetPin();
                    // An empty PIN, as on a page without the PIN element, leaves the form open and
                    // calls no service.
                    if (pin.Length > 0)
                    {
                        StartProgress();

                        // Lets the indicator label paint before the synchronous token request
                        // blocks the UI thread, and again before it is hidden.
                        Application.DoEvents();
                        OAuthAccess.TokenResponse accessToken =
                            OAuthAccess.OAuthAuthorizationService.GetTwitterAccessToken(
                            this.consumer, OAUTH_ACCESSTOKENURL, OAUTH_REALM,
                            this.reqToken, pin, OAuthAccess.HttpMethodType.Post, this.proxy
                            );

                        Application.DoEvents();
                        StopProgress();

                        var twitterAccessToken = accessToken.Token as OAuthAccess.TwitterAccessToken;
                        AccessTokenManager.AddAccessToken(twitterAccessToken.ScreenName,
                            twitterAccessToken.Token, twitterAccessToken.TokenSecret);

                        // The screen name, token and secret from the response are saved before the
                        // form closes with OK.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the exchange or in storing the token lands here: the stack
                    // trace replaces the page content and the form closes with Abort.
                    this.webBrowser1.DocumentText = "<body>" + ex.StackTrace + "</body>";
                    this.DialogResult = DialogResult.Abort;
                    this.Close();
                }
            }
        }

        private string GetPin()
        {
            // Stays empty unless the document, the PIN element and exactly one code child all
            // exist; two or more code children also give an empty result.
            string result = "";

            HtmlDocument doc = this.webBrowser1.Document;

            if (doc != null)
            {
                HtmlElement pinElement = doc.GetElementById(PINTAGID);
                if (pinElement != null)
                {
                    HtmlElementCollection cols = pinElement.GetElementsByTagName(CODETAGNAME);
                    if (cols != null)
                    {
                        if (cols.Count == 1)
                        {
                            result = cols[0].InnerText;
                        }
                    }
                }
            }

            return result;
        }

        private void AuthBrowserForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A supplied proxy sets Restart to true on every close, whatever the DialogResult.
            if (this.proxy != null)
            {
                this.Restart = true;
            }
            else
            {
                this.Restart = false;
            }
        }

        private void WebBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            this.StartProgress();
        }

        private void AuthBrowserForm_Load(object sender, EventArgs e)
        {
            // The proxy goes into the browser's settings before the first navigation so the
            // authorization page is fetched through it.
            if (this.proxy != null)
            {
                BrowserProxySetting.RefreshIESettings(this.proxy);
            }

            try
            {
                this.webBrowser1.Navigate(this.userAuthorizationURL);
            }
            catch (Exception)
            {
                // A Navigate call that throws marks the dialog result as Abort.
                this.DialogResult = DialogResult.Abort;
            }
        }

        private void ProgressLabel_VisibleChanged(object sender, EventArgs e)
        {
            // Label and browser are stacked in the flow panel, so the browser gives up exactly the
            // label's height while the label shows.
            if (this.progressLabel.Visible)
            {
                this.webBrowser1.Height = this.flowLayoutPanel1.Height - this.progressLabel.Height;
            }
            else
            {
                this.webBrowser1.Height = this.flowLayoutPanel1.Height;
            }
        }

        #region - プログレス表示用 -

        private void StartProgress()
        {
            // Stopping first resets the timer and count, so repeated Navigating events restart the
            // animation from step 0.
            StopProgress();

            this.progressLabel.Visible = true;
            this.SetProgress(0);

            this.progressTimer.Start();
        }


        private void StopProgress()
        {
            this.progressTimer.Stop();

            this.progressLabel.Text = "";
            this.progressLabel.Visible = false;
            this.progressCount = 0;
        }


        private void SetProgress(int progressCount)
        {
            StringBuilder sb = new StringBuilder();

            // Steps 0–15 pad the first string with count blocks of eight spaces, moving it right;
            // steps 16–31 pad the second string with 16 minus count blocks, moving it back. Step 3
            // gives 24 spaces; step 19 has count 3 and gives 13 blocks, 104 spaces.
            if (progressCount % 32 < 16)
            {
                int count = progressCount % 16;
                for (int i = 0; i < count; ++i)
                {
                    sb.Append("        ");
                }
                sb.Append(PROGRESS_STR1);
            }
            else
            {
                int count = progressCount % 16;
                for (int i = 0; i < 16 - count; ++i)
                {
                    sb.Append("        ");
                }
                sb.Append(PROGRESS_STR2);
            }

            this.progressLabel.Text = sb.ToString();
        }


        private void progressTimer_Tick(object sender, EventArgs e)
        {
            ++this.progressCount;
            // Wraps after step 31 so the right-then-left pass repeats.
            if (this.progressCount >= 32)
            {
                this.progressCount = 0;
            }

            this.SetProgress(this.progressCount);
        }

        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthBrowserForm));
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.progressLabel = new System.Windows.Forms.Label();
            this.progressTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // webBrowser1
            this.webBrowser1.AccessibleDescription = null;
            this.webBrowser1.AccessibleName = null;
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.WebBrowser1_Navigating);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WebBrowser1_DocumentCompleted);

            // flowLayoutPanel1
            this.flowLayoutPanel1.AccessibleDescription = null;
            this.flowLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackgroundImage = null;
            this.flowLayoutPanel1.Controls.Add(this.progressLabel);
            this.flowLayoutPanel1.Controls.Add(this.webBrowser1);
            this.flowLayoutPanel1.Font = null;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";

            // progressLabel
            this.progressLabel.AccessibleDescription = null;
            this.progressLabel.AccessibleName = null;
            resources.ApplyResources(this.progressLabel, "progressLabel");
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.VisibleChanged += new System.EventHandler(this.ProgressLabel_VisibleChanged);

            // progressTimer
            this.progressTimer.Tick += new System.EventHandler(this.progressTimer_Tick);

            // AuthBrowserForm
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthBrowserForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.AuthBrowserForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AuthBrowserForm_FormClosed);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}

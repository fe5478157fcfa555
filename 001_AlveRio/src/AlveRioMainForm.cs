using System;
using System.Net;
using System.Windows.Forms;
using AlveRio.Properties;
using Newtonsoft.Json.Linq;

namespace AlveRio
{
    /// <summary>
    /// コールバック関数の定義（タイムラインのみ）
    /// </summary>
    /// <param name="obj">ツイートのJSON配列</param>
    //! オーバーロードを使用すると指定したコールバック関数が無効になるため一意の名称を使用する
    public delegate void AlveRioThreadCallback(JObject obj);

    /// <summary>
    /// コールバック関数の定義
    /// </summary>
    /// <param name="obj">リプライ、DM、フォロー、フォロワー、リスト、お気に入りのJSON配列</param>
    //! オーバーロードを使用すると指定したコールバック関数が無効になるため一意の名称を使用する
    public delegate void AlveRioThreadCallback2(JArray obj);

    /// <summary>
    /// The main window: it loads the skin and the proxy at start, and its menu opens the
    /// program's parts. Closing it ends the program.
    /// </summary>
    public class AlverioMainForm : Form
    {
        /// <summary>
        /// The proxy for every request of the program; null while Coso communication is off.
        /// </summary>
        public static WebProxy Proxy;

        private MenuStrip menuStrip;
        private ToolStripMenuItem mainMenuItem;

        public AlverioMainForm()
        {
            AlveRioSkin.Load();
            Proxy = new VidaliaConf().CreateWebProxy();

            InitializeComponent();
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            TwitterAPIConfigurationManager.LoadHelpConfiguration(Proxy);
        }

        /// <summary>
        /// With no account held, says so and offers the authorization.
        /// </summary>
        private void AlverioMainForm_Shown(object sender, EventArgs e)
        {
            if (AccessTokenManager.Count == 0 &&
                MessageBox.Show(this, MessageResource.AlveRioMainForm_MSG_NoAccessToken, MessageResource.AlveRioMainForm_Appname,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Authorize();
            }
        }

        private void Authorize()
        {
            using (AuthenticationForm form = new AuthenticationForm())
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    MessageBox.Show(this, MessageResource.AlveRioMainForm_MSG_AuthCanceled, MessageResource.AlveRioMainForm_Appname);
                }
            }
        }

        /// <summary>
        /// Gets a request token and lets the user approve it in the browser. With a proxy the
        /// browser's proxy setting holds for the whole process, so the program restarts.
        /// </summary>
        private void AuthorizeInBrowser()
        {
            try
            {
                OAuthAccess.RequestToken requestToken = (OAuthAccess.RequestToken)OAuthAccess.OAuthAuthorizationService.GetRequestToken(
                    Twitter.Consumer, Twitter.REQUEST_TOKEN_URL, Twitter.REALM, OAuthAccess.HttpMethodType.Post, Proxy).Token;
                using (AuthBrowserForm form = new AuthBrowserForm(Twitter.AUTHORIZE_URL + requestToken.Token, Twitter.Consumer, requestToken, Proxy))
                {
                    if (form.ShowDialog(this) != DialogResult.OK)
                    {
                        MessageBox.Show(this, MessageResource.AlveRioMainForm_MSG_AuthCanceled, MessageResource.AlveRioMainForm_Appname);
                    }
                    else if (form.Restart)
                    {
                        MessageBox.Show(this, MessageResource.AlveRioMainForm_MSG_TwitterSuccessRestart, MessageResource.AlveRioMainForm_Appname);
                        Application.Restart();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, MessageResource.AlveRioMainForm_MSG_ErrorHappened, MessageResource.AlveRioMainForm_Appname);
            }
        }

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.mainMenuItem = new ToolStripMenuItem("Menu");
            this.mainMenuItem.DropDownItems.Add("Authorize with name and password...", null, (sender, e) => this.Authorize());
            this.mainMenuItem.DropDownItems.Add("Authorize in the browser...", null, (sender, e) => this.AuthorizeInBrowser());
            this.mainMenuItem.DropDownItems.Add("Exit", null, (sender, e) => this.Close());
            this.menuStrip.Items.Add(this.mainMenuItem);
            this.MainMenuStrip = this.menuStrip;
            this.Controls.Add(this.menuStrip);
            this.ClientSize = new System.Drawing.Size(280, 60);
            this.Text = MessageResource.AlveRioMainForm_Appname;
            this.Shown += new EventHandler(this.AlverioMainForm_Shown);
        }
    }
}

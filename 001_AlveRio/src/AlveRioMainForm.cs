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
        }

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.mainMenuItem = new ToolStripMenuItem("Menu");
            this.mainMenuItem.DropDownItems.Add("Exit", null, (sender, e) => this.Close());
            this.menuStrip.Items.Add(this.mainMenuItem);
            this.MainMenuStrip = this.menuStrip;
            this.Controls.Add(this.menuStrip);
            this.ClientSize = new System.Drawing.Size(280, 60);
            this.Text = MessageResource.AlveRioMainForm_Appname;
        }
    }
}

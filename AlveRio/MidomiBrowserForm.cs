/*
 * Song recognition browser dialog. It opens the site, and after every page load it scans the page
 * for a recognized track or album; when it finds one, it shows the text and enables the two tag
 * buttons. Navigating away clears the text and disables the buttons until the next load ends.
 * Either tag button adds its hashtag, but only when an EditForm owns the dialog, then closes the
 * dialog, leaving the result in SongText. A failure while reading a page closes the dialog with
 * DialogResult.Abort and an empty SongText.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;

namespace AlveRio
{
    /// <summary>
    /// オンラインにブラウザ
    /// </summary>
    public class MidomiBrowserForm : Form
    {
        /// <summary>
        /// みどみURL
        /// </summary>
        private const string MIDOMIURL = "http://www.midomi.co.jp";
        /// <summary>
        /// 認識した音楽情報のHTMLタグID(楽曲)
        /// </summary>
        private const string TRACKHEADERID = "trackPageHeader";
        /// <summary>
        /// 認識した音楽情報のHTMLタグID(アルバム)
        /// </summary>
        private const string ALBUMHEADERID = "albumPageHeader";
        /// <summary>
        /// タグ
        /// </summary>
        private const string HEADERCONTENT = "header-content";
        /// <summary>
        /// タグ
        /// </summary>
        private const string HEADERINFO = "header-info";

        /// <summary>
        /// プロクシ情報
        /// </summary>
        private WebProxy proxy;

        private IContainer components;
        private WebBrowser webBrowser1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel buttonFlowLayoutPanel;
        private Button nowsingingButton;
        private Button nowplayingButton;
        private Button homeButton;
        private Label songLabel;

        /// <summary>
        /// 認識した音楽情報を取得
        /// </summary>
        public string SongText
        {
            // Empty whenever no song has been found on the page loaded now; only this form sets
            // it.
            get;
            internal set;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="proxy">プロクシ</param>
        public MidomiBrowserForm(WebProxy proxy)
        {
            InitializeComponent();
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            // Nothing can be tagged or reloaded until the first page has finished loading.
            this.homeButton.Enabled = false;
            this.nowplayingButton.Enabled = false;
            this.nowsingingButton.Enabled = false;
            this.songLabel.Text = "";
            SongText = "";
            this.proxy = proxy;
            this.Text = MIDOMIURL;
            // Keeps script errors on the site's pages from opening dialogs.
            this.webBrowser1.ScriptErrorsSuppressed = true;
        }

        /// <summary>
        /// ドキュメント読み込み時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Home becomes usable after every load, even when the page holds no song.
            this.homeButton.Enabled = true;
            try
            {
                string song = GetSong();
                // An empty result leaves the tag buttons disabled, as Navigating left them.
                if (song.Length > 0)
                {
                    this.nowplayingButton.Enabled = true;
                    this.nowsingingButton.Enabled = true;
                    this.songLabel.Text = song;
                    this.SongText = song;
                }
            }
            catch (Exception ex)
            {
                //例外検知
                this.nowplayingButton.Enabled = false;
                this.nowsingingButton.Enabled = false;
                // The page is replaced by the stack trace, then the dialog closes with Abort and
                // an empty SongText.
                this.webBrowser1.DocumentText = "<body>" + ex.StackTrace + "</body>";
                this.SongText = "";
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                this.Close();
            }
        }

        /// <summary>
        /// 認識した音楽情報取得
        /// </summary>
        /// <returns>音楽情報</returns>
        private string GetSong()
        {
            string songText = "";
            // Records which header was found, and so which prefix the text gets.
            bool album = false;

            HtmlDocument doc = this.webBrowser1.Document;
            if (doc != null)
            {
                // The track header is looked for first, and the album header only when the page
                // has no track header.
                HtmlElement element = doc.GetElementById(TRACKHEADERID);
                if (element == null)
                {
                    album = true;
                    element = doc.GetElementById(ALBUMHEADERID);
                }
                if (element != null)
                {
                    // GetElementsByTagName returns every descendant div, not only direct children,
                    // so a header-content div nested at any depth is found.
                    HtmlElementCollection divTags = element.GetElementsByTagName("div");
                    for (int i = 0; i < divTags.Count; i++)
                    {
                        // The browser's DOM exposes the class attribute as "className". The match
                        // is exact, so a div carrying more than one class does not match.
                        string className = divTags[i].GetAttribute("className");
                        if (className != null && className.Equals(HEADERCONTENT))
                        {
                            HtmlElementCollection divTags2 = divTags[i].GetElementsByTagName("div");
                            for (int j = 0; j < divTags2.Count; j++)
                            {
                                string className2 = divTags2[j].GetAttribute("className");
                                if (className2 != null && className2.Equals(HEADERINFO))
                                {
                                    HtmlElementCollection h1Tags = divTags2[j].GetElementsByTagName("h1");
                                    HtmlElementCollection h2Tags = divTags2[j].GetElementsByTagName("h2");
                                    // The first h1 gives the title and the first h2 is added after
                                    // a dash. A track page with h1 "A" and h2 "B" gives "♪A - B",
                                    // and an album page gives "[Album]A - B"; with no h1, the text
                                    // is " - B".
                                    if (h1Tags.Count > 0)
                                    {
                                        if (album)
                                        {
                                            songText = "[Album]" + h1Tags[0].InnerText;
                                        }
                                        else
                                        {
                                            songText = "♪" + h1Tags[0].InnerText;
                                        }
                                    }
                                    if (h2Tags.Count > 0)
                                    {
                                        songText += " - " + h2Tags[0].InnerText;
                                    }
                                    // The first header-info div that yields any text ends the
                                    // inner search, and the check below then ends the outer one.
                                    if (songText.Length > 0)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (songText.Length > 0)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Empty when there is no document, no header, or no matching div.
            return songText;
        }

        /// <summary>
        /// ドキュメントナビゲーション時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Cleared before each navigation, so a song from the previous page can't be tagged
            // while the next one loads.
            this.homeButton.Enabled = false;
            this.nowplayingButton.Enabled = false;
            this.nowsingingButton.Enabled = false;
            this.songLabel.Text = "";
            SongText = "";
        }

        /// <summary>
        /// フォームロード完了時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MidomiBrowserForm_Load(object sender, EventArgs e)
        {
            // The proxy is applied to the embedded browser before the first navigation; with no
            // proxy, the browser keeps its own setting.
            if (this.proxy != null)
            {
                BrowserProxySetting.RefreshIESettings(this.proxy);
            }
            try
            {
                // A failure to start navigating is ignored, and the tag buttons then stay
                // disabled.
                webBrowser1.Navigate(MIDOMIURL);
            }
            catch (Exception)
            {
                //例外検知しない
            }
        }

        /// <summary>
        /// ホームボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HomeButton_Click(object sender, EventArgs e)
        {
            try
            {
                webBrowser1.Navigate(MIDOMIURL);
            }
            catch (Exception)
            {
                //例外検知しない
            }
        }

        /// <summary>
        /// 再生中ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NowplayingButton_Click(object sender, EventArgs e)
        {
            // The hashtag is added only for an EditForm owner and a found song; otherwise SongText
            // is left as it was. The dialog closes in every case.
            if (this.Owner != null && this.Owner is EditForm && SongText.Length > 0)
            {
                SongText += " #NowPlaying";
            }
            this.Close();
        }

        /// <summary>
        /// 歌唱中ボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NowsingingButton_Click(object sender, EventArgs e)
        {
            // Same as the now-playing button, with the singing hashtag.
            if (this.Owner != null && this.Owner is EditForm && SongText.Length > 0)
            {
                SongText += " #NowSinging";
            }
            this.Close();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームのコントロールを初期化する
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MidomiBrowserForm));
            this.webBrowser1 = new WebBrowser();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.buttonFlowLayoutPanel = new FlowLayoutPanel();
            this.nowsingingButton = new Button();
            this.nowplayingButton = new Button();
            this.homeButton = new Button();
            this.songLabel = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.buttonFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            resources.ApplyResources(this.webBrowser1, "webBrowser1");
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(this.WebBrowser1_Navigating);
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.WebBrowser1_DocumentCompleted);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonFlowLayoutPanel);
            this.flowLayoutPanel1.Controls.Add(this.webBrowser1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonFlowLayoutPanel
            // 
            this.buttonFlowLayoutPanel.BackColor = Color.Orange;
            this.buttonFlowLayoutPanel.Controls.Add(this.nowsingingButton);
            this.buttonFlowLayoutPanel.Controls.Add(this.nowplayingButton);
            this.buttonFlowLayoutPanel.Controls.Add(this.homeButton);
            this.buttonFlowLayoutPanel.Controls.Add(this.songLabel);
            resources.ApplyResources(this.buttonFlowLayoutPanel, "buttonFlowLayoutPanel");
            this.buttonFlowLayoutPanel.Name = "buttonFlowLayoutPanel";
            // 
            // nowsingingButton
            // 
            resources.ApplyResources(this.nowsingingButton, "nowsingingButton");
            this.nowsingingButton.Name = "nowsingingButton";
            this.nowsingingButton.UseVisualStyleBackColor = true;
            this.nowsingingButton.Click += new EventHandler(this.NowsingingButton_Click);
            // 
            // nowplayingButton
            // 
            resources.ApplyResources(this.nowplayingButton, "nowplayingButton");
            this.nowplayingButton.Name = "nowplayingButton";
            this.nowplayingButton.UseVisualStyleBackColor = true;
            this.nowplayingButton.Click += new EventHandler(this.NowplayingButton_Click);
            // 
            // homeButton
            // 
            resources.ApplyResources(this.homeButton, "homeButton");
            this.homeButton.Name = "homeButton";
            this.homeButton.UseVisualStyleBackColor = true;
            this.homeButton.Click += new EventHandler(this.HomeButton_Click);
            // 
            // songLabel
            // 
            resources.ApplyResources(this.songLabel, "songLabel");
            this.songLabel.Name = "songLabel";
            // 
            // MidomiBrowserForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MidomiBrowserForm";
            this.TopMost = true;
            this.Load += new EventHandler(this.MidomiBrowserForm_Load);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.buttonFlowLayoutPanel.ResumeLayout(false);
            this.buttonFlowLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

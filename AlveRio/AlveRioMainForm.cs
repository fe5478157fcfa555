using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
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
    public class AlverioMainForm : Form, IMessageFilter
    {
        /// <summary>
        /// The proxy for every request of the program; null while Coso communication is off.
        /// </summary>
        public static WebProxy Proxy;

        private MenuStrip menuStrip;
        private ToolStripMenuItem mainMenuItem;

        /// <summary>
        /// Reads the clipboard's text while the program runs; the text last read, so that only a
        /// newly copied link is handed on.
        /// </summary>
        private Timer clipboardTimer;
        private string clipboardText;

        /// <summary>
        /// A captured picture for the next compose window shown; cleared once one has taken it,
        /// since the compose window disposes what it pastes.
        /// </summary>
        public Bitmap ClippedBitmap { get; set; }

        /// <summary>
        /// The last normal compose window hidden with its draft (EditForm.EditHide), and whether
        /// the next one is to be built from it.
        /// </summary>
        public EditForm PreviousEditForm { get; set; }
        public bool HideEditForm { get; set; }

        /// <summary>
        /// True while a compose window waits for its tweet or DM to be sent.
        /// </summary>
        public bool Sending { get; set; }

        /// <summary>
        /// True while a compose window shows the song recognition window (one at a time).
        /// </summary>
        public bool MidomiOpen { get; set; }

        /// <summary>
        /// The pollers of mentions, friends and direct messages, started at start.
        /// </summary>
        public GetMensionsThead mensionThread;
        public GetFriendsThead friendsThread;
        public GetDirectMessagesThead directMessagesThread;

        /// <summary>
        /// The mentions and direct messages received, by id, so that each opens one reply window.
        /// </summary>
        private Dictionary<string, Mension> mensions = new Dictionary<string, Mension>();

        /// <summary>
        /// The ticker's settings dialog while the ticker shows it.
        /// </summary>
        public TimelineTickerConfigForm timelineConfingForm;

        /// <summary>
        /// The statuses the ticker has received, newest first, which it shows again when opened.
        /// </summary>
        private StreamStatusList statusList = new StreamStatusList(20);
        private TimelineTickerForm timelineTickerForm;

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

            this.mensionThread = new GetMensionsThead(this, new AlveRioThreadCallback2(this.MensionsReceived),
                Settings.Default.GetMensionsInterval, Settings.Default.MensionsCount, Settings.Default.GetMensionsEnable);
            this.friendsThread = new GetFriendsThead(this, new AlveRioThreadCallback(this.FriendsReceived),
                Settings.Default.GetFriendsInterval);
            this.directMessagesThread = new GetDirectMessagesThead(this, new AlveRioThreadCallback2(this.DirectMessagesReceived),
                Settings.Default.GetDirectMessageInterval, Settings.Default.DirectMessagesCount, Settings.Default.GetDirectMessageEnable);
            this.clipboardText = ReadClipboardText();
            this.clipboardTimer.Start();
            Application.AddMessageFilter(this);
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
            if (AccessTokenManager.Count > 0)
            {
                PostOtositter(Otositter.Config.TYPE_START, this);
            }
            this.mensionThread.Start();
            this.friendsThread.Start();
            this.directMessagesThread.Start();
            if (Settings.Default.TimelineTickerEnable)
            {
                ShowTimelineTicker();
            }
        }

        /// <summary>
        /// The pollers' callbacks run on their threads: the windows are made on the UI thread.
        /// </summary>
        private void MensionsReceived(JArray statuses)
        {
            this.BeginInvoke(new MethodInvoker(delegate { this.ShowMensions(statuses, false); }));
        }

        private void DirectMessagesReceived(JArray messages)
        {
            this.BeginInvoke(new MethodInvoker(delegate { this.ShowMensions(messages, true); }));
        }

        /// <summary>
        /// Opens the reply window of each mention or direct message not seen before, oldest first,
        /// unless it is older than a day.
        /// </summary>
        private void ShowMensions(JArray items, bool directMessage)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                JObject item = (JObject)items[i];
                string key = (directMessage ? "DM" : "") + (string)item["id_str"];
                if (!this.mensions.ContainsKey(key))
                {
                    Mension mension = directMessage ? new DirectMessage(item) : new Mension(item);
                    this.mensions[key] = mension;
                    if (!mension.IsOld())
                    {
                        mension.Show(true, false, this);
                    }
                }
            }
        }

        private void FriendsReceived(JObject page)
        {
            foreach (JToken user in page["users"])
            {
                Friends.Add((string)user["screen_name"], (string)user["name"]);
            }
        }

        private void ShowConfigForm()
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.ShowDialog(this);
            }
            Proxy = new VidaliaConf().CreateWebProxy();
        }

        /// <summary>
        /// Opens the ticker with the statuses received so far and its stream, which ends when it
        /// closes; activates it when it is open.
        /// </summary>
        private void ShowTimelineTicker()
        {
            if (this.timelineTickerForm != null && !this.timelineTickerForm.IsDisposed)
            {
                this.timelineTickerForm.Activate();
                return;
            }
            TimelineTickerForm form = new TimelineTickerForm(this.statusList);
            form.Owner = this;
            form.TopMost = Settings.Default.TimelineFormTopMost;
            form.Show();
            TimelineStream stream = new TimelineStream(form, this.statusList);
            form.FormClosed += (sender, e) => stream.Stop();
            this.timelineTickerForm = form;
        }

        private void AlverioMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.clipboardTimer.Stop();
            Application.RemoveMessageFilter(this);
            SystemEvents.SessionEnding -= new SessionEndingEventHandler(this.SystemEvents_SessionEnding);
            SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
            this.mensionThread.Stop();
            this.friendsThread.Stop();
            this.directMessagesThread.Stop();
            // Closed here on the UI thread, before a Mension's finalizer would close them on its own.
            foreach (Mension mension in this.mensions.Values)
            {
                mension.Close();
            }
            // Mono does not close owned forms with their owner; closing ends the ticker's stream.
            if (this.timelineTickerForm != null && !this.timelineTickerForm.IsDisposed)
            {
                this.timelineTickerForm.Close();
            }
            // Logoff and shutdown have posted their own message.
            if (e.CloseReason != CloseReason.WindowsShutDown)
            {
                PostOtositter(Otositter.Config.TYPE_END, null);
            }
        }

        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            PostOtositter(e.Reason == SessionEndReasons.Logoff ? Otositter.Config.TYPE_LOGOFF : Otositter.Config.TYPE_SHUTDOWN, null);
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Suspend)
            {
                PostOtositter(Otositter.Config.TYPE_SLEEP, null);
            }
            else if (e.Mode == PowerModes.Resume)
            {
                PostOtositter(Otositter.Config.TYPE_RESUME, this);
            }
        }

        /// <summary>
        /// With Otositter on, posts the event's message with the time stamp for the selected
        /// account. Without an owner it blocks, so that the post is sent before the program ends
        /// or the computer sleeps.
        /// </summary>
        private void PostOtositter(int type, Form owner)
        {
            string message = Settings.Default.OtositterEnable ? new Otositter.Config(type).PickMessage(DateTime.Now) : null;
            if (message != null)
            {
                new Twitter().UpdateStatus(owner, message + " " + Twitter.GetTimeStamp(), "", Proxy, delegate(int ret, UpdateStatusResponse res) { });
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
                else
                {
                    this.DoNowThreadProc();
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
                    else
                    {
                        this.DoNowThreadProc();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(this, MessageResource.AlveRioMainForm_MSG_ErrorHappened, MessageResource.AlveRioMainForm_Appname);
            }
        }

        /// <summary>
        /// Shows the compose window from any thread. topMost brings it to the front.
        /// </summary>
        public void InvokerShowEditForm(bool topMost)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool>(this.ShowEditForm), topMost);
            }
            else
            {
                this.ShowEditForm(topMost);
            }
        }

        /// <summary>
        /// Activates the open tweet window, or opens one: from the hidden draft if there is one,
        /// with its text, else empty. The draft's plain text is given, as Mono's RTF reader adds a
        /// line break to it.
        /// </summary>
        private void ShowEditForm(bool topMost)
        {
            EditForm form = OpenEditForms().Find(f => !f.Mension && !f.DirectMessage);
            if (form == null)
            {
                if (this.HideEditForm && this.PreviousEditForm != null)
                {
                    form = new EditForm(this.PreviousEditForm);
                    form.SetText(this.PreviousEditForm.EditText);
                }
                else
                {
                    form = new EditForm(null, false);
                }
                this.HideEditForm = false;
                this.PreviousEditForm = null;
                form.Owner = this;
            }
            // EditShow also pastes ClippedBitmap into a window already open.
            form.TopMost = topMost;
            form.EditShow();
            this.ClippedBitmap = null;
            form.TopMost = false;
            form.Activate();
        }

        /// <summary>
        /// Opens the capture overlay; a region captured for a tweet becomes ClippedBitmap and goes
        /// to the compose window.
        /// </summary>
        private void ShowCaptureForm()
        {
            CaptureForm capture = new CaptureForm();
            capture.FormClosed += delegate
            {
                if (capture.ClippedBitmap != null)
                {
                    this.ClippedBitmap = capture.ClippedBitmap;
                    this.ShowEditForm(true);
                }
                capture.Dispose();
            };
            capture.Show();
        }

        /// <summary>
        /// The compose windows shown now, tweets, replies and DMs, in the order they were opened.
        /// </summary>
        private List<EditForm> OpenEditForms()
        {
            List<EditForm> forms = new List<EditForm>();
            foreach (Form form in this.OwnedForms)
            {
                if (form is EditForm && form.Visible)
                {
                    forms.Add((EditForm)form);
                }
            }
            return forms;
        }

        /// <summary>
        /// With URL detection on, a link newly copied to the clipboard goes to the compose window
        /// opened last.
        /// </summary>
        private void ClipboardTimer_Tick(object sender, EventArgs e)
        {
            string text = ReadClipboardText() ?? "";
            if (text == this.clipboardText)
            {
                return;
            }
            this.clipboardText = text;
            List<EditForm> forms = OpenEditForms();
            if (Settings.Default.UrlFindEnable && forms.Count > 0 && UrlMatchTool.IsMatchUrl(text))
            {
                forms[forms.Count - 1].InsertUrl(text);
            }
        }

        /// <summary>
        /// The clipboard's text, or null when it can't be read. Mono reads every format at once and
        /// fails the whole read at one it can't convert: another program's picture offered as
        /// text, or its text offered in a format this program once wrote serialized, which Mono
        /// then goes on asking every program for, so those formats are made plain again.
        /// </summary>
        private static string ReadClipboardText()
        {
            try
            {
                return Clipboard.GetText();
            }
            catch (Exception)
            {
                Type format = typeof(DataFormats.Format);
                FieldInfo serializable = format.GetField("is_serializable", BindingFlags.NonPublic | BindingFlags.Instance);
                if (serializable != null)
                {
                    PropertyInfo next = format.GetProperty("Next", BindingFlags.NonPublic | BindingFlags.Instance);
                    for (object f = format.GetProperty("List", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); f != null; f = next.GetValue(f))
                    {
                        serializable.SetValue(f, false);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Drops Ctrl+V in a compose window's box while the clipboard can't be read, as the box's
        /// paste would read it and Mono's failure end the program. Mono can't read another
        /// program's picture, so a picture copied there is not pasted.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            return m.Msg == EditForm.NativeMethods.WM_KEYDOWN && (Keys)(int)m.WParam == Keys.V && Control.ModifierKeys == Keys.Control &&
                Control.FromHandle(m.HWnd) is CustomTextBox && ReadClipboardText() == null;
        }

        /// <summary>
        /// Ctrl+1 in a compose window: activates the next one, the first after the last.
        /// </summary>
        public void GotoNextEditForm(EditForm current)
        {
            GotoEditForm(current, 1);
        }

        /// <summary>
        /// Ctrl+0 in a compose window: activates the previous one, the last before the first.
        /// </summary>
        public void GotoPreviousEditForm(EditForm current)
        {
            GotoEditForm(current, -1);
        }

        private void GotoEditForm(EditForm current, int step)
        {
            List<EditForm> forms = OpenEditForms();
            int index = forms.IndexOf(current);
            if (forms.Count > 1 && index >= 0)
            {
                EditForm next = forms[(index + step + forms.Count) % forms.Count];
                next.Activate();
                next.SetFocusToEditBox();
            }
        }

        /// <summary>
        /// Ctrl+F in a compose window: fetch mentions, DMs and friends now.
        /// </summary>
        public void DoNowThreadProc()
        {
            this.mensionThread.DoNow();
            this.friendsThread.DoNow();
            this.directMessagesThread.DoNow();
        }

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.mainMenuItem = new ToolStripMenuItem("Menu");
            this.mainMenuItem.DropDownItems.Add("Authorize with name and password...", null, (sender, e) => this.Authorize());
            this.mainMenuItem.DropDownItems.Add("Authorize in the browser...", null, (sender, e) => this.AuthorizeInBrowser());
            this.mainMenuItem.DropDownItems.Add("Settings...", null, (sender, e) => this.ShowConfigForm());
            this.mainMenuItem.DropDownItems.Add("Thread status...", null, (sender, e) =>
            {
                ThreadStatusForm form = new ThreadStatusForm();
                form.Owner = this;
                form.Show();
            });
            this.mainMenuItem.DropDownItems.Add("Otositter settings...", null, (sender, e) =>
            {
                using (Otositter.OtoConfigForm form = new Otositter.OtoConfigForm())
                {
                    form.ShowDialog(this);
                }
            });
            this.mainMenuItem.DropDownItems.Add("Screen capture", null, (sender, e) => this.ShowCaptureForm());
            this.mainMenuItem.DropDownItems.Add("Tweet", null, (sender, e) => this.InvokerShowEditForm(true));
            this.mainMenuItem.DropDownItems.Add("Timeline ticker", null, (sender, e) => this.ShowTimelineTicker());
            this.mainMenuItem.DropDownItems.Add("Exit", null, (sender, e) => this.Close());
            this.menuStrip.Items.Add(this.mainMenuItem);
            this.MainMenuStrip = this.menuStrip;
            this.Controls.Add(this.menuStrip);
            this.ClientSize = new System.Drawing.Size(280, 60);
            this.Text = MessageResource.AlveRioMainForm_Appname;
            this.Shown += new EventHandler(this.AlverioMainForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.AlverioMainForm_FormClosing);
            this.clipboardTimer = new Timer();
            this.clipboardTimer.Interval = 500;
            this.clipboardTimer.Tick += new EventHandler(this.ClipboardTimer_Tick);
            SystemEvents.SessionEnding += new SessionEndingEventHandler(this.SystemEvents_SessionEnding);
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
        }
    }
}

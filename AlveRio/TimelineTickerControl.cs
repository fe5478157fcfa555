/*
 * Shows one timeline status as a scrolling ticker row with an avatar, a name, a relative time and
 * text that moves left inside statusPanel. The constructor shows either the status itself or its
 * retweeted original, fills the labels, starts avatar downloads whose completion handlers copy the
 * bitmap and set it on the UI thread, and starts a 20 ms timer. Each tick moves the text, and
 * about every 10 s the relative time is recomputed; the timer runs only while the control is
 * visible. RaiseChangeControlsVisibleEvent runs a check that hides the row when it lies outside
 * its parent. Clicking the text can start a translation that replaces the text, and Clear cancels
 * pending work and disposes the child controls and their images.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Net;
using System.Web;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json;
using AlveRio;
using AlveRio.Properties;

namespace AlveRio
{
    public partial class TimelineTickerControl : UserControl
    {
        public delegate void ChangeControlsVisibleEventHandler(object sender, EventArgs e);

        private delegate void SetIconImageInvoker();
        
        public delegate void StartCallback();
        public delegate void StopCallback();

        /// <summary>
        /// A tick every 20 ms moving TICKER_STEP pixels nominally scrolls 50 pixels per second, and
        /// UPDATETIME_INTERVAL divided by TIMER_INTERVAL sets how many ticks pass between time
        /// refreshes.
        /// </summary>
        private const int   TIMER_INTERVAL = 20;
        private const int   UPDATETIME_INTERVAL = 10000;
        private const int   TICKER_STEP = 1;
        private const string TWITTER_ACCOUNT_URL = "http://twitter.com/#!/";
        
        /// <summary>
        /// MakeTimeString maps the second space-separated word of a date through this table. An
        /// abbreviation missing from it throws KeyNotFoundException, and MakeTimeString does not
        /// catch it.
        /// </summary>
        private Dictionary<string, int> MONTH = new Dictionary<string, int>() {
                    { "Jan", 1 }, { "Feb", 2 }, { "Mar", 3 }, { "Apr", 4 }
                    , { "May", 5 }, { "Jun", 6 }, { "Jul", 7 }, { "Aug", 8 }
                    , { "Sep", 9 }, { "Oct", 10 }, { "Nov", 11 }, { "Dec", 12 }
                };
        
        private StreamStatus    status;
        public  bool            TickerEnable { get; set; }
        /// <summary>
        /// Counts ticks since the last time refresh. Timer1_Tick resets it, and so does hiding the
        /// control.
        /// </summary>
        private int             timer1Counter;
        private bool            retweet;
        /// <summary>
        /// wc1 is set while the author's avatar download is pending and wc2 while the retweeter's
        /// is. The completion handlers or Clear dispose them and set them back to null.
        /// </summary>
        private WebClient       wc1;
        private WebClient       wc2;

        /// <summary>
        /// Kept so that Clear can cancel a translation still running when the row is removed.
        /// </summary>
        private GoogleTranslate translator;
        
        /// <summary>
        /// Static, so one count is shared by all rows. It is guarded by syncobj because Clear may
        /// be called from several instances.
        /// </summary>
        private static int clearCounter = 0;
        private static object syncobj = new Object();
        
        public TimelineTickerControl(StreamStatus status)
        {
            InitializeComponent();
                        
            this.BackColor = AlveRioSkin.TickerControlBackColor;
            if (AlveRioSkin.TickerControlBackgroundImage != null) {
                // A new Bitmap copy, so that Clear can dispose this control's BackgroundImage
                // without disposing the skin's image.
                this.BackgroundImage = new Bitmap(AlveRioSkin.TickerControlBackgroundImage);
                this.BackgroundImageLayout = AlveRioSkin.TickerControlBackgroundImageLayout;
            }
            accountLabel.BackColor = System.Drawing.Color.Transparent;
            timeLabel.BackColor    = System.Drawing.Color.Transparent;
            accountLabel.ForeColor = AlveRioSkin.TickerControlForeColor;
            timeLabel.ForeColor    = AlveRioSkin.TickerControlForeColor;

            this.status            = status;
            this.wc1               = null;
            this.wc2               = null;

            // The label must sit in statusPanel before InitBitmapLabel is handed that panel.
            this.statusBitmapLabel.Parent = statusPanel;
            this.statusBitmapLabel.InitBitmapLabel(statusPanel);

            // For a retweet, the name, text, icon and time all come from the original status. The
            // retweeter gets only the small icon and its tooltip.
            if(status.retweeted_status == null) {
                this.retweet = false;
                // "\r\n" is replaced first so that a CRLF becomes one space rather than two, which
                // keeps the ticker on one line.
                this.statusBitmapLabel.Text = status.text.Replace("\r\n", " ").Replace("\n", " ");
                this.accountLabel.Text      = status.user.screen_name;
                // Authors whose screen name is a key in Friends are drawn in the follower fore
                // color.
                if (Friends.ContainsKey(status.user.screen_name)) {
                    this.accountLabel.ForeColor = AlveRioSkin.TickerControlFollowerForeColor;
                }
                this.tweetToolTip.SetToolTip(this.iconPictureBox, status.text);
                this.newPictureBox.Visible  = false;
                this.GetBitmapAsync1(status.user.profile_image_url);
                this.retweetedByIconPictureBox.Visible = false;
                this.timeLabel.Text         = MakeTimeString(status.created_at);
            } else {
                this.retweet = true;
                this.statusBitmapLabel.Text = status.retweeted_status.text.Replace("\r\n", " ").Replace("\n", " ");
                this.accountLabel.Text      = status.retweeted_status.user.screen_name + "(RT)";
                if (Friends.ContainsKey(status.retweeted_status.user.screen_name)) {
                    this.accountLabel.ForeColor = AlveRioSkin.TickerControlFollowerForeColor;
                }
                this.tweetToolTip.SetToolTip(this.iconPictureBox, status.retweeted_status.text);
                this.newPictureBox.Visible  = false;
                this.GetBitmapAsync1(status.retweeted_status.user.profile_image_url);
                this.GetBitmapAsync2(status.user.profile_image_url);
                this.timeLabel.Text         = MakeTimeString(status.retweeted_status.created_at);
            }

            this.timer1Counter = 0;
            this.timer1.Interval = TIMER_INTERVAL;
            this.timer1.Enabled  = true;
            this.TickerEnable    = true;
            // Passes the panel width to SetLeft, so the text begins at the panel's right edge.
            // Timer1_Tick then calls MoveLeft on each tick.
            this.statusBitmapLabel.SetLeft(statusPanel.Width);

            // Subscribes this row's own visibility check, so each raise of the event runs it.
            ChangeControlsVisibleEvent += new ChangeControlsVisibleEventHandler(TimelineTickerControl_ChangeControlsVisibleEvent);
        }
        ~TimelineTickerControl()
        {
        }

        /// <summary>
        /// Starting with an empty delegate means the field is never null. A raise with no outside
        /// subscribers still has a target.
        /// </summary>
        private ChangeControlsVisibleEventHandler changeControlsVisibleEventHandlers = delegate (object s, EventArgs e)
        {
        };

        public event ChangeControlsVisibleEventHandler ChangeControlsVisibleEvent {
            add {
                lock (changeControlsVisibleEventHandlers)
                {
                    changeControlsVisibleEventHandlers += value;
                }
            }
            remove {
                lock (changeControlsVisibleEventHandlers)
                {
                    changeControlsVisibleEventHandlers -= value;
                }
            }
        }

        /// <summary>
        /// Copies the field before calling it, so a handler removed during the call cannot alter
        /// the invocation list in use.
        /// </summary>
        public void RaiseChangeControlsVisibleEvent(object sender, EventArgs e)
        {
            ChangeControlsVisibleEventHandler temp = changeControlsVisibleEventHandlers;
            if (temp != null)
            {
                temp(sender, e);
            }
        }

        /// <summary>
        /// Hides the row when it lies wholly left of zero or starts at or beyond the parent's
        /// width. For example, X = -250 with Width 250 gives 0 &lt;= 0, so the row is hidden. Only
        /// the last branch reads Parent, so a row reaching it must have a parent. A row that stays
        /// shown has its text refreshed.
        /// </summary>
        private void TimelineTickerControl_ChangeControlsVisibleEvent(object sender, EventArgs e)
        {
            if (this.Location.X + this.Width <= 0)
            {
                this.Visible = false;
            }
            else if (this.Location.X >= this.Parent.Width)
            {
                this.Visible = false;
            }
            else
            {
                this.Visible = true;
                statusBitmapLabel.Refresh();
            }
        }        
        
        private void AccountLabel_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the time label 5 pixels right of the account name whenever auto-size changes
            // the name's width. With a 30-pixel icon and a 52-pixel name, the time label moves to
            // x = 87.
            timeLabel.Location = new Point(iconPictureBox.Width + accountLabel.Width + 5, timeLabel.Location.Y);
        }

        /// <summary>
        /// Only starts the download; the image arrives in Wc1_OpenReadCompleted. A malformed URL
        /// makes the Uri constructor throw, and the catch ends the call, leaving the default icon
        /// in place.
        /// </summary>
        private Bitmap GetBitmapAsync1(string url)
        {
            Stream stream = null;
            Bitmap bmp1 = null;
            try {
                wc1 = new WebClient();
                if (AlverioMainForm.Proxy != null) {
                    wc1.Proxy = AlverioMainForm.Proxy;
                }
                wc1.OpenReadCompleted += new OpenReadCompletedEventHandler(Wc1_OpenReadCompleted);
                // OpenReadAsync returns at once, so wc1 stays set until the completion handler or
                // Clear disposes it.
                wc1.OpenReadAsync(new Uri(url));
            } catch {
                bmp1 = null;
            } finally {
                if (stream != null) {
                    stream.Close();
                }
            }
            return bmp1;
        }

        /// <summary>
        /// Works like GetBitmapAsync1, but uses wc2 and feeds the retweeter's icon through
        /// Wc2_OpenReadCompleted.
        /// </summary>
        private Bitmap GetBitmapAsync2(string url)
        {
            Stream stream = null;
            Bitmap bmp2 = null;
            try {
                wc2 = new WebClient();
                if (AlverioMainForm.Proxy != null) {
                    wc2.Proxy = AlverioMainForm.Proxy;
                }
                wc2.OpenReadCompleted += new OpenReadCompletedEventHandler(Wc2_OpenReadCompleted);
                wc2.OpenReadAsync(new Uri(url));
            } catch {
                bmp2 = null;
            } finally {
                if (stream != null) {
                    stream.Close();
                }
            }
            return bmp2;
        }

        /// <summary>
        /// Reading e.Result throws when the download failed or was cancelled, and the bare catch
        /// swallows that, leaving the icon unchanged. GDI+ failures, raised as ExternalException,
        /// have their stack trace written to the log.
        /// </summary>
        private void Wc1_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            Stream stream = null;
            Bitmap bmp = null;
            try {
                using (stream = e.Result) {
                    // A copy, as a bitmap read from a stream needs that stream while it lives.
                    using (Bitmap downloaded = new Bitmap(stream)) {
                        bmp = new Bitmap(downloaded);
                    }
                    stream.Close();
                    stream = null;

                    // The completion can run off the UI thread, so the image is set through
                    // Invoke. If the control no longer has a handle, Invoke throws and the bare
                    // catch absorbs it.
                    this.Invoke(new SetIconImageInvoker(() => {
                        iconPictureBox.Image = bmp;
                    }));
                    if (wc1 != null) {
                        wc1.Dispose();
                        wc1 = null;
                    }
                }
            } catch (ExternalException ex) {
                bmp = null;
                Log log = new Log();
                log.LogWrite(ex.StackTrace);
                log.LogClose();
                log = null;
            } catch {
                bmp = null;
            } finally {
                if (stream != null) {
                    stream.Close();
                }
                if (wc1 != null) {
					wc1.Dispose();
					wc1 = null;
				}
            }
        }

        private void Wc2_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            Stream stream = null;
            Bitmap bmp = null;
            try {
                using (stream = e.Result) {
                    // A copy, as a bitmap read from a stream needs that stream while it lives.
                    using (Bitmap downloaded = new Bitmap(stream)) {
                        bmp = new Bitmap(downloaded);
                    }
                    stream.Close();
                    stream = null;

                    // Sets the retweeter's icon, makes it visible and adds its tooltip only once
                    // the bitmap has been decoded.
                    this.Invoke(new SetIconImageInvoker(() => {
                        retweetedByIconPictureBox.Image = bmp;
                        retweetedByIconPictureBox.Visible = true;
                        retweetByToolTip.SetToolTip(retweetedByIconPictureBox, "retweeted by " + status.user.screen_name);
                    }));
                    if (wc2 != null) {
                        wc2.Dispose();
                        wc2 = null;
                    }
                }
            } catch (ExternalException ex) {
                bmp = null;
                Log log = new Log();
                log.LogWrite(ex.StackTrace);
                log.LogClose();
                log = null;
            } catch {
                bmp = null;
            } finally {
                if (stream != null) {
                    stream.Close();
                }
                if (wc2 != null) {
					wc2.Dispose();
					wc2 = null;
				}
            }
        }

        /// <summary>
        /// Reads words 1, 2, 3 and 5 as month, day, "hh:mm:ss" and year, skips word 4, and treats
        /// the result as UTC before converting it to local time. For example, "Wed Aug 27 13:08:45
        /// +0000 2008" becomes 2008-08-27 13:08:45 UTC. Fewer than six words gives an empty string.
        /// </summary>
        private string MakeTimeString(string datestr)
        {
            string[] tdate;
            DateTime createdAt;
            TimeSpan tspan;
            string ret;

            tdate = datestr.Split(' ');
            if (tdate.Length < 6) {
                return "";
            }
            createdAt = new DateTime(Convert.ToInt32(tdate[5]), MONTH[(tdate[1])], Convert.ToInt32(tdate[2])
                                        , Convert.ToInt32(tdate[3].Substring(0, 2)), Convert.ToInt32(tdate[3].Substring(3, 2)), Convert.ToInt32(tdate[3].Substring(6, 2)), DateTimeKind.Utc);
            createdAt = createdAt.ToLocalTime();
            tspan = DateTime.Now - createdAt;

            ret = "";
            // Only the largest nonzero unit is shown, so 1 day 5 hours reads as one day. The new
            // mark shows only in the seconds and negative cases.
            if (tspan.Days > 0) {
                ret = Properties.MessageResource.TimelineTickerControl_About + tspan.Days.ToString() + Properties.MessageResource.TimelineTickerControl_DaysAgo;
                newPictureBox.Visible = false;
            } else if (tspan.Hours > 0) {
                ret = Properties.MessageResource.TimelineTickerControl_About + tspan.Hours.ToString() + Properties.MessageResource.TimelineTickerControl_HoursAgo;
                newPictureBox.Visible = false;
            } else if (tspan.Minutes > 0) {
                ret = Properties.MessageResource.TimelineTickerControl_About + tspan.Minutes.ToString() + Properties.MessageResource.TimelineTickerControl_MinutesAgo;
                newPictureBox.Visible = false;
            } else if (tspan.Seconds >= 0) {
                int ss;
                // Rounds seconds up to the next multiple of ten: 0–9 gives 10, 25 gives 30 and 59
                // gives 60.
                ss = ((tspan.Seconds / 10) + 1)*10;
                ret = ss.ToString() + Properties.MessageResource.TimelineTickerControl_InSeconds;
                newPictureBox.Visible = true;
            } else {
                ret = "";
                newPictureBox.Visible = true;
            }
            return ret;
        }

        public void UpdateTime()
        {
            if(retweet) {
                timeLabel.Text  = MakeTimeString(status.retweeted_status.created_at);
            } else {
                timeLabel.Text  = MakeTimeString(status.created_at);
            }
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            timer1Counter++;
            // With a 20 ms interval, the time refreshes on the 501st tick, roughly every 10 s.
            if ((timer1Counter * TIMER_INTERVAL) > UPDATETIME_INTERVAL) {
                UpdateTime();
                timer1Counter = 0;
            }

            // When ticking is turned off, the text is pinned at the panel's left edge instead of
            // scrolling.
            if (this.TickerEnable) {
                statusBitmapLabel.MoveLeft(TICKER_STEP);
            } else {
                statusBitmapLabel.SetLeft(0);
            }
        }
        
        /// <summary>
        /// Stopping the timer while hidden means off-screen rows neither scroll nor refresh. When a
        /// row is shown again, its time is brought up to date at once.
        /// </summary>
        private void TimelineTickerControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible) {
                timer1.Enabled = true;
                UpdateTime();
            } else {
                timer1.Enabled = false;
                timer1Counter = 0;
            }
        }

        /// <summary>
        /// Opens the shown author's account page; for a retweet, that is the original author.
        /// Process.Start hands the URL to the shell, and any failure to launch is swallowed.
        /// </summary>
        private void IconPictureBox_Click(object sender, EventArgs e)
        {
            try {
                if (status != null) {
                    if (retweet) {
                        Process.Start(TWITTER_ACCOUNT_URL + status.retweeted_status.user.screen_name);
                    } else {
                        Process.Start(TWITTER_ACCOUNT_URL + status.user.screen_name);
                    }
                }
            } catch {
            }
        }

        /// <summary>
        /// Opens the retweeter's page. This only acts for retweets, since this icon is hidden
        /// otherwise.
        /// </summary>
        private void RetweetedByIconPictureBox_Click(object sender, EventArgs e)
        {
            try {
                if (status != null) {
                    if (retweet) {
                        Process.Start(TWITTER_ACCOUNT_URL + status.user.screen_name);
                    }
                }
            } catch {
            }
        }
        /// <summary>
        /// Stops pending downloads, any translation and the timer, then disposes images before
        /// their picture boxes and disposes the child controls. The control itself is not disposed
        /// here.
        /// </summary>
        public void Clear()
        {
            if (translator != null) {
                translator.Cancel();
            }
            if (wc1 != null) {
                try {
                    wc1.CancelAsync();
                } catch {
                } finally {
                    wc1.Dispose();
                    wc1 = null;
                }
            }
            if (wc2 != null) {
                try {
                    wc2.CancelAsync();
                } catch {
                } finally {
                    wc2.Dispose();
                    wc2 = null;
                }
            }
            timer1.Enabled = false;
            if (!iconPictureBox.IsDisposed && iconPictureBox.Image != null) {
                iconPictureBox.Image.Dispose();
                iconPictureBox.Image = null;
            }
            iconPictureBox.Dispose();
            if (!retweetedByIconPictureBox.IsDisposed && retweetedByIconPictureBox.Image != null) {
                retweetedByIconPictureBox.Image.Dispose();
                retweetedByIconPictureBox.Image = null;
            }
            retweetedByIconPictureBox.Dispose();
            if (!newPictureBox.IsDisposed && newPictureBox.Image != null) {
                newPictureBox.Image.Dispose();
                newPictureBox.Image = null;
            }
            if (!newPictureBox.IsDisposed) {
                newPictureBox.Dispose();
            }
            if (this.BackgroundImage != null) {
                this.BackgroundImage.Dispose();
                this.BackgroundImage = null;
            }
            if (!accountLabel.IsDisposed) {
                accountLabel.Dispose();
            }
            if (!timeLabel.IsDisposed) {
                timeLabel.Dispose();
            }
            if (!statusBitmapLabel.IsDisposed) {
                statusBitmapLabel.Dispose();
            }
            tweetToolTip.Dispose();
            retweetByToolTip.Dispose();
            if (!statusPanel.IsDisposed) {
                statusPanel.Dispose();
            }
            // Across all rows, the 101st Clear forces a full garbage collection and resets the
            // count to 0.
            lock (syncobj) {
                clearCounter++;
                if (clearCounter > 100) {
                    GC.Collect();
                    clearCounter = 0;
                }
            }
        }


        private void StatusPanel_Click(object sender, EventArgs e)
        {
            // Translation starts only when the setting is on and the UI culture maps to a
            // non-empty language code. Otherwise translator is cleared, so Clear has nothing to
            // cancel.
            if(Settings.Default.TimelineTranslate) {
                 string to;
                to = TimelineTickerForm.GetGoogleTranslateLanguage(Thread.CurrentThread.CurrentUICulture.Name);
                if (to != null && (to.Length > 0)){
                    translator = new GoogleTranslate();
                    // A retweet translates the original text, which matches what the ticker shows.
                    translator.Translate(to, retweet ? status.retweeted_status.text : status.text, TranslateCallback);
                } else {
                    translator = null;
                }
            } else {
                translator = null;
            }
        }

        private delegate void TranslateInvoker();
        
        /// <summary>
        /// Any result code other than ERR_SUCCESS leaves the text unchanged. On success, the text
        /// is updated through Invoke because the callback may run off the UI thread, and the
        /// translation replaces both the scrolling text, with a mark in front, and the icon's
        /// tooltip.
        /// </summary>
        private void TranslateCallback(int ret, string translatedText) {
            if (ret == GoogleTranslate.ERR_SUCCESS) {
                this.Invoke(new TranslateInvoker(() => {
                    statusBitmapLabel.Text = AlveRio.Properties.MessageResource.TimelineTickerControl_TranslateMark + " " + translatedText;
                    tweetToolTip.SetToolTip(this.iconPictureBox, translatedText);
                }));
            }
        }

    }
}

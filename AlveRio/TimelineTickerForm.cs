/*
 * Runs a borderless, always-on-top ticker strip along the bottom of the primary screen that
 * scrolls timeline statuses, with a hideable panel of buttons to pause, step, change speed, open
 * settings, post or open the Twitter site or program. The form keeps its own copy of recent
 * statuses: AddStatus always records into it, and forwards to the ticker panel only while not
 * stopped, so resuming replays the stored list through ShowTimelineControls. Pausing is
 * asynchronous: Stop sets the flag, then the panel's callback re-enables the buttons once
 * streaming has halted. Static helpers map culture names to translation language codes and hand
 * out cached solid brushes shared by every instance.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.IO;

namespace AlveRio
{
    /// <summary>
    /// TimelineTickerForm
    /// </summary>
    public partial class TimelineTickerForm : Form
    {
        /// <summary>
        /// Keys are culture names or their two-letter prefixes and values are the codes passed on
        /// for translation; nearly all map to themselves, except zh-CHS and zh-CHT, which become
        /// zh-CN and zh-TW.
        /// </summary>
        private static Dictionary<string, string> googleLanguageDict = new Dictionary<string, string>()
        {
            {"af","af"},
            {"sq","sq"},
            {"am","am"},
            {"ar","ar"},
            {"az","az"},
            {"be","be"},
            {"bn","bn"},
            {"bh","bh"},
            {"bg","bg"},
            {"bo","bo"},
            {"ca","ca"},
            {"cs","cs"},
            {"chr","chr"},
            {"da","da"},
            {"de","de"},
            {"dv","dv"},
            {"el","el"},
            {"en","en"},
            {"eo","eo"},
            {"es","es"},
            {"et","et"},
            {"eu","eu"},
            {"gl","gl"},
            {"gn","gn"},
            {"gu","gu"},
            {"fa","fa"},
            {"fi","fi"},
            {"fr","fr"},
            {"hi","hi"},
            {"hr","hr"},
            {"hu","hu"},
            {"hy","hy"},
            {"is","is"},
            {"id","id"},
            {"iu","iu"},
            {"it","it"},
            {"iw","iw"},
            {"ja","ja"},
            {"ka","ka"},
            {"kn","kn"},
            {"kk","kk"},
            {"km","km"},
            {"ko","ko"},
            {"ku","ku"},
            {"ky","ky"},
            {"lo","lo"},
            {"lv","lv"},
            {"lt","lt"},
            {"mk","mk"},
            {"ms","ms"},
            {"ml","ml"},
            {"mt","mt"},
            {"mr","mr"},
            {"mn","mn"},
            {"my","my"},
            {"ne","ne"},
            {"nl","nl"},
            {"no","no"},
            {"pa","pa"},
            {"or","or"},
            {"pl","pl"},
            {"pt-PT","pt-PT"},
            {"ps","ps"},
            {"ro","ro"},
            {"ru","ru"},
            {"sa","sa"},
            {"sr","sr"},
            {"sd","sd"},
            {"si","si"},
            {"sk","sk"},
            {"sl","sl"},
            {"sw","sw"},
            {"sv","sv"},
            {"tg","tg"},
            {"ta","ta"},
            {"tl","tl"},
            {"te","te"},
            {"th","th"},
            {"tr","tr"},
            {"uk","uk"},
            {"ur","ur"},
            {"uz","uz"},
            {"ug","ug"},
            {"vi","vi"},
            {"zh","zh"},
            {"zh-CHS","zh-CN"},
            {"zh-CHT","zh-TW"}
        };

        /// <summary>
        /// Used by TwitterButton_Click when the configured command line is blank.
        /// </summary>
        private const string TWITTERURL = "http://twitter.com";
        private const int MAX_STATUS_NUM = 20;
        /// <summary>
        /// The form's own status list, separate from the list passed to the constructor; AddStatus
        /// adds to it even while the ticker is paused.
        /// </summary>
        private StreamStatusList list;
        /// <summary>
        /// Kept in step with the Activated and Deactivate events and read through IsActive.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// True while the ticker is paused; it gates AddStatus forwarding and the left and right
        /// stepping buttons.
        /// </summary>
        private bool stop;
        public bool IsActive { get { return this.isActive; } }
        /// <summary>
        /// Read straight from the track bar, so it is never below the bar's Minimum of 1.
        /// </summary>
        public int StreamSpeed { get { return this.speedTrackBar.Value; } }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="list">StreamStatusList</param>
        public TimelineTickerForm(StreamStatusList list)
        {
            // Designer setup must run first, because every skin assignment below touches controls
            // it creates.
            InitializeComponent();

            // The designer-set icon is kept when the skin supplies none.
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }

            // init form
            this.BackColor = AlveRioSkin.TickerBackColor;
            // The show-control button is skinned separately because it sits in infoPanel, not in
            // the flow panel looped over below.
            this.showControlButton.BackColor = AlveRioSkin.TickerButtonBackColor;

            // Every child of the flow panel gets the button color, including the speed track bar.
            foreach (Control con in controlFlowLayoutPanel.Controls)
            {
                con.BackColor = AlveRioSkin.TickerButtonBackColor;
            }

            if (AlveRioSkin.TickerBackgroundImage != null)
            {
                // The skin image is copied into a new Bitmap, so the form's background has its own
                // image object.
                this.BackgroundImage = new Bitmap(AlveRioSkin.TickerBackgroundImage);
                this.BackgroundImageLayout = AlveRioSkin.TickerBackgroundImageLayout;
            }

            this.timelineModeLabel.ForeColor = AlveRioSkin.TickerForeColor;
            this.limitRateLabel.ForeColor = AlveRioSkin.TickerForeColor;
            this.error420Label.ForeColor = AlveRioSkin.TickerWaringForeColor;

            // init size&location
            Rectangle workArea = Screen.PrimaryScreen.WorkingArea;
            // The form spans the full working-area width and sits against its bottom edge; for
            // example, with a working area 1040 high and a form 60 high, Location becomes (0,
            // 980).
            this.Width = workArea.Width;
            this.Location = new Point(0, workArea.Height - this.Height);

            // A fresh list sized with MAX_STATUS_NUM receives the caller's statuses, so later
            // AddFirst calls change only this copy.
            this.list = new StreamStatusList(TimelineTickerForm.MAX_STATUS_NUM);
            this.list.AddRange(list);

            limitRateLabel.Text = "-";
            error420Label.Text = "";
            this.stop = false;

            this.infoPanel.Visible = true;
            // Stepping is meaningful only while paused, so both arrows start disabled and the
            // control panel starts hidden.
            this.leftButton.Enabled = false;
            this.rightButton.Enabled = false;
            this.controlFlowLayoutPanel.Visible = false;

            // A stored speed below 1 would fall outside the track bar's Minimum and make the Value
            // setter throw, so it falls back to 1.
            if (Properties.Settings.Default.TimelineSpeed >= 1)
            {
                this.speedTrackBar.Value = Properties.Settings.Default.TimelineSpeed;
            }
            else
            {
                this.speedTrackBar.Value = 1;
            }

            // With the control panel hidden, the ticker fills everything left of infoPanel.
            this.timelineTickerPanel.Width = this.Width - this.infoPanel.Width;
            this.UpdateTimelineModeLabel();
        }

        /// <summary>
        /// Shown
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TimelineTickerForm_Shown(object sender, EventArgs e)
        {
            // The ticker is filled only once the form is on screen, not in the constructor.
            this.ShowTimelineControls();
        }

        /// <summary>
        /// showControlButtonClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ShowControlButton_Click(object sender, EventArgs e)
        {
            // Toggles the control panel and resizes the ticker to fill the rest; with a 1920 wide
            // form, a 200 wide infoPanel and a 300 wide control panel, the ticker is 1420 wide
            // when shown and 1720 when hidden.
            this.controlFlowLayoutPanel.Visible = !this.controlFlowLayoutPanel.Visible;

            if (this.controlFlowLayoutPanel.Visible)
            {
                this.timelineTickerPanel.Width = this.Width - this.controlFlowLayoutPanel.Width - this.infoPanel.Width;
                // The arrow text shows the direction of the next toggle.
                this.showControlButton.Text = ">>";
            }
            else
            {
                this.timelineTickerPanel.Width = this.Width - this.infoPanel.Width;
                this.showControlButton.Text = "<<";
            }
        }

        /// <summary>
        /// AddStatus
        /// </summary>
        /// <param name="status">status</param>
        public void AddStatus(StreamStatus status)
        {
            // The status is stored even while paused, so it appears when Start replays the list.
            this.list.AddFirst(status);
            if (!this.stop)
            {
                this.timelineTickerPanel.AddStatus(status);
            }
        }

        /// <summary>
        /// UpdateTimelineModeLabel
        /// </summary>
        public void UpdateTimelineModeLabel()
        {
            // Any mode other than TIMELINEMODE_FOLLOW is shown as "Track".
            if (Properties.Settings.Default.TimelineMode == TimelineTickerConfigForm.TIMELINEMODE_FOLLOW)
            {
                this.timelineModeLabel.Text = "Follow";
            }
            else
            {
                this.timelineModeLabel.Text = "Track";
            }
        }

        /// <summary>
        /// showTimelineControls
        /// </summary>
        private void ShowTimelineControls()
        {
            // Hands the whole stored list to the panel; both the first display and every resume go
            // through here.
            this.timelineTickerPanel.AddStatusList(this.list.GetList());
            // Restores the stop button to its running look, undoing the disabled state set by
            // Start.
            this.stopButton.Enabled = true;
            this.stopButton.BackColor = AlveRioSkin.TickerButtonBackColor;
            this.stopButton.Image = null;
            this.stopButton.Image = Properties.Resources.stop;
            // The flag is cleared last, so AddStatus resumes forwarding only after the list has
            // been handed over.
            this.stop = false;
        }

        /// <summary>
        /// ClosePictureBox_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ClosePictureBox_Click(object sender, EventArgs e)
        {
            // Streaming and movement are halted before Close; FormClosing then calls
            // TimelinePanelControlsClear, which stops them again before clearing.
            this.timelineTickerPanel.StopStreaming();
            this.timelineTickerPanel.StopMoveControl();
            this.Close();
        }

        /// <summary>
        /// twitterButtonClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TwitterButton_Click(object sender, EventArgs e)
        {
            // Both settings are read on each click, so changes apply without reopening the form.
            string commandLine = Properties.Settings.Default.TwitterAplCommandLine;
            string arg = Properties.Settings.Default.TwitterAplCommandArg;

            // Only the emptiness test trims; a blank or all-space command line becomes TWITTERURL,
            // which then takes the http branch.
            if (commandLine.Trim().Length == 0)
            {
                commandLine = TimelineTickerForm.TWITTERURL;
            }

            try
            {
                // A path ending in "exe" (any case) is launched only if the file exists; a missing
                // file silently does nothing.
                if (commandLine.EndsWith("exe",StringComparison.OrdinalIgnoreCase))
                {
                    if (!File.Exists(commandLine))
                    {
                        return;
                    }

                    // A blank argument starts the program with no arguments at all.
                    if (arg.Trim().Length == 0)
                    {
                        Process.Start(commandLine);
                    }
                    else
                    {
                        Process.Start(commandLine, arg);
                    }
                }
                else if (commandLine.StartsWith("http://") || commandLine.StartsWith("https://"))
                {
                    Process.Start(commandLine);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TimelineTickerForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// tweetButtonClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TweetButton_Click(object sender, EventArgs e)
        {
            ((AlverioMainForm)this.Owner).InvokerShowEditForm(false);
        }

        /// <summary>
        /// Activated
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TimelineTickerForm_Activated(object sender, EventArgs e)
        {
            // IsActive reports true from activation until the next Deactivate.
            this.isActive = true;
        }

        /// <summary>
        /// Deactivte
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TimelineTickerForm_Deactivate(object sender, EventArgs e)
        {
            this.isActive = false;
        }

        /// <summary>
        /// stopButtonClick
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void StopButton_Click(object sender, EventArgs e)
        {
            // The same button toggles between pausing and resuming, based on the stop flag.
            if (!this.stop)
            {
                this.Stop();
            }
            else
            {
                this.Start();
            }
        }

        /// <summary>
        /// Stop
        /// </summary>
        private void Stop()
        {
            // The flag is set at once so new statuses stop going to the panel, while the button
            // stays disabled until the panel confirms streaming has stopped.
            this.stop = true;
            this.stopButton.Enabled = false;

            // The callback runs once streaming has halted; it turns the button into a start button
            // in the stop color and enables each arrow only if the panel has a control on that
            // side.
            this.timelineTickerPanel.WaitStreamingStop(new TimelineTickerPanel.StreamingStopCallback(() =>
            {
                this.stopButton.Enabled = true;
                this.stopButton.BackColor = AlveRioSkin.TickerStopButtonBackColor;
                this.stopButton.Image = null;
                this.stopButton.Image = Properties.Resources.start;

                this.leftButton.Enabled = false;
                if (this.timelineTickerPanel.HasLeftControl())
                {
                    this.leftButton.Enabled = true;
                }
                else
                {
                    this.leftButton.Enabled = false;
                }

                if (this.timelineTickerPanel.HasRightControl())
                {
                    this.rightButton.Enabled = true;
                }
                else
                {
                    this.rightButton.Enabled = false;
                }
            }));
        }

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            // All three buttons stay disabled until ShowTimelineControls re-enables the stop
            // button; the arrows stay off because stepping needs the paused state.
            this.stopButton.Enabled = false;
            this.rightButton.Enabled = false;
            this.leftButton.Enabled = false;
            this.ShowTimelineControls();
        }

        /// <summary>
        /// LeftButton_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void LeftButton_Click(object sender, EventArgs e)
        {
            // Stepping does nothing unless paused.
            if (this.stop)
            {
                // Both arrows are disabled while the panel moves, then each is re-enabled only if
                // the panel still reports a control on that side.
                this.leftButton.Enabled = false;
                this.rightButton.Enabled = false;
                // True steps left; RightButton_Click passes false.
                this.timelineTickerPanel.MoveControl(true);

                if (this.timelineTickerPanel.HasLeftControl())
                {
                    this.leftButton.Enabled = true;
                }
                else
                {
                    this.leftButton.Enabled = false;
                }

                if (this.timelineTickerPanel.HasRightControl())
                {
                    this.rightButton.Enabled = true;
                }
                else
                {
                    this.rightButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// RightButton_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void RightButton_Click(object sender, EventArgs e)
        {
            // Mirror of LeftButton_Click, stepping the other way by passing false to MoveControl.
            if (this.stop)
            {
                this.rightButton.Enabled = false;
                this.leftButton.Enabled = false;
                this.timelineTickerPanel.MoveControl(false);

                if (this.timelineTickerPanel.HasLeftControl())
                {
                    this.leftButton.Enabled = true;
                }
                else
                {
                    this.leftButton.Enabled = false;
                }

                if (this.timelineTickerPanel.HasRightControl())
                {
                    this.rightButton.Enabled = true;
                }
                else
                {
                    this.rightButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// SettingButton_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SettingButton_Click(object sender, EventArgs e)
        {
            // A new config dialog is made only if none exists or the old one is disposed.
            // ShowDialog blocks, so Dispose runs after it closes. Owner must be a AlverioMainForm,
            // or the cast throws InvalidCastException.
            if (((AlverioMainForm)this.Owner).timelineConfingForm == null
                || ((AlverioMainForm)this.Owner).timelineConfingForm.IsDisposed)
            {
                ((AlverioMainForm)this.Owner).timelineConfingForm = null;
                ((AlverioMainForm)this.Owner).timelineConfingForm = new TimelineTickerConfigForm();
                ((AlverioMainForm)this.Owner).timelineConfingForm.Owner = this.Owner;
                ((AlverioMainForm)this.Owner).timelineConfingForm.ShowDialog(this.Owner);
                ((AlverioMainForm)this.Owner).timelineConfingForm.Dispose();
            }
        }

        /// <summary>
        /// SetLimitRate
        /// </summary>
        /// <param name="limit">int</param>
        public void SetLimitRate(int limit)
        {
            // Values below 10 switch to the warning color, so 9 shows as a warning and 10 as
            // normal.
            if (limit < 10)
            {
                this.limitRateLabel.ForeColor = AlveRioSkin.TickerWaringForeColor;
            }
            else
            {
                this.limitRateLabel.ForeColor = AlveRioSkin.TickerForeColor;
            }

            // The label shows the bare number, replacing the "-" set in the constructor.
            this.limitRateLabel.Text = Convert.ToString(limit);
        }

        /// <summary>
        /// Error420
        /// </summary>
        /// <param name="err420flg">bool</param>
        public void SetError420(bool err420flg)
        {
            // True shows "X" in the warning color set in the constructor; false blanks the label.
            if (err420flg)
            {
                this.error420Label.Text = "X";
            }
            else
            {
                this.error420Label.Text = "";
            }
        }

        /// <summary>
        /// TimelinePanelControlsClear
        /// </summary>
        private void TimelinePanelControlsClear()
        {
            // Streaming and movement are halted before the controls are cleared and removed.
            this.timelineTickerPanel.StopStreaming();
            this.timelineTickerPanel.StopMoveControl();

            // Each child is cast to TimelineTickerControl, so any other control type in the panel
            // would throw InvalidCastException here.
            foreach (TimelineTickerControl con in this.timelineTickerPanel.Controls)
            {
                con.Clear();
            }

            // The pending status queue is emptied before the controls are removed from the panel;
            // Controls.Clear removes them without disposing them.
            this.timelineTickerPanel.StatusQueueClear();
            this.timelineTickerPanel.Controls.Clear();
        }

        /// <summary>
        /// FormClosing
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TimelineTickerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including Close from ClosePictureBox_Click.
            this.TimelinePanelControlsClear();
        }

        /// <summary>
        /// Get Google TransLate オプション言語文字列
        /// </summary>
        /// <param name="cultureName"></param>
        /// <returns></returns>
        public static string GetGoogleTranslateLanguage(string cultureName)
        {
            // Any exception in the lookup also yields an empty string.
            try
            {
                // Null or one-character names yield an empty string.
                if (cultureName == null || cultureName.Length < 2)
                {
                    return "";
                }
                else
                {
                    string lookupKey = "";
                    // Chinese names and pt-PT are looked up in full, so "zh-CHS" gives "zh-CN"
                    // while "zh-TW" is not a key and gives "", and a plain "zh" gives "zh".
                    if (cultureName.StartsWith("zh") || cultureName.StartsWith("pt-PT"))
                    {
                        lookupKey = cultureName;
                    }
                    else
                    {
                        // Other names use their first two letters, so "en-US" becomes "en" and
                        // gives "en", while "pt-BR" becomes "pt", which is not a key, and gives
                        // "".
                        lookupKey = cultureName.Substring(0, 2);
                    }

                    if (TimelineTickerForm.googleLanguageDict.ContainsKey(lookupKey) == true)
                    {
                        return googleLanguageDict[lookupKey];
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// SpeedTrackBar_Scroll
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void SpeedTrackBar_Scroll(object sender, EventArgs e)
        {
            // Each scroll step is saved right away, and the constructor reads it back when the
            // next ticker form opens.
            Properties.Settings.Default.TimelineSpeed = this.speedTrackBar.Value;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// SolidBrush cache
        /// </summary>
        internal class SolidBrushDictionary
        {
            /// <summary>
            /// Maps an ARGB integer to the brush made for that color.
            /// </summary>
            private Dictionary<Int32, SolidBrush> brushDictionary = null;
            /// <summary>
            /// Static, so one lock object is shared by every cache instance.
            /// </summary>
            private static Object syncobj = new Object();

            /// <summary>
            /// constructor
            /// </summary>
            internal SolidBrushDictionary()
            {
                brushDictionary = new Dictionary<Int32, SolidBrush>();

                // The control and black brushes are created up front.
                brushDictionary.Add(SystemColors.Control.ToArgb(), new SolidBrush(SystemColors.Control));
                brushDictionary.Add(Color.Black.ToArgb(), new SolidBrush(Color.Black));
            }

            /// <summary>
            /// dispose
            /// </summary>
            internal void Dispose()
            {
                // Every cached brush is disposed and the dictionary is dropped; with an empty
                // dictionary nothing is done and the field stays set.
                if (brushDictionary != null)
                {
                    if (brushDictionary.Count > 0)
                    {
                        SolidBrush brush;
                        foreach (Int32 argb in brushDictionary.Keys)
                        {
                            brush = brushDictionary[argb];
                            brush.Dispose();
                        }

                        brushDictionary.Clear();
                        brushDictionary = null;
                    }
                }
            }

            /// <summary>
            /// GetBrush
            /// </summary>
            internal SolidBrush GetBrush(int argb)
            {
                // A known color returns its brush, and a key holding null gets a new brush stored
                // under the lock.
                if (brushDictionary.ContainsKey(argb))
                {
                    SolidBrush bb = brushDictionary[argb];
                    if (bb == null)
                    {
                        lock (syncobj)
                        {
                            bb = new SolidBrush(Color.FromArgb(argb));
                            brushDictionary[argb] = bb;
                        }
                    }

                    return brushDictionary[argb];
                }

                // not created yet
                lock (syncobj)
                {
                    SolidBrush b = new SolidBrush(Color.FromArgb(argb));
                    brushDictionary.Add(argb, b);
                    return b;
                }
            }
        }

        /// <summary>
        /// One static cache is shared by all ticker forms and created once with the type.
        /// </summary>
        private static SolidBrushDictionary solidBrushes = new SolidBrushDictionary();

        /// <summary>
        /// GetBrush
        /// </summary>
        public static SolidBrush GetBrush(int argb)
        {
            // Delegates to the shared cache, so brushes returned here belong to the cache.
            return TimelineTickerForm.solidBrushes.GetBrush(argb);
        }

    }
}

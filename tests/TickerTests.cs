/*
 * Drives the timeline ticker through its real forms. Each test authorizes an account with
 * TwitterTests.Authorize, sets the ticker settings, opens AlverioMainForm and waits for the
 * TimelineTickerForm it owns. It then posts statuses and pumps the message loop until the expected
 * items appear in the ticker panel. Tests wait on the standIn log for the stream to open before
 * posting. Main forms opened by a test are kept in a list and closed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlveRio.Properties;
using OAuthAccess;
using Xunit;

namespace AlveRio.Tests
{
    /// <summary>
    /// Both test classes are in the "service" collection, so xUnit runs them one at a time. They
    /// must not run in parallel because they change Settings.Default and AccessTokenManager, which
    /// are process-wide.
    /// </summary>
    [Collection("service")]
    public class TickerTests : IDisposable
    {
        private ServiceStandIn standIn;
        /// <summary>
        /// Holds every main form opened through Open, so Dispose can close them all; the 420 test
        /// opens two.
        /// </summary>
        private List<AlverioMainForm> mains = new List<AlverioMainForm>();

        /// <summary>
        /// xUnit creates a new instance for each test, so this runs before each one. With
        /// TimelineTickerEnable set, the main form opens a ticker in Open.
        /// </summary>
        public TickerTests(ServiceStandIn standIn)
        {
            this.standIn = standIn;
            standIn.UseInSettings();
            Settings.Default.TimelineTickerEnable = true;
        }

        public void Dispose()
        {
            foreach (AlverioMainForm main in mains)
            {
                main.Close();
            }
            // Friends.RemoveAll leaves Friends empty for the next test.
            Friends.RemoveAll();
        }

        /// <summary>
        /// Starts the main window for the account; with the ticker enabled it opens the ticker and
        /// its stream in the given mode.
        /// </summary>
        private TimelineTickerForm Open(string account, int mode, string track)
        {
            // Authorizing here leaves account as the selected one, so the main form runs as that
            // account.
            TwitterTests.Authorize(account, account + "pw");
            // Mode and track words are set before the main form is created, so the stream it opens
            // uses them.
            Settings.Default.TimelineMode = mode;
            Settings.Default.TimelineTrackwords = track;
            AlverioMainForm main = new AlverioMainForm();
            mains.Add(main);
            main.Show();
            // The ticker may not exist right after Show, so the loop is pumped until the form owns
            // one; Single fails the test if it owns more than one.
            ServiceStandIn.PumpUntil(() => main.OwnedForms.OfType<TimelineTickerForm>().Any());
            return main.OwnedForms.OfType<TimelineTickerForm>().Single();
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            // Find with true searches nested controls as well. Indexing [0] throws when no control
            // has the name, and the cast throws when the control has another type.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static string TextOf(Control item)
        {
            // Tests recognise a ticker item by the status text in its statusBitmapLabel; after a
            // translation click the same label shows the translated text.
            return Find<Control>(item, "statusBitmapLabel").Text;
        }

        private static void Post(string account, string text)
        {
            // The result is asserted right after the call with no pumping, so with a null owner
            // the callback must have run by the time UpdateStatus returns.
            TwitterTests.Authorize(account, account + "pw");
            int result = -1;
            new Twitter().UpdateStatus(null, text, "", AlverioMainForm.Proxy, (ret, res) => result = ret);
            Assert.Equal(0, result);
        }

        /// <summary>
        /// Pumps until the panel holds an item with the text, and gives it.
        /// </summary>
        private static Control WaitForItem(TimelineTickerPanel panel, string text)
        {
            // The predicate is checked again on every pump. First then returns the earliest
            // matching item in the panel's control order.
            ServiceStandIn.PumpUntil(() => panel.Controls.Cast<Control>().Any(c => TextOf(c) == text));
            return panel.Controls.Cast<Control>().First(c => TextOf(c) == text);
        }

        private static void Click(Control control)
        {
            // Control.OnClick is protected and a Panel has no PerformClick, so Click is raised
            // through reflection.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void InFollowModeAStatusOfAFollowedAccountScrollsIn()
        {
            // Mode 0 is the follow mode, as the "Follow" label asserted below shows.
            TimelineTickerForm ticker = Open("alice", 0, "");
            standIn.WaitForLog("/2/user.json", "[alice] open");
            // bob's status reaches alice's ticker because alice follows bob and carol, as
            // FriendsPagesFollowTheCursorToZero shows.
            Post("bob", "bob at the ticker");

            TimelineTickerPanel panel = Find<TimelineTickerPanel>(ticker, "timelineTickerPanel");
            Control item = WaitForItem(panel, "bob at the ticker");
            Assert.Equal("bob", Find<Label>(item, "accountLabel").Text);
            Assert.Equal("Follow", Find<Label>(ticker, "timelineModeLabel").Text);
            int x = item.Left;
            // A decreasing Left shows the item scrolls leftwards.
            ServiceStandIn.PumpUntil(() => item.Left < x);

            // A status posted with its coordinates, which come as objects.
            new OAuthRequest(Twitter.REALM, "http://api.twitter.com/1/statuses/update.json", HttpMethodType.Post, Twitter.Consumer, AccessTokenManager.GetSelectedAccessToken(), null, new[]
            {
                new Parameter { Key = "status", Value = "bob at a place" }, new Parameter { Key = "lat", Value = "35.66" }, new Parameter { Key = "long", Value = "139.7" },
            }).GetResponse(AlverioMainForm.Proxy);
            // Only the arrival is checked, so an item must still be built when the status carries
            // coordinates.
            WaitForItem(panel, "bob at a place");
        }

        [Fact]
        public void InTrackModeOnlyStatusesWithATrackWordArrive()
        {
            TimelineTickerForm ticker = Open("alice", 1, "ticker-track, other");
            standIn.WaitForLog("[alice] track=ticker-track, other open");
            Post("bob", "no word here");
            // Matching ignores case, because "Ticker-Track" matches the word "ticker-track". bob's
            // post has no track word and must not show up.
            Post("carol", "carol says Ticker-Track");

            TimelineTickerPanel panel = Find<TimelineTickerPanel>(ticker, "timelineTickerPanel");
            WaitForItem(panel, "carol says Ticker-Track");
            // Single on the panel confirms that the post without a track word never became an
            // item.
            Assert.Single(panel.Controls);
            Assert.Equal("Track", Find<Label>(ticker, "timelineModeLabel").Text);
        }

        [Fact]
        public void ChangingTheModeReconnectsWithIt()
        {
            TimelineTickerForm ticker = Open("bob", 0, "");
            standIn.WaitForLog("/2/user.json", "[bob] open");
            // Changing the settings while the ticker is open is enough; the log wait shows the
            // stream reopened in track mode with the new word.
            Settings.Default.TimelineMode = TimelineTickerConfigForm.TIMELINEMODE_TRACK;
            Settings.Default.TimelineTrackwords = "ticker-switch";

            standIn.WaitForLog("[bob] track=ticker-switch open");
            ServiceStandIn.PumpUntil(() => Find<Label>(ticker, "timelineModeLabel").Text == "Track");
        }

        [Fact]
        public void StopHaltsTheItemsStepsMoveThemAndStartBringsWhatCameMeanwhile()
        {
            Settings.Default.TimelineSpeed = 10;
            TimelineTickerForm ticker = Open("bob", 1, "ticker-step");
            standIn.WaitForLog("[bob] track=ticker-step open");
            TimelineTickerPanel panel = Find<TimelineTickerPanel>(ticker, "timelineTickerPanel");
            Post("bob", "ticker-step one");
            Post("bob", "ticker-step two");
            Post("bob", "ticker-step three");
            WaitForItem(panel, "ticker-step three");
            // The first item must pass the left edge, which shows the ticker is scrolling before
            // it is stopped.
            ServiceStandIn.PumpUntil(() => panel.Controls[0].Left < 0);

            // Button.PerformClick does nothing on a button that can't be selected, so the control
            // buttons are revealed first.
            Find<Button>(ticker, "showControlButton").PerformClick();
            Button stop = Find<Button>(ticker, "stopButton"), left = Find<Button>(ticker, "leftButton");
            stop.PerformClick();
            // After the first click the ticker is stopped, and both stop and left stay enabled.
            Assert.True(stop.Enabled);
            Assert.True(left.Enabled);
            int x = panel.Controls[0].Left;
            // The sleep lets timer ticks come due, and DoEvents runs them; the unchanged Left
            // proves scrolling halted.
            Thread.Sleep(200);
            Application.DoEvents();
            Assert.Equal(x, panel.Controls[0].Left);

            left.PerformClick();
            // While stopped, the left button steps the items so that Left grows.
            Assert.True(panel.Controls[0].Left > x);

            Post("bob", "ticker-step while stopped");
            DateTime until = DateTime.Now.AddSeconds(1);
            // One second of pumping without the new status appearing shows that statuses arriving
            // while stopped are held back.
            ServiceStandIn.PumpUntil(() => DateTime.Now > until);
            Assert.DoesNotContain(panel.Controls.Cast<Control>(), c => TextOf(c) == "ticker-step while stopped");
            // A second click on stop restarts the ticker, which then shows the held status.
            stop.PerformClick();
            WaitForItem(panel, "ticker-step while stopped");
        }

        [Fact]
        public void ASecondFilterStreamOfTheAccountSetsThe420Mark()
        {
            TimelineTickerForm first = Open("carol", 1, "ticker-calm");
            standIn.WaitForLog("[carol] track=ticker-calm open");
            // The same account and track word again. The second ticker gets "X" in its
            // error420Label, and the first keeps an empty label.
            TimelineTickerForm second = Open("carol", 1, "ticker-calm");

            ServiceStandIn.PumpUntil(() => Find<Label>(second, "error420Label").Text == "X");
            Assert.Equal("", Find<Label>(first, "error420Label").Text);
        }

        [Fact]
        public void AClickTranslatesWhenTranslationIsOn()
        {
            // The target language follows the UI culture: ja-JP here, so the standIn answer reads
            // "[en→ja]".
            Settings.Default.TimelineTranslate = true;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
            try
            {
                TimelineTickerForm ticker = Open("carol", 1, "ticker-translate");
                standIn.WaitForLog("[carol] track=ticker-translate open");
                Post("alice", "ticker-translate good night");
                Control item = WaitForItem(Find<TimelineTickerPanel>(ticker, "timelineTickerPanel"), "ticker-translate good night");

                Click(Find<Panel>(item, "statusPanel"));
                // A click on the status panel replaces the label text with the translate mark
                // followed by the translation.
                ServiceStandIn.PumpUntil(() => TextOf(item) == MessageResource.TimelineTickerControl_TranslateMark + " [en→ja] ticker-translate good night");

                // A translator serves another request after its first.
                GoogleTranslate translator = new GoogleTranslate();
                string translated = null;
                translator.Translate("ja", "good morning", (ret, text) => translated = text);
                // The first wait accepts any answer. The second waits for the exact text of the
                // second request, so it would never match if the translator ignored its second
                // call.
                ServiceStandIn.PumpUntil(() => translated != null);
                translator.Translate("ja", "good evening", (ret, text) => translated = text);
                ServiceStandIn.PumpUntil(() => translated == "[en→ja] good evening");
            }
            finally
            {
                // The culture is restored so later tests on this thread keep their UI culture.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void ARetweetIsTranslatedFromTheTextItShows()
        {
            Settings.Default.TimelineTranslate = true;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // With en-US the target is English, so Japanese text is translated ja→en.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            try
            {
                TimelineTickerForm ticker = Open("carol", 0, "");
                // created_at uses the stream's date format with the invariant culture, so day and
                // month names stay English under any culture.
                string now = DateTime.UtcNow.ToString("ddd MMM dd HH:mm:ss +0000 yyyy", CultureInfo.InvariantCulture);
                UserInStatus bob = new UserInStatus { screen_name = "bob", profile_image_url = "http://a0.twimg.com/profile_images/102/bob_normal.png" };
                // AddStatus is called directly, so no post or stream is needed. The outer status
                // is carol's retweet and the inner one is bob's original.
                ticker.AddStatus(new StreamStatus
                {
                    text = "RT @bob: おやすみなさい", created_at = now, user = new UserInStatus { screen_name = "carol", profile_image_url = bob.profile_image_url },
                    retweeted_status = new StreamStatus { text = "おやすみなさい", created_at = now, user = bob },
                });
                // The item shows the retweeted text without the "RT @bob: " prefix, and the click
                // translates that shown text.
                Control item = WaitForItem(Find<TimelineTickerPanel>(ticker, "timelineTickerPanel"), "おやすみなさい");

                Click(Find<Panel>(item, "statusPanel"));
                ServiceStandIn.PumpUntil(() => TextOf(item) == MessageResource.TimelineTickerControl_TranslateMark + " [ja→en] おやすみなさい");
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}

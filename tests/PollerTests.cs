/*
 * Tests the main window's background fetchers for mentions, direct messages and friends, plus the
 * menu, settings and status windows that start or stop them. Bob's posts are made straight through
 * the Twitter class, and the main window is then started as alice; each mention or message should
 * open an EditForm reply window. Authorizing an account makes it the one that later requests use.
 * That is why a test that posts as bob after Start must authorize alice again before forcing a
 * fetch with DoNowThreadProc. Each post carries a new Guid, because ServiceStandIn runs as one
 * process for the whole collection and keeps the posts of earlier tests.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlveRio.Properties;
using Xunit;

namespace AlveRio.Tests
{
    /// <summary>
    /// The main window's pollers, their windows and dialogs, the stand-in answering.
    /// </summary>
    [Collection("service")]
    public class PollerTests : IDisposable
    {
        private ServiceStandIn standIn;
        private AlverioMainForm main;

        public PollerTests(ServiceStandIn standIn)
        {
            this.standIn = standIn;
            standIn.UseInSettings();
        }

        public void Dispose()
        {
            // Null when a test failed before creating the main window.
            if (main != null)
            {
                main.Close();
            }
            // Friends is static, and the friends fetcher fills it.
            Friends.RemoveAll();
        }

        private void Start()
        {
            TwitterTests.Authorize("alice", "alicepw");
            main = new AlverioMainForm();
            main.Show();
        }

        private static void PostAsBob(string status, string directMessageTo)
        {
            TwitterTests.Authorize("bob", "bobpw");
            if (directMessageTo == null)
            {
                new Twitter().UpdateStatus(null, status, "", AlverioMainForm.Proxy, (ret, res) => Assert.Equal(0, ret));
            }
            else
            {
                new Twitter().DirectMessagesNew(null, directMessageTo, status, AlverioMainForm.Proxy, (ret, user, res) => Assert.Equal(0, ret));
            }
        }

        private EditForm WaitForReplyWindow(string text)
        {
            EditForm form = null;
            // The lambda assigns the match to form as it tests it, so the window is found and kept
            // in one step; OriginalText identifies the reply to that exact post.
            ServiceStandIn.PumpUntil(() => (form = main.OwnedForms.OfType<EditForm>().FirstOrDefault(f => f.Visible && f.OriginalText == text)) != null);
            return form;
        }

        [Fact]
        public void MentionsComeAsReplyWindowsAtStartAndOnRefreshNow()
        {
            string first = "@alice first " + Guid.NewGuid();
            PostAsBob(first, null);
            Start();
            EditForm reply = WaitForReplyWindow(first);
            Assert.True(reply.Mension);
            Assert.Equal("bob", reply.OriginalFrom);
            // The reply window opens with its text untouched.
            Assert.False(reply.EditTextChanged);

            string second = "@alice second " + Guid.NewGuid();
            PostAsBob(second, null);
            // PostAsBob left bob authorized, so alice is authorized again before DoNowThreadProc
            // forces an immediate fetch.
            TwitterTests.Authorize("alice", "alicepw");
            main.DoNowThreadProc();
            WaitForReplyWindow(second);
            // The second fetch does not open a second window for the first mention.
            Assert.Single(main.OwnedForms.OfType<EditForm>().Where(f => f.OriginalText == first));
        }

        [Fact]
        public void DirectMessagesComeAsReplyWindows()
        {
            string text = "a secret " + Guid.NewGuid();
            PostAsBob(text, "alice");
            Start();
            Assert.True(WaitForReplyWindow(text).DirectMessage);
        }

        [Fact]
        public void FollowedAccountsBecomeFriends()
        {
            Start();
            // Alice follows bob and carol, so both arrive, and alice is not among her own friends.
            ServiceStandIn.PumpUntil(() => Friends.ContainsKey("carol"));
            Assert.True(Friends.ContainsKey("bob"));
            Assert.False(Friends.ContainsKey("alice"));

            // Another account's friends take the place of the first one's.
            TwitterTests.Authorize("bob", "bobpw");
            main.DoNowThreadProc();
            ServiceStandIn.PumpUntil(() => Friends.ContainsKey("alice"));
            // Bob follows only alice, so carol is gone.
            Assert.False(Friends.ContainsKey("carol"));
        }

        [Fact]
        public void AnAuthorizationFromTheMenuFetchesAtOnce()
        {
            // Answers the start question No, and the authorization window with alice's password.
            System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
            answerer.Interval = 100;
            answerer.Tick += (sender, e) =>
            {
                // ToList copies the list because clicking closes forms while OpenForms is being
                // walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        form.Controls.OfType<Button>().Single(button => button.Text == "No").PerformClick();
                    }
                    else if (form is AuthenticationForm)
                    {
                        // The fields are filled only while empty, so a later tick does not type
                        // over them; the button is clicked on every tick while the window is
                        // visible.
                        if (form.Controls["accountTextBox"].Text == "")
                        {
                            form.Controls["accountTextBox"].Text = "alice";
                            form.Controls["passwordTextBox"].Text = "alicepw";
                        }
                        ((Button)form.Controls["authButton"]).PerformClick();
                    }
                }
            };
            answerer.Start();
            main = new AlverioMainForm();
            main.Show();
            // The pollers' first fetch, with no account, is past.
            ServiceStandIn.PumpUntil(() => main.friendsThread.GetState() != ThreadState.Unstarted);
            Thread.Sleep(1000);
            ComposeTests.ClickMenu(main, "Authorize with name and password...");
            // Disposed only after the menu click returns, which is when the authorization window
            // has been answered.
            answerer.Dispose();
            // Carol arriving shows that friends are fetched right after authorization rather than
            // at the next interval.
            ServiceStandIn.PumpUntil(() => Friends.ContainsKey("carol"));
        }

        [Fact]
        public void SavingTheSettingsRestartsThePollersWithTheNewInterval()
        {
            Start();
            using (ConfigForm form = new ConfigForm())
            {
                form.Owner = main;
                form.Show();
                // The value is typed in minutes and stored in seconds: 3 becomes 180.
                form.Controls["mensionIntervalTextBox"].Text = "3";
                ((Button)form.Controls["settingButton"]).PerformClick();
            }
            Assert.Equal(180, Settings.Default.GetMensionsInterval);
            Assert.Equal(180, main.mensionThread.Interval);
            // The mentions fetcher runs again after saving with its new interval.
            Assert.NotEqual(ThreadState.Stopped, main.mensionThread.GetState());
        }

        [Fact]
        public void TheThreadStatusWindowStopsAndRunsAPoller()
        {
            Start();
            ThreadStatusForm form = new ThreadStatusForm();
            form.Owner = main;
            form.Show();
            Button control = (Button)form.Controls[0].Controls["friendControlButton"];
            // The button reads Stop while the fetcher runs. One click stops it and the label turns
            // to Run; a second click starts it again.
            ServiceStandIn.PumpUntil(() => control.Text == MessageResource.ThreadStatusForm_ButtonStop);
            control.PerformClick();
            ServiceStandIn.PumpUntil(() => main.friendsThread.GetState() == ThreadState.Stopped && control.Text == MessageResource.ThreadStatusForm_ButtonRun);
            control.PerformClick();
            Assert.NotEqual(ThreadState.Stopped, main.friendsThread.GetState());
            form.Close();

            // A poller that was never started starts at once.
            GetFriendsThead poller = new GetFriendsThead(main, page => { }, 60);
            // A fetcher that was never started should start from ReStart without hanging. The call
            // runs on a pool task, so a hang fails the five-second Wait instead of blocking this
            // thread.
            Assert.True(System.Threading.Tasks.Task.Run(() => poller.ReStart()).Wait(5000));
            poller.Stop();
        }
    }
}

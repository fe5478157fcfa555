/*
 * Drives the tweet window that the main window's menu opens, sending it keys through the protected
 * ProcessCmdKey and WndProc and checking ServiceStandIn's log for the requests it makes. A
 * WinForms timer answers every message box with its first button and records the box's caption in
 * boxes, so a test can assert which dialogs appeared, or that none did. The timer ticks only while
 * the UI thread pumps messages, which happens inside Application.DoEvents, PumpUntil, WaitForLog
 * and any modal box's own loop. Authorize, ClickMenu, Open and Key are internal static so that the
 * capture and poller tests reuse them. The constructor resets the settings before authorizing
 * alice, and clears Friends before the main window starts polling.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlveRio.Properties;
using Xunit;

namespace AlveRio.Tests
{
    /// <summary>
    /// The compose window as the main window opens it, driven by its keys, the stand-in answering.
    /// </summary>
    [Collection("service")]
    public class ComposeTests : IDisposable
    {
        private ServiceStandIn standIn;
        private AlverioMainForm main;
        /// <summary>
        /// A WinForms timer runs its Tick on the UI thread, so it can click buttons on the boxes
        /// directly.
        /// </summary>
        private Timer boxCloser = new Timer();
        private List<string> boxes = new List<string>();

        public ComposeTests(ServiceStandIn standIn)
        {
            this.standIn = standIn;
            standIn.UseInSettings();
            // No reply windows of the mentions other tests posted.
            Settings.Default.GetMensionsEnable = false;
            Settings.Default.GetDirectMessageEnable = false;
            Authorize("alice", "alicepw");
            // Answers every message box with its first button (Yes, or OK) and notes its caption.
            boxCloser.Interval = 100;
            boxCloser.Tick += (sender, e) =>
            {
                // Matched by type name, not type. ToList copies the list because clicking a button
                // closes the box and changes OpenForms while it is being walked.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    boxes.Add(box.Text);
                    box.Controls.OfType<Button>().First().PerformClick();
                }
            };
            boxCloser.Start();
            // Friends is static and shared across test classes, so entries left by earlier tests
            // must not satisfy the wait below.
            Friends.RemoveAll();
            main = new AlverioMainForm();
            main.Show();
            // The friends poller's first run empties the list before it fills it with alice's
            // friends: the tests add theirs after it.
            ServiceStandIn.PumpUntil(() => Friends.ContainsKey("carol"));
        }

        public void Dispose()
        {
            main.Close();
            boxCloser.Dispose();
            // Clears the friends the tests added, so later classes start empty.
            Friends.RemoveAll();
        }

        internal static void Authorize(string account, string password)
        {
            // Goes through AlverioMainForm.Proxy, which UseInSettings aimed at ServiceStandIn. The
            // callback fails the test on any nonzero result.
            new Twitter().GetAccessTokenByXAuth(null, account, password, AlverioMainForm.Proxy, ret => Assert.Equal(0, ret));
        }

        /// <summary>
        /// Clicks the main window's menu item of that text.
        /// </summary>
        internal static void ClickMenu(AlverioMainForm main, string text)
        {
            // Only the first top-level menu is searched. Single throws if no item has that text,
            // or if more than one does.
            ToolStripMenuItem menu = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
            menu.DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
        }

        /// <summary>
        /// The main window's "Tweet" menu item, and the tweet window it shows.
        /// </summary>
        internal static EditForm Open(AlverioMainForm main)
        {
            // DoEvents lets the click show the window. Only a visible owned EditForm counts, so
            // owned windows that are hidden are skipped.
            ClickMenu(main, "Tweet");
            Application.DoEvents();
            return main.OwnedForms.OfType<EditForm>().Single(form => form.Visible);
        }

        internal static bool Key(Control control, Keys keys)
        {
            // A key-down message with only the key code in wParam; the modifiers travel in the
            // keyData argument. The bool returned is true when the control handled the key, which
            // several tests assert.
            Message msg = Message.Create(control.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
            return (bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { msg, keys });
        }

        /// <summary>
        /// The key-up after typing, on which a text box offers its suggestions.
        /// </summary>
        private static void KeyUp(Control box)
        {
            // A key-up of A sent through WndProc, so the box's own key-up handling runs as after
            // real typing.
            Message msg = Message.Create(box.Handle, 0x101, (IntPtr)Keys.A, IntPtr.Zero);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { msg });
        }

        private static CustomTextBox Box(EditForm form, string name)
        {
            // Looks only among the form's direct children, and the cast throws if the control is
            // not a CustomTextBox.
            return (CustomTextBox)form.Controls[name];
        }

        [Fact]
        public void ATweetTypedInTheWindowReachesTheService()
        {
            EditForm form = Open(main);
            form.SetText("lunch at noon #alverio");
            Assert.True(Key(form, Keys.Shift | Keys.Enter));
            standIn.WaitForLog("POST api.twitter.com /1/statuses/update.json -> 200 [alice] status=\"lunch at noon #alverio\"");
            // A successful send disposes the window.
            ServiceStandIn.PumpUntil(() => form.IsDisposed);
            Assert.Empty(boxes);
            // The hashtag used in the tweet is saved without its leading #.
            Assert.Equal(new[] { "alverio" }, Settings.Default.Hashtags.Cast<string>());
        }

        [Fact]
        public void ARefusedTweetComesBackInItsWindow()
        {
            EditForm form = Open(main);
            // 141 characters is one past 140. The path is shown as refused by a message box, the
            // window being visible again with the text intact, and Sending being cleared.
            string text = new string('x', 141);
            form.SetText(text);
            Key(form, Keys.Shift | Keys.Enter);
            ServiceStandIn.PumpUntil(() => boxes.Count > 0 && form.Visible);
            Assert.Equal(text, form.GetText());
            Assert.False(main.Sending);
        }

        [Fact]
        public void TheCapturedPictureGoesWithTheTweet()
        {
            // Set before the window opens; opening moves it into the window, which the next two
            // asserts check.
            main.ClippedBitmap = new Bitmap(40, 30);
            EditForm form = Open(main);
            Assert.Null(main.ClippedBitmap);
            Assert.True(form.PictureSelected);
            form.SetText("the view");
            Key(form, Keys.Shift | Keys.Enter);
            // A tweet with a picture goes to the upload host; the posted status has a
            // pic.twitter.com link after the typed text.
            standIn.WaitForLog("POST upload.twitter.com /1/statuses/update_with_media.json -> 200 [alice] status=\"the view http://pic.twitter.com/", "media=");
            ServiceStandIn.PumpUntil(() => form.IsDisposed);
            Assert.Empty(boxes);
        }

        [Fact]
        public void ADirectMessageGoesToItsAddressAndAnEmptyAddressIsCaught()
        {
            EditForm form = Open(main);
            // Ctrl+D switches the window to a direct message.
            Key(form, Keys.Control | Keys.D);
            form.SetText("see you there");
            // With no address the key is handled, but the window stays open and no box is shown.
            Assert.True(Key(form, Keys.Shift | Keys.Enter));
            Assert.True(form.Visible);
            Assert.Empty(boxes);

            form.SetAddressText("@bob");
            Key(form, Keys.Shift | Keys.Enter);
            // The address was typed as @bob and is sent as to=bob, so the @ is dropped.
            standIn.WaitForLog("POST api.twitter.com /1/direct_messages/new.json -> 200 [alice] to=bob text=\"see you there\"");
            ServiceStandIn.PumpUntil(() => form.IsDisposed);
            // Exactly one box appears, the send confirmation, and the timer's first button
            // confirms it.
            Assert.Equal(new[] { MessageResource.EditForm_MSG_DMSendConfirmTitle }, boxes);
        }

        [Fact]
        public void AHiddenDraftComesBackInTheNextWindow()
        {
            EditForm form = Open(main);
            form.SetText("half a thought");
            form.PasteImage(new Bitmap(20, 10));
            form.Location = new Point(120, 140);
            // Alt+F4 disposes the window, yet its text, picture and position come back in the next
            // one.
            Key(form, Keys.Alt | Keys.F4);
            Assert.True(form.IsDisposed);

            EditForm next = Open(main);
            Assert.NotSame(form, next);
            Assert.Equal("half a thought", next.GetText());
            Assert.True(next.PictureSelected);
            Assert.Equal(new Point(120, 140), next.Location);
            // While a window is visible, the menu returns that same window instead of making
            // another.
            Assert.Same(next, Open(main));
        }

        [Fact]
        public void AtAndHashSuggestionsListFriendsAndSavedHashtags()
        {
            Friends.Add("bob", "Bob");
            Friends.Add("bobby", "Bobby");
            Friends.Add("carol", "Carol");
            // #al should match alverio and Alps regardless of case, but not beta.
            Settings.Default.Hashtags = new StringCollection { "alverio", "beta", "Alps" };
            EditForm form = Open(main);
            CustomTextBox box = Box(form, "editTextBox");
            box.Focus();
            // The input method is on, and not composing.
            box.ImeMode = ImeMode.On;

            // @BO matches bob and bobby regardless of case, but not carol, in the order they were
            // added.
            form.InsertString("hi @BO");
            KeyUp(box);
            Assert.True(form.AutoCompForm.Visible);
            Assert.Equal(new[] { "bob", "bobby" }, form.AutoCompForm.Controls[0].Controls.Cast<FriendControl>().Select(row => row.ScreenName));
            // Down in the box is handled and moves into the list; a second Down selects bobby, and
            // Return replaces BO with it.
            Assert.True(Key(box, Keys.Down));
            Key(form.AutoCompForm, Keys.Down);
            Key(form.AutoCompForm, Keys.Return);
            Assert.Equal("hi @bobby", form.GetText());

            form.InsertString(" #al");
            KeyUp(box);
            // Showing the hashtag list hides the friends list.
            Assert.False(form.AutoCompForm.Visible);
            Assert.Equal(new[] { "alverio", "Alps" }, form.AutoCompHashtagForm.Controls[0].Controls.Cast<HashtagControl>().Select(row => row.Hashtag));
            // A single Down and then Return takes the first row, alverio.
            Assert.True(Key(box, Keys.Down));
            Key(form.AutoCompHashtagForm, Keys.Return);
            Assert.Equal("hi @bobby #alverio", form.GetText());
        }

        [Fact]
        public void AtSuggestionsListAgainAfterTheWindowThatShowedThemClosed()
        {
            Friends.Add("bob", "Bob");
            EditForm form = Open(main);
            form.InsertString("@b");
            KeyUp(Box(form, "editTextBox"));
            Assert.True(form.AutoCompForm.Visible);
            // The first window is sent with its suggestion list still open. The second window then
            // checks that suggestions still work.
            Key(form, Keys.Shift | Keys.Enter);
            ServiceStandIn.PumpUntil(() => form.IsDisposed);

            EditForm next = Open(main);
            CustomTextBox box = Box(next, "editTextBox");
            box.Focus();
            next.InsertString("@b");
            KeyUp(box);
            Assert.True(Key(box, Keys.Down));
            Key(next.AutoCompForm, Keys.Return);
            Assert.Equal("@bob", next.GetText());
        }

        [Fact]
        public void CtrlHKeepsTheWindowOpaqueAndGoesNoFurther()
        {
            EditForm form = Open(main);
            Assert.True(Key(Box(form, "editTextBox"), Keys.Control | Keys.H));
            Assert.True(form.Hakkiri);
        }

        [Fact]
        public void AShortLinkUnderTheMouseIsExpanded()
        {
            string shortUrl = new BitlyApi().Shorten("http://example.com/a/long/page", AlverioMainForm.Proxy);
            Assert.StartsWith("http://bit.ly/", shortUrl);
            EditForm form = Open(main);
            form.SetText("see " + shortUrl);
            CustomTextBox box = Box(form, "editTextBox");
            // "see " is four characters, so index 8 falls inside the short link. The offset of 2
            // puts the pointer inside that glyph rather than on its edge.
            Point point = box.GetPositionFromCharIndex(8);
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.None, 0, point.X + 2, point.Y + 2, 0) });
            ExpandUrlForm popup = Application.OpenForms.OfType<ExpandUrlForm>().Single(f => f.Visible);
            Assert.Equal("http://example.com/a/long/page", popup.Controls[0].Text);
        }

        [Fact]
        public void WithTwoAccountsTheWindowNamesTheAccountAndCtrlNSwitchesIt()
        {
            Authorize("bob", "bobpw");
            EditForm form = Open(main);
            Label account = (Label)form.Controls["usernameLabel"];
            // With two accounts authorized, the window starts on bob, the last one authorized.
            Assert.Equal("bob", account.Text);
            // Ctrl+N switches the window to the other account, and the post is then logged under
            // alice.
            Key(form, Keys.Control | Keys.N);
            Assert.Equal("alice", account.Text);
            form.SetText("from alice");
            Key(form, Keys.Shift | Keys.Enter);
            standIn.WaitForLog("update.json -> 200 [alice] status=\"from alice\"");
        }
    }
}

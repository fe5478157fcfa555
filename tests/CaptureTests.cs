/*
 * Opens the screen-capture overlay from the main window's menu, marks a region by calling the
 * overlay's and its rectangle's protected mouse handlers, then clicks a button on the overlay's
 * toolbar form. The tweet path checks that the region reaches a compose window and is posted with
 * the tweet. The copy path checks that the region lands on the clipboard and that no compose
 * window opens. Each test gets a fresh main window, shown after the settings are pointed at
 * ServiceStandIn and alice's credentials are authorized, and closed in Dispose.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlveRio.Properties;
using Xunit;

namespace AlveRio.Tests
{
    /// <summary>
    /// The capture overlay as the main window's menu opens it, the stand-in answering.
    /// </summary>
    [Collection("service")]
    public class CaptureTests : IDisposable
    {
        private ServiceStandIn standIn;
        private AlverioMainForm main;

        public CaptureTests(ServiceStandIn standIn)
        {
            this.standIn = standIn;
            standIn.UseInSettings();
            // With mention and direct-message fetching off, no reply windows open, so the single
            // visible EditForm the tweet test looks up is the capture's.
            Settings.Default.GetMensionsEnable = false;
            Settings.Default.GetDirectMessageEnable = false;
            TwitterTests.Authorize("alice", "alicepw");
            main = new AlverioMainForm();
            main.Show();
        }

        public void Dispose()
        {
            main.Close();
        }

        /// <summary>
        /// Calls the protected handler by reflection with a one-click left-button event, so no real
        /// pointer or focus is needed.
        /// </summary>
        private static void Mouse(Control control, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Opens the overlay from the menu, drags a 120x80 rectangle (by way of a point up and left
        /// of the start), drags its right edge 20 further and clicks a toolbar button.
        /// </summary>
        private CaptureForm Capture(string button, out Rectangle marked)
        {
            ComposeTests.ClickMenu(main, "Screen capture");
            // Lets the menu's handler show the overlay before it is looked up; Single throws if
            // none or more than one is open.
            Application.DoEvents();
            CaptureForm capture = Application.OpenForms.OfType<CaptureForm>().Single();
            // The press at 100,100 anchors the rectangle, and the detour through 60,60 must not
            // move that anchor: releasing at 220,180 leaves a 120x80 rectangle at 100,100.
            Mouse(capture, "OnMouseDown", 100, 100);
            Mouse(capture, "OnMouseMove", 60, 60);
            Mouse(capture, "OnMouseMove", 220, 180);
            Mouse(capture, "OnMouseUp", 220, 180);
            // The rectangle's own events, in its coordinates.
            CaptureRectControl rect = capture.Controls.OfType<CaptureRectControl>().Single();
            // Column 119 is the last one of a 120-wide rectangle in its own coordinates, so the
            // pointer is on the right edge before the press; dragging to 139 widens it by 20 to
            // 140 while the left stays at 100.
            Mouse(rect, "OnMouseMove", 119, 40);
            Mouse(rect, "OnMouseDown", 119, 40);
            Mouse(rect, "OnMouseMove", 139, 40);
            Mouse(rect, "OnMouseUp", 139, 40);
            // Read before the button click, which may close the overlay.
            marked = rect.Bounds;
            Application.DoEvents();
            ((Button)capture.OwnedForms[0].Controls["flowLayoutPanel1"].Controls[button]).PerformClick();
            Application.DoEvents();
            return capture;
        }

        [Fact]
        public void ARegionCapturedForATweetIsPostedAsItsPicture()
        {
            Rectangle marked;
            Capture("tweetButton", out marked);
            EditForm form = main.OwnedForms.OfType<EditForm>().Single(f => f.Visible);
            // 140x80 is the rectangle after the edge drag, not the first 120x80.
            Assert.Equal("140x80", form.Controls.Find("size1Label", true)[0].Text);
            // The compose window has taken the bitmap out of the main window.
            Assert.Null(main.ClippedBitmap);
            form.SetText("my screen");
            ComposeTests.Key(form.Controls.Find("editTextBox", true)[0], Keys.Shift | Keys.Return);
            standIn.WaitForLog("update_with_media.json -> 200 [alice] status=\"my screen http://pic.twitter.com/", "media=");
        }

        [Fact]
        public void CopyPutsTheRegionOnTheClipboard()
        {
            // Cleared first, so ContainsImage proves that the copy put the image there.
            Clipboard.Clear();
            Rectangle marked;
            CaptureForm capture = Capture("copyButton", out marked);
            Assert.True(Clipboard.ContainsImage());
            Assert.Equal(new Rectangle(100, 100, 140, 80), marked);
            Assert.Equal(MessageResource.ScreenCapture_MSG_Copied, capture.OwnedForms[0].Controls["messageLabel"].Text);
            capture.Close();
            // Copying opens no compose window, even after the overlay closes.
            Assert.Empty(main.OwnedForms.OfType<EditForm>().Where(f => f.Visible));
        }
    }
}

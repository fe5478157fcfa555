using System;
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

        private static void Mouse(Control control, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Opens the overlay from the menu, drags a 120x80 rectangle and clicks a toolbar button.
        /// </summary>
        private CaptureForm Capture(string button)
        {
            ComposeTests.ClickMenu(main, "Screen capture");
            Application.DoEvents();
            CaptureForm capture = Application.OpenForms.OfType<CaptureForm>().Single();
            Mouse(capture, "OnMouseDown", 100, 100);
            Mouse(capture, "OnMouseMove", 220, 180);
            Mouse(capture, "OnMouseUp", 220, 180);
            Application.DoEvents();
            ((Button)capture.OwnedForms[0].Controls["flowLayoutPanel1"].Controls[button]).PerformClick();
            Application.DoEvents();
            return capture;
        }

        [Fact]
        public void ARegionCapturedForATweetIsPostedAsItsPicture()
        {
            Capture("tweetButton");
            EditForm form = main.OwnedForms.OfType<EditForm>().Single(f => f.Visible);
            Assert.Equal("120x80", form.Controls.Find("size1Label", true)[0].Text);
            Assert.Null(main.ClippedBitmap);
            form.SetText("my screen");
            ComposeTests.Key(form.Controls.Find("editTextBox", true)[0], Keys.Shift | Keys.Return);
            standIn.WaitForLog("update_with_media.json -> 200 [alice] status=\"my screen http://pic.twitter.com/", "media=");
        }

        [Fact]
        public void CopyPutsTheRegionOnTheClipboard()
        {
            Clipboard.Clear();
            CaptureForm capture = Capture("copyButton");
            Assert.True(Clipboard.ContainsImage());
            Assert.Equal(MessageResource.ScreenCapture_MSG_Copied, capture.OwnedForms[0].Controls["messageLabel"].Text);
            capture.Close();
            Assert.Empty(main.OwnedForms.OfType<EditForm>().Where(f => f.Visible));
        }
    }
}

using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AlveRio.Properties;
using Xunit;

namespace AlveRio.Tests
{
    /// <summary>
    /// A link copied to the clipboard while the main window runs, going to the compose window it
    /// opened, the stand-in shortening it and serving its page.
    /// </summary>
    [Collection("service")]
    public class UrlDetectionTests : IDisposable
    {
        private AlverioMainForm main;
        private System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Name of the confirm dialog's button to click; asked counts the dialogs clicked so far,
        /// so a test can wait for an answer that leaves the text unchanged.
        /// </summary>
        private string answer;
        private int asked;

        public UrlDetectionTests(ServiceStandIn standIn)
        {
            standIn.UseInSettings();
            ComposeTests.Authorize("alice", "alicepw");
            Settings.Default.UrlFindEnable = true;
            Settings.Default.UrlInsert = 1;
            // Answers the confirm dialog with the button named in answer.
            answerer.Interval = 100;
            answerer.Tick += (sender, e) =>
            {
                // ToList takes a copy first, since clicking a button can close its form and change
                // Application.OpenForms while it is being enumerated.
                foreach (UrlInsertConfirmForm box in Application.OpenForms.OfType<UrlInsertConfirmForm>().Where(f => f.Visible).ToList())
                {
                    asked++;
                    ((Button)box.Controls[answer]).PerformClick();
                }
            };
            answerer.Start();
            main = new AlverioMainForm();
            main.Show();
        }

        public void Dispose()
        {
            main.Close();
            answerer.Dispose();
        }

        /// <summary>
        /// Copies the link and returns the short link the stand-in gives it.
        /// </summary>
        private static string Copy(string url)
        {
            Clipboard.SetText(url);
            return new BitlyApi().Shorten(url, AlverioMainForm.Proxy);
        }

        /// <summary>
        /// Keeps the UI thread handling messages for a fixed time, so that timers and clipboard
        /// handling can run.
        /// </summary>
        private static void Pump(int milliseconds)
        {
            DateTime limit = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < limit)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void InsertPutsTheShortLinkAtTheCaretOnce()
        {
            EditForm form = ComposeTests.Open(main);
            form.SetText(" is new");
            string shortUrl = Copy("http://example.com/insert");
            ServiceStandIn.PumpUntil(() => form.GetText() != " is new");
            // Pumps a while longer after the first change, so that a second insertion of the same
            // link would show up and fail the equality check.
            Pump(1500);
            Assert.Equal(shortUrl + " is new", form.GetText());
        }

        [Fact]
        public void ConfirmAsksAndInsertsUpdatesOrSkipsAsAnswered()
        {
            Settings.Default.UrlInsert = 3;
            EditForm form = ComposeTests.Open(main);
            form.SetText(" ok");
            answer = "insertButton";
            string first = Copy("http://example.com/first");
            // With the insert answer, the short link goes in front of the text already in the
            // form.
            ServiceStandIn.PumpUntil(() => form.GetText() != " ok");
            Assert.Equal(first + " ok", form.GetText());

            answer = "updateButton";
            string second = Copy("http://example.com/second");
            // The update answer replaces the link inserted before, so the form ends with the
            // second link and " ok" only.
            ServiceStandIn.PumpUntil(() => asked == 2);
            Assert.Equal(second + " ok", form.GetText());

            answer = "noInsertButton";
            Copy("http://example.com/third");
            // Waits on the answer count, because skipping leaves the text as it was.
            ServiceStandIn.PumpUntil(() => asked == 3);
            Assert.Equal(second + " ok", form.GetText());
        }

        [Fact]
        public void WithTitleThePageTitleComesBeforeTheLink()
        {
            Settings.Default.UrlInsertWithTitle = true;
            EditForm form = ComposeTests.Open(main);
            string shortUrl = Copy("https://example.org/news");
            ServiceStandIn.PumpUntil(() => form.GetText() != "");
            Assert.Equal("Page at example.org/news " + shortUrl, form.GetText());
        }

        /// <summary>
        /// Puts a file on the clipboard as another program, xclip, which offers it as any format
        /// asked for.
        /// </summary>
        private static void CopyElsewhere(string type, string file)
        {
            using (Process xclip = Process.Start("xclip", "-selection clipboard -t " + type + " -i " + file))
            {
                xclip.WaitForExit();
            }
            // Gives the program time to see each clipboard change before the next one is made.
            Pump(1500);
        }

        /// <summary>
        /// Mono fails to read another program's picture, and, once this program has copied text,
        /// another program's text too: the program goes on and inserts the next link.
        /// </summary>
        [Fact]
        public void ALinkCopiedElsewhereAfterAPictureIsInserted()
        {
            EditForm form = ComposeTests.Open(main);
            Clipboard.SetText("own text");
            string picture = Path.GetTempFileName();
            using (Bitmap bitmap = new Bitmap(8, 8))
            {
                bitmap.Save(picture, ImageFormat.Png);
            }
            CopyElsewhere("image/png", picture);
            string link = Path.GetTempFileName();
            File.WriteAllText(link, "http://example.com/elsewhere");
            CopyElsewhere("UTF8_STRING", link);
            ServiceStandIn.PumpUntil(() => form.GetText() != "");
            // Only the prefix is checked, since this test never asks for the short link itself.
            Assert.StartsWith("http://bit.ly/", form.GetText());
        }

        [Fact]
        public void WithDetectionOffNothingIsInserted()
        {
            Settings.Default.UrlFindEnable = false;
            EditForm form = ComposeTests.Open(main);
            Copy("http://example.net/off");
            // There is no change to wait for, so it pumps for a fixed time before checking that
            // the form is still empty.
            Pump(1500);
            Assert.Equal("", form.GetText());
        }
    }
}

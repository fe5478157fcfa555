/*
 * Tests that need no ServiceStandIn: the main window starting and exiting, the proxy it builds
 * from the settings, loading a custom skin and falling back from a bad one, StreamStatusList's
 * size limit, and UrlMatchTool.UrlEncode. The assembly attribute below runs all test classes one
 * at a time, because they share Settings.Default, Friends and other static state. Every test
 * starts and ends with the settings reset, and an access token for alice is stored directly, with
 * no network call.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlveRio;
using AlveRio.Properties;
using AlveRioSkinLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlveRio.Tests
{
    public class StartTests : IDisposable
    {
        public StartTests()
        {
            ServiceStandIn.Reset(Settings.Default);
            // The test host has no entry assembly, where the bundled skin is looked for.
            Settings.Default.UseStaticSkin = false;
            // With no account the main window asks for one at start.
            AccessTokenManager.AddAccessToken("alice", "token", "secret");
        }

        public void Dispose()
        {
            ServiceStandIn.Reset(Settings.Default);
        }

        [Fact]
        public void MainWindowStartsWithTheProxyOfTheSettingsAndExitCloses()
        {
            AlverioMainForm form = new AlverioMainForm();
            form.Show();
            Application.DoEvents();
            Assert.True(form.Visible);
            Assert.Equal(MessageResource.AlveRioMainForm_Appname, form.Text);
            // After the reset, this start builds no proxy.
            Assert.Null(AlverioMainForm.Proxy);

            ToolStripMenuItem menu = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
            // The last item of the first menu exits, which disposes the window.
            menu.DropDownItems[menu.DropDownItems.Count - 1].PerformClick();
            Application.DoEvents();
            Assert.True(form.IsDisposed);

            Settings.Default.CosoCommunicationEnable = true;
            Settings.Default.LocalProxyPort = 8123;
            // Only constructing the window, not showing it, already sets the proxy from the
            // local-proxy settings: port 8123 on 127.0.0.1.
            using (new AlverioMainForm())
            {
                Assert.Equal(new Uri("http://127.0.0.1:8123/"), AlverioMainForm.Proxy.Address);
            }
        }

        [Fact]
        public void CustomSkinIsLoadedAtStartAndABadOneIsTurnedOff()
        {
            string path = Path.GetTempFileName();
            AlveRioSkinInfo info = new AlveRioSkinInfo();
            info.TickerStringColor = Color.FromArgb(255, 1, 2, 3);
            info.TickerBackColor = Color.Red;
            Assert.True(info.SaveSkinFile(path));

            Settings.Default.UseCustomSkin = true;
            Settings.Default.CustomSkinFilepath = path;
            using (new AlverioMainForm())
            {
                Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), AlveRioSkin.TickerStringColor.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), AlveRioSkin.TickerBackColor.ToArgb());
                Assert.True(Settings.Default.UseCustomSkin);
            }

            // Four bytes that are no skin file make Load turn the custom skin off and fall back to
            // the system control colour.
            File.WriteAllBytes(path, new byte[] { 7, 1, 2, 3 });
            AlveRioSkin.Load();
            Assert.False(Settings.Default.UseCustomSkin);
            Assert.Equal(SystemColors.Control.ToArgb(), AlveRioSkin.TickerBackColor.ToArgb());

            File.Delete(path);
            // A missing file also turns the custom skin off.
            Settings.Default.UseCustomSkin = true;
            AlveRioSkin.Load();
            Assert.False(Settings.Default.UseCustomSkin);
        }

        [Fact]
        public void StreamStatusListKeepsItsMaximum()
        {
            // The list holds at most 2. After adding a, b and c at the front, a drops off the end,
            // leaving c, b. Adding a at the tail then drops c from the front, leaving b, a.
            StreamStatusList list = new StreamStatusList(2);
            StreamStatus a = new StreamStatus(), b = new StreamStatus(), c = new StreamStatus();
            list.AddFirst(a);
            list.AddFirst(b);
            list.AddFirst(c);
            Assert.Equal(new[] { c, b }, list.GetList());
            list.AddTail(a);
            Assert.Equal(new[] { b, a }, list.GetList());
        }

        [Fact]
        public void UrlEncodeEncodesEachKanaAndKanjiRun()
        {
            // Each run of non-ASCII characters is encoded as lowercase UTF-8 hex escapes, while
            // the space and the x are left as they are.
            Assert.Equal("%e3%81%82 x %e3%81%82%e3%81%84", UrlMatchTool.UrlEncode("あ x あい"));
        }
    }
}

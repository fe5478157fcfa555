/*
 * Tests the Otositter add-on in three ways: its settings dialog saving edits, the main window
 * posting the start and end messages with a time stamp, and Config.PickMessage choosing a message
 * by time of day. OtoSettings is reset both before and after each test, so enabled messages cannot
 * leak into the main windows that other classes start.
 */
using System;
using System.Windows.Forms;
using AlveRio.Properties;
using Otositter;
using Xunit;

namespace AlveRio.Tests
{
    [Collection("service")]
    public class OtositterTests : IDisposable
    {
        private ServiceStandIn standIn;

        public OtositterTests(ServiceStandIn standIn)
        {
            this.standIn = standIn;
            standIn.UseInSettings();
            ServiceStandIn.Reset(OtoSettings.Default);
        }

        public void Dispose()
        {
            ServiceStandIn.Reset(OtoSettings.Default);
        }

        [Fact]
        public void TheDialogsEditsAreSaved()
        {
            using (OtoConfigForm form = new OtoConfigForm())
            {
                form.Show();
                TabControl tabs = (TabControl)form.Controls[0];
                OtoConfControl end = (OtoConfControl)tabs.TabPages[Config.TYPE_END].Controls[0];
                end.TweetEnable = true;
                end.Message1 = "good night";
                ((Button)form.Controls[1]).PerformClick();
            }
            OtoSettings.Default.Reload();
            Assert.True(OtoSettings.Default.EndEnable);
            Assert.Equal("good night", OtoSettings.Default.EndMessage);
            // Only the end tab was edited, so the start message stays off.
            Assert.False(OtoSettings.Default.StartEnable);
        }

        [Fact]
        public void StartAndExitPostTheirMessagesWithTheTimeStamp()
        {
            TwitterTests.Authorize("carol", "carolpw");
            Settings.Default.OtositterEnable = true;
            OtoSettings.Default.StartEnable = true;
            OtoSettings.Default.StartMessage = "good morning";
            OtoSettings.Default.EndEnable = true;
            OtoSettings.Default.EndMessage = "good night";

            AlverioMainForm main = new AlverioMainForm();
            main.Show();
            string line = standIn.WaitForLog("/1/statuses/update.json -> 200 [carol]", "good morning ");
            // The stamp is a date and time with seconds, directly followed by the closing quote,
            // so it ends the status.
            Assert.Matches("good morning \\d{4}/\\d\\d/\\d\\d \\d\\d:\\d\\d:\\d\\d\"", line);
            // Closing the main window posts the end message.
            main.Close();
            standIn.WaitForLog("/1/statuses/update.json -> 200 [carol]", "good night ");
        }

        [Fact]
        public void AMessageOutsideItsTimeWindowIsNotPicked()
        {
            Config conf = new Config(Config.TYPE_START);
            conf.Enabled = true;
            conf.Message = "morning";
            conf.TimeSelect1Enable = true;
            // These bounds carry a different date from the times passed to PickMessage, so only
            // the time of day decides. 07:30 falls between 06:00 and 10:00 and picks "morning",
            // while 12:00 falls outside and gives null until Message2Enable turns on the fallback.
            conf.FromTime1 = new DateTime(2000, 1, 1, 6, 0, 0);
            conf.ToTime1 = new DateTime(2000, 1, 1, 10, 0, 0);
            conf.Message2 = "any time";
            Assert.Equal("morning", conf.PickMessage(new DateTime(2026, 5, 1, 7, 30, 0)));
            Assert.Null(conf.PickMessage(new DateTime(2026, 5, 1, 12, 0, 0)));

            conf.Message2Enable = true;
            Assert.Equal("any time", conf.PickMessage(new DateTime(2026, 5, 1, 12, 0, 0)));
            conf.Enabled = false;
            // A disabled config picks nothing, even inside its time window.
            Assert.Null(conf.PickMessage(new DateTime(2026, 5, 1, 7, 30, 0)));
        }
    }
}

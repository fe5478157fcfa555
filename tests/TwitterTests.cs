/*
 * Checks the client side against ServiceStandIn: authorization through AuthenticationForm, the
 * account store in AccessTokenManager, request signing, friend paging, posts with and without
 * pictures, direct messages and OAuth percent-encoding. Authorize is internal because TickerTests
 * uses it to pick the account that a ticker or post runs as. Several tests call
 * Settings.Default.Reload before checking the store, so their values are read back from saved
 * settings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlveRio.Properties;
using Newtonsoft.Json.Linq;
using OAuthAccess;
using Xunit;

namespace AlveRio.Tests
{
    [Collection("service")]
    public class TwitterTests
    {
        private ServiceStandIn standIn;

        public TwitterTests(ServiceStandIn standIn)
        {
            this.standIn = standIn;
            // This runs before each test and points the settings at standIn.
            standIn.UseInSettings();
        }

        /// <summary>
        /// Authorizes through AuthenticationForm, as the main window's menu opens it.
        /// </summary>
        internal static string Authorize(string account, string password)
        {
            using (AuthenticationForm form = new AuthenticationForm())
            {
                // The form is shown so its controls exist and can be clicked; the using block
                // disposes it once the message has arrived.
                form.Show();
                // The string indexer looks only at direct children, so these controls must sit
                // directly on the form.
                Label message = (Label)form.Controls["messageLabel"];
                form.Controls["accountTextBox"].Text = account;
                form.Controls["passwordTextBox"].Text = password;
                ((Button)form.Controls["authButton"]).PerformClick();
                // Authorization counts as finished once messageLabel has any text. Callers compare
                // that text with the MessageResource success or error message.
                ServiceStandIn.PumpUntil(() => message.Text.Length > 0);
                return message.Text;
            }
        }

        [Fact]
        public void NameAndPasswordAuthorizeAndStoreTheAccount()
        {
            Assert.Equal(MessageResource.AuthenticationForm_MSG_ERROR, Authorize("alice", "wrong"));
            // A wrong password gives the error message and leaves the store with no account.
            Assert.Equal(0, AccessTokenManager.Count);

            Assert.Equal(MessageResource.AuthenticationForm_MSG_SUCCESS, Authorize("alice", "alicepw"));
            string token, name;
            Assert.True(AccessTokenManager.GetSelectedAccount(out token, out name));
            Assert.Equal("alice", name);
            // Reload replaces the in-memory setting values with the saved ones before the count is
            // checked.
            Settings.Default.Reload();
            Assert.Equal(1, AccessTokenManager.Count);
        }

        [Fact]
        public void SwitchingAccountsRaisesAccountChangedAndPersists()
        {
            Authorize("alice", "alicepw");
            Authorize("bob", "bobpw");
            int raised = 0;
            AccessTokenManager.AccountChangedEventHandler handler = () => raised++;
            AccessTokenManager.AccountChanged += handler;
            // bob was authorized last and is selected, so one SelectNextAccessToken moves the
            // selection to alice and raises AccountChanged exactly once.
            AccessTokenManager.SelectNextAccessToken();
            // The handler is removed straight away, so the static event stops referencing it.
            AccessTokenManager.AccountChanged -= handler;

            Settings.Default.Reload();
            string token, name;
            AccessTokenManager.GetSelectedAccount(out token, out name);
            Assert.Equal("alice", name);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void ARequestSignedWithTheWrongSecretIsRefused()
        {
            Authorize("alice", "alicepw");
            string token, name;
            AccessTokenManager.GetSelectedAccount(out token, out name);
            // alice is added again with the same token but another secret, so the next request is
            // signed with the wrong secret.
            AccessTokenManager.AddAccessToken("alice", token, "wrongsecret");

            int result = -1;
            new Twitter().GetMensions(5, AlverioMainForm.Proxy, (ret, obj) => result = ret);
            // The failure result 1 is already set when GetMensions returns; the standIn log shows
            // the 401.
            Assert.Equal(1, result);
            standIn.WaitForLog("/1/statuses/mentions.json", "401");
        }

        [Fact]
        public void FriendsPagesFollowTheCursorToZero()
        {
            Authorize("alice", "alicepw");
            List<string> friends = new List<string>();
            // A cursor of -1 asks for the first page. GetFriends returns the next cursor, and the
            // loop stops when it is 0.
            long cursor = -1;
            do
            {
                cursor = new Twitter().GetFriends(cursor, AlverioMainForm.Proxy, (ret, obj) =>
                {
                    foreach (JToken user in obj["users"]) friends.Add((string)user["screen_name"]);
                });
            } while (cursor > 0);
            Assert.Equal(new[] { "bob", "carol" }, friends);
        }

        [Fact]
        public void PostsAndDirectMessagesReachTheirReaders()
        {
            Authorize("bob", "bobpw");
            using (Form owner = new Form())
            {
                owner.Show();
                int result = -1;
                UpdateStatusResponse response = null;
                new Twitter().UpdateStatus(owner, "@alice lunch?", "", AlverioMainForm.Proxy, (ret, res) => result = ret);
                // With an owner form the results arrive through the message loop, so every call
                // here is followed by PumpUntil.
                ServiceStandIn.PumpUntil(() => result == 0);

                result = -1;
                using (Bitmap picture = new Bitmap(8, 8))
                {
                    // In this overload, the value 2 gives a TwitPicUrl, and the mention check
                    // below shows that URL appended to the text. The value 1 is logged as
                    // update_with_media.json.
                    new Twitter().UpdateStatus(owner, "@alice a picture", "", null, picture, AlverioMainForm.Proxy, 2,
                        (ret, res) => { result = ret; response = res; });
                    ServiceStandIn.PumpUntil(() => result >= 0);
                    Assert.Equal(0, result);
                    Assert.StartsWith("http://twitpic.com/", response.TwitPicUrl);

                    result = -1;
                    new Twitter().UpdateStatus(owner, "@alice to the service", "", null, picture, AlverioMainForm.Proxy, 1, (ret, res) => result = ret);
                    ServiceStandIn.PumpUntil(() => result >= 0);
                    Assert.Equal(0, result);
                    standIn.WaitForLog("update_with_media.json -> 200 [bob]");
                }

                result = -1;
                string to = null;
                new Twitter().DirectMessagesNew(owner, "alice", "see you", AlverioMainForm.Proxy, (ret, user, res) => { result = ret; to = user; });
                ServiceStandIn.PumpUntil(() => result >= 0);
                Assert.Equal(0, result);
                Assert.Equal("alice", to);

                result = -1;
                new Twitter().DirectMessagesNew(owner, "carol", "carol follows nobody", AlverioMainForm.Proxy, (ret, user, res) => result = ret);
                ServiceStandIn.PumpUntil(() => result >= 0);
                // bob's message to carol fails with 1.
                Assert.Equal(1, result);

                result = -1;
                new Twitter().UpdateStatus(owner, new string('x', 141), "", AlverioMainForm.Proxy, (ret, res) => result = ret);
                ServiceStandIn.PumpUntil(() => result >= 0);
                // A 141-character text gives the result 10, which differs from the failure code 1
                // returned in the other cases here.
                Assert.Equal(10, result);
            }

            Authorize("alice", "alicepw");
            JArray mentions = null, messages = null;
            // No pumping follows these calls, so without an owner their callbacks have run by the
            // time they return.
            new Twitter().GetMensions(20, AlverioMainForm.Proxy, (ret, obj) => mentions = obj);
            new Twitter().GetDirectMessages(20, AlverioMainForm.Proxy, (ret, obj) => messages = obj);
            // Mentions come newest first. Substring(0, 21) keeps exactly "@alice to the service",
            // so anything after it is ignored.
            Assert.Equal("@alice to the service", ((string)mentions[0]["text"]).Substring(0, 21));
            Assert.StartsWith("@alice a picture http://twitpic.com/", (string)mentions[1]["text"]);
            Assert.Equal("@alice lunch?", (string)mentions[2]["text"]);
            Assert.Equal("see you", (string)messages[0]["text"]);
        }

        [Fact]
        public void ParametersAreSignedInOrdinalOrder()
        {
            Authorize("alice", "alicepw");
            // Ordinal order puts "Trim" before "count" and the oauth_ parameters; a culture's, after.
            OAuthResponse response = new OAuthRequest(Twitter.REALM, "http://api.twitter.com/1/statuses/mentions.json", HttpMethodType.Get, Twitter.Consumer,
                AccessTokenManager.GetSelectedAccessToken(), null, new[] { new Parameter { Key = "count", Value = "5" }, new Parameter { Key = "Trim", Value = "1" } })
                .GetResponse(AlverioMainForm.Proxy);
            // Success shows the service accepted the signature computed over this parameter order.
            Assert.True(response.IsSuccess);
        }

        [Fact]
        public void OAuthPercentEncodeKeepsOnlyTheUnreservedCharacters()
        {
            // Only letters, digits and - . _ ~ pass through unchanged. Every other character,
            // including ! * ' ( ), becomes % with two uppercase hex digits.
            Assert.Equal("AZaz09-._~", "AZaz09-._~".OAuthPercentEncode());
            Assert.Equal("%20%21%2A%27%28%29%3B%3A%40%26%3D%2B%24%2C%2F%3F%25%23%5B%5D", " !*'();:@&=+$,/?%#[]".OAuthPercentEncode());
            // Non-ASCII text is encoded from its UTF-8 bytes, so ü becomes %C3%BC.
            Assert.Equal("%C3%BC%E3%81%82", "üあ".OAuthPercentEncode());
        }
    }
}

/*
 * Wraps the service's REST calls for posting statuses and direct messages, uploading pictures, and
 * fetching mentions, direct messages, friends and configuration. Posting methods read the picture
 * and the selected account's token first. They then hand a work delegate to RunFor, which either
 * blocks or uses the thread pool and marshals the returned callback. CheckRequest screens input
 * before anything is sent. Request builds a signed OAuth call from name and value pairs, ToResult
 * folds its reply into the shared result code, and GetJson adds parsing for the fetch calls.
 * Multipart and UploadToTwitPic serve the picture paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using OAuthAccess;

namespace AlveRio
{
    /// <summary>
    /// The calls to the service, each signed for the selected account. Where a Form is passed the
    /// call runs on a worker thread and its callback on the form's UI thread; otherwise the call
    /// blocks and the callback runs on the caller's thread. ret: 0 done, 1 failed, 2 no access
    /// token, 5 TwitPic failed, 9 picture too big, 10 text too long.
    /// </summary>
    public class Twitter
    {
        private const string CONSUMER_KEY = "YOUR_CONSUMER_KEY";
        private const string CONSUMER_SECRET = "YOUR_CONSUMER_SECRET";
        /// <summary>
        /// The TwitPic key travels inside each upload body; the consumer pair above feeds Consumer.
        /// </summary>
        private const string TWITPIC_API_KEY = "YOUR_TWITPIC_API_KEY";
        /// <summary>
        /// Public because the ticker stream signs its own requests with this realm.
        /// </summary>
        public const string REALM = "http://api.twitter.com/";
        public const string REQUEST_TOKEN_URL = "http://api.twitter.com/oauth/request_token";
        public const string AUTHORIZE_URL = "http://api.twitter.com/oauth/authorize?oauth_token=";
        private const string ACCESS_TOKEN_URL = "http://api.twitter.com/oauth/access_token";
        private const string UPDATE_URL = "http://api.twitter.com/1/statuses/update.json";
        private const string UPDATE_WITH_MEDIA_URL = "http://upload.twitter.com/1/statuses/update_with_media.json";
        private const string DIRECT_MESSAGES_NEW_URL = "http://api.twitter.com/1/direct_messages/new.json";
        private const string MENTIONS_URL = "http://api.twitter.com/1/statuses/mentions.json";
        private const string DIRECT_MESSAGES_URL = "http://api.twitter.com/1/direct_messages.json";
        private const string FRIENDS_URL = "http://api.twitter.com/1/statuses/friends.json";
        private const string HELP_CONFIGURATION_URL = "http://api.twitter.com/1/help/configuration.json";
        private const string VERIFY_CREDENTIALS_URL = "http://api.twitter.com/1/account/verify_credentials.json";
        private const string TWITPIC_UPLOAD_URL = "http://api.twitpic.com/2/upload.json";
        private const int MAX_LENGTH = 140;
        /// <summary>
        /// 3 MiB (3 × 1024 × 1024 bytes) applies to a picture sent with the status to the service,
        /// and 5 MiB to a picture sent to TwitPic; CheckRequest receives the one that matches the
        /// destination.
        /// </summary>
        private const long MAX_TWITTER_PICTURE_SIZE = 3145728;
        private const long MAX_TWITPIC_PICTURE_SIZE = 5242880;

        /// <summary>
        /// One shared consumer; TimelineStream also signs its stream requests with it.
        /// </summary>
        public static readonly Consumer Consumer = new Consumer(CONSUMER_KEY, CONSUMER_SECRET);

        public delegate void GetAccessTokenCallback(int ret);
        public delegate void UpdateStatusCallback(int ret, UpdateStatusResponse res);
        public delegate void DirectMessagesNewCallback(int ret, string user, UpdateStatusResponse res);
        public delegate void JArrayCallback(int ret, JArray obj);
        public delegate void JObjectCallback(int ret, JObject obj);
        public delegate void HelpConfigurationCallback(int ret, HelpConfigurationResponse res);

        /// <summary>
        /// The time appended to automatic posts, so that the same message is not refused as a
        /// duplicate. Always 19 characters.
        /// </summary>
        public static string GetTimeStamp()
        {
            // The invariant culture keeps '/' and ':' as separators whatever the user's locale,
            // since a custom format otherwise substitutes the local separators. The width is
            // 4+1+2+1+2+1+2+1+2+1+2, which makes 19 characters.
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public void GetAccessTokenByXAuth(Form owner, string account, string password, WebProxy proxy, GetAccessTokenCallback callback)
        {
            RunFor(owner, delegate
            {
                try
                {
                    // The blocking xAuth exchange runs inside the work delegate, so when an owner
                    // is given it stays off the UI thread.
                    var token = (TwitterAccessToken)OAuthAuthorizationService.GetTwitterAccessTokenByXAuth(
                        Consumer, ACCESS_TOKEN_URL, REALM, account, password, proxy).Token;
                    return delegate
                    {
                        // The token is stored only inside the returned callback. With an owner it
                        // is therefore added on the UI thread, and only after a successful
                        // exchange; any exception leaves the store unchanged and reports 1.
                        AccessTokenManager.AddAccessToken(token.ScreenName, token.Token, token.TokenSecret);
                        callback(0);
                    };
                }
                catch (Exception)
                {
                    return delegate { callback(1); };
                }
            });
        }

        public void UpdateStatus(Form owner, string status, string inReplyToId, WebProxy proxy, UpdateStatusCallback callback)
        {
            // No picture and mode 1: CheckRequest skips the size test because media is null, and
            // the plain update path is taken.
            UpdateStatus(owner, status, inReplyToId, null, null, proxy, 1, callback);
        }

        /// <summary>
        /// With a picture (a file, else a bitmap) the status goes with it to the service when
        /// uploadPictureToTwitter is 1, else the picture goes to TwitPic and its URL is added to the
        /// status.
        /// </summary>
        public void UpdateStatus(Form owner, string status, string inReplyToId, string picturePath, Bitmap picture, WebProxy proxy, int uploadPictureToTwitter, UpdateStatusCallback callback)
        {
            // The picture and token are read on the calling thread before the work starts. A file
            // read error is therefore thrown to the caller, and a later change of the selected
            // account does not affect this post.
            byte[] media = ReadPicture(picturePath, picture);
            AccessToken token = AccessTokenManager.GetSelectedAccessToken();
            RunFor(owner, delegate
            {
                string twitpicUrl = null;
                int ret = CheckRequest(token, status, media, uploadPictureToTwitter == 1 ? MAX_TWITTER_PICTURE_SIZE : MAX_TWITPIC_PICTURE_SIZE);
                if (ret == 0 && media != null && uploadPictureToTwitter == 1)
                {
                    // Multipart leaves out the reply id when it is null or empty, so a post that
                    // is not a reply sends only status and media[].
                    ret = ToResult(new OAuthRequest(REALM, UPDATE_WITH_MEDIA_URL, HttpMethodType.Post, Consumer, token, null, null)
                        .GetResponse(proxy, MULTIPART_CONTENT_TYPE, Multipart("status", status, "in_reply_to_status_id", inReplyToId, "media[]", media), null));
                }
                else if (ret == 0)
                {
                    if (media != null)
                    {
                        // The URL is appended after a space. When the upload fails, ret is nonzero
                        // and the changed text is never sent.
                        ret = UploadToTwitPic(token, status, media, proxy, out twitpicUrl);
                        status = status + " " + twitpicUrl;
                    }
                    if (ret == 0)
                    {
                        ret = ToResult(Request(token, UPDATE_URL, HttpMethodType.Post, proxy, "status", status, "in_reply_to_status_id", inReplyToId));
                    }
                }
                // twitpicUrl is null unless the TwitPic path ran, so the response tells the caller
                // whether a picture link was added.
                return delegate { callback(ret, new UpdateStatusResponse(twitpicUrl)); };
            });
        }

        public void DirectMessagesNew(Form owner, string to, string text, WebProxy proxy, DirectMessagesNewCallback callback)
        {
            DirectMessagesNew(owner, to, text, null, null, proxy, callback);
        }

        /// <summary>
        /// A direct message carries no picture of its own: a picture goes to TwitPic and its URL is
        /// added to the text.
        /// </summary>
        public void DirectMessagesNew(Form owner, string to, string text, string picturePath, Bitmap picture, WebProxy proxy, DirectMessagesNewCallback callback)
        {
            byte[] media = ReadPicture(picturePath, picture);
            AccessToken token = AccessTokenManager.GetSelectedAccessToken();
            RunFor(owner, delegate
            {
                string twitpicUrl = null;
                // Always checked against the TwitPic limit, since TwitPic is the only way a
                // picture travels with a direct message.
                int ret = CheckRequest(token, text, media, MAX_TWITPIC_PICTURE_SIZE);
                if (ret == 0 && media != null)
                {
                    ret = UploadToTwitPic(token, text, media, proxy, out twitpicUrl);
                    text = text + " " + twitpicUrl;
                }
                if (ret == 0)
                {
                    ret = ToResult(Request(token, DIRECT_MESSAGES_NEW_URL, HttpMethodType.Post, proxy, "screen_name", to, "text", text));
                }
                // to is passed back so that the callback knows which recipient the result belongs
                // to.
                return delegate { callback(ret, to, new UpdateStatusResponse(twitpicUrl)); };
            });
        }

        public void GetMensions(int count, WebProxy proxy, JArrayCallback callback)
        {
            JToken result;
            // Blocks on the calling thread, and the callback runs there too. result is null on
            // failure, and the as-cast also gives null when the reply is not an array.
            int ret = GetJson(MENTIONS_URL, proxy, out result, "count", count.ToString());
            callback(ret, result as JArray);
        }

        public void GetDirectMessages(int count, WebProxy proxy, JArrayCallback callback)
        {
            JToken result;
            int ret = GetJson(DIRECT_MESSAGES_URL, proxy, out result, "count", count.ToString());
            callback(ret, result as JArray);
        }

        /// <summary>
        /// Gets one page of the selected account's friends, starting with cursor -1, and returns
        /// the next page's cursor: 0 after the last page or on failure.
        /// </summary>
        public long GetFriends(long cursor, WebProxy proxy, JObjectCallback callback)
        {
            JToken result;
            int ret = GetJson(FRIENDS_URL, proxy, out result, "cursor", cursor.ToString());
            JObject page = result as JObject;
            callback(ret, page);
            // The callback runs before the cursor is returned. A caller loops from -1 until 0
            // comes back: -1 fetches the first page, and that page's next_cursor is passed in
            // next. A failed page also returns 0, which ends the loop.
            return page == null ? 0 : (long)page["next_cursor"];
        }

        /// <summary>
        /// Runs on a worker thread, since it is called at start.
        /// </summary>
        public void HelpConfiguration(WebProxy proxy, HelpConfigurationCallback callback)
        {
            // Unlike RunFor, this also runs the callback on the pool thread, so a callback that
            // touches controls must marshal to the UI thread itself.
            ThreadPool.QueueUserWorkItem(delegate
            {
                JToken result;
                int ret = GetJson(HELP_CONFIGURATION_URL, proxy, out result);
                HelpConfigurationResponse res = null;
                // res stays null unless the call succeeded, so callbacks must check ret before
                // reading it.
                if (ret == 0)
                {
                    res = new HelpConfigurationResponse();
                    res.ShortUrlLength = (int)result["short_url_length"];
                    res.ShortUrlLengthHttps = (int)result["short_url_length_https"];
                }
                callback(ret, res);
            });
        }

        /// <summary>
        /// Runs work on a worker thread and hands the callback it returns to owner's UI thread, or
        /// runs both on this thread when owner is null. When owner has closed meanwhile, the
        /// callback is dropped.
        /// </summary>
        private static void RunFor(Form owner, Func<MethodInvoker> work)
        {
            if (owner == null)
            {
                // With no owner, the work and then its callback run in order on the calling
                // thread, blocking it.
                work()();
                return;
            }
            ThreadPool.QueueUserWorkItem(delegate
            {
                MethodInvoker done = work();
                try
                {
                    // BeginInvoke throws InvalidOperationException once the owner's handle is
                    // gone, for example after the form has closed; the result is then dropped.
                    owner.BeginInvoke(done);
                }
                catch (InvalidOperationException)
                {
                }
            });
        }

        private static int CheckRequest(AccessToken token, string text, byte[] media, long maxSize)
        {
            // The tests run in a fixed order and the first failure wins. A missing token gives 2,
            // then a count over 140 gives 10, then an oversized picture gives 9; a 150-character
            // text with a 6 MiB picture thus returns 10.
            if (token == null)
            {
                return 2;
            }
            if (TwitterAPIConfigurationManager.CountStatusLength(text, media != null) > MAX_LENGTH)
            {
                return 10;
            }
            if (media != null && media.Length > maxSize)
            {
                return 9;
            }
            return 0;
        }

        private static byte[] ReadPicture(string picturePath, Bitmap picture)
        {
            // A path wins over a bitmap. A file is sent as stored, while a bitmap is re-encoded as
            // JPEG in memory.
            if (picturePath != null)
            {
                return File.ReadAllBytes(picturePath);
            }
            if (picture != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    picture.Save(stream, ImageFormat.Jpeg);
                    return stream.ToArray();
                }
            }
            return null;
        }

        private static int UploadToTwitPic(AccessToken token, string message, byte[] media, WebProxy proxy, out string url)
        {
            url = null;
            try
            {
                // The OAuth request is built and signed for the verify_credentials URL, while the
                // multipart body goes to TwitPic's upload URL, given as the last argument.
                OAuthResponse response = new OAuthRequest(REALM, VERIFY_CREDENTIALS_URL, HttpMethodType.Get, Consumer, token, null, null)
                    .GetResponse(proxy, MULTIPART_CONTENT_TYPE, Multipart("key", TWITPIC_API_KEY, "message", message, "media", media), TWITPIC_UPLOAD_URL);
                if (response.IsSuccess)
                {
                    url = (string)JObject.Parse(response.ResponseText)["url"];
                    return 0;
                }
                // A 413 reply maps to 9, as a size refusal from the service does; any other
                // failure or exception gives 5 and leaves url null.
                return response.StatusCode == HttpStatusCode.RequestEntityTooLarge ? 9 : 5;
            }
            catch (Exception)
            {
                return 5;
            }
        }

        private static int GetJson(string url, WebProxy proxy, out JToken result, params string[] args)
        {
            result = null;
            AccessToken token = AccessTokenManager.GetSelectedAccessToken();
            if (token == null)
            {
                return 2;
            }
            OAuthResponse response = Request(token, url, HttpMethodType.Get, proxy, args);
            int ret = ToResult(response);
            if (ret == 0)
            {
                // Parsed only on success, so result stays null for every nonzero code.
                result = JToken.Parse(response.ResponseText);
            }
            return ret;
        }

        /// <summary>
        /// Sends args, given as name and value pairs; a null value leaves its pair out. No reply at
        /// all gives null.
        /// </summary>
        private static OAuthResponse Request(AccessToken token, string url, HttpMethodType method, WebProxy proxy, params string[] args)
        {
            // args must hold an even number of items, each name followed by its value. A pair is
            // dropped when its value is null or empty, which is how the optional reply id
            // disappears.
            var parameters = new List<Parameter>();
            for (int i = 0; i < args.Length; i += 2)
            {
                if (!string.IsNullOrEmpty(args[i + 1]))
                {
                    parameters.Add(new Parameter { Key = args[i], Value = args[i + 1] });
                }
            }
            try
            {
                return new OAuthRequest(REALM, url, method, Consumer, token, null, parameters).GetResponse(proxy);
            }
            catch (Exception)
            {
                // Any exception becomes null, which ToResult reports as 1.
                return null;
            }
        }

        private static int ToResult(OAuthResponse response)
        {
            if (response == null || !response.IsSuccess)
            {
                // Only a reply with status 413 Request Entity Too Large becomes 9; a missing reply
                // or any other failure gives 1.
                return response != null && response.StatusCode == HttpStatusCode.RequestEntityTooLarge ? 9 : 1;
            }
            return 0;
        }

        /// <summary>
        /// Used both in the content type and before each part, so the two must carry the same
        /// string.
        /// </summary>
        private const string BOUNDARY = "AlveRioFormBoundary7MA4YWxkTrZu0gW";
        private const string MULTIPART_CONTENT_TYPE = "multipart/form-data; boundary=" + BOUNDARY;

        /// <summary>
        /// A multipart/form-data body from name and value pairs: a string value is a text part, a
        /// byte[] a picture file part, and a null or empty value leaves its part out.
        /// </summary>
        private static byte[] Multipart(params object[] parts)
        {
            using (MemoryStream body = new MemoryStream())
            {
                for (int i = 0; i < parts.Length; i += 2)
                {
                    // A byte[] value makes a file part and is tested first; a string value makes a
                    // text part.
                    byte[] file = parts[i + 1] as byte[];
                    string text = parts[i + 1] as string;
                    if (file == null && string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    // Each part is a boundary line, its headers, a blank line, the value, then
                    // CRLF. File parts are named picture.jpg with type application/octet-stream.
                    // For example, Multipart("status", "hi", "in_reply_to_status_id", null,
                    // "media[]", bytes) writes two parts and skips the null one.
                    string head = "--" + BOUNDARY + "\r\nContent-Disposition: form-data; name=\"" + parts[i] + "\"" +
                        (file != null ? "; filename=\"picture.jpg\"\r\nContent-Type: application/octet-stream" : "") + "\r\n\r\n";
                    byte[] bytes = Encoding.UTF8.GetBytes(head);
                    body.Write(bytes, 0, bytes.Length);
                    bytes = file ?? Encoding.UTF8.GetBytes(text);
                    body.Write(bytes, 0, bytes.Length);
                    body.Write(new byte[] { 13, 10 }, 0, 2);
                }
                // The closing boundary ends with --, which marks the end of the body.
                byte[] end = Encoding.ASCII.GetBytes("--" + BOUNDARY + "--\r\n");
                body.Write(end, 0, end.Length);
                return body.ToArray();
            }
        }
    }
}

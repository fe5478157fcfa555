using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlveRio.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OAuthAccess;

namespace AlveRio
{
    /// <summary>
    /// The ticker's feed. On a worker thread it reads, signed for the selected account, the user
    /// stream (Follow) or the filter stream of the track words (Track) line by line, and hands
    /// each status to the owner's list and to the ticker on the ticker's UI thread; a limit line
    /// shows as the rate figure and a 420 reply as the mark. It reconnects after a drop, an error
    /// (later with TimelineCalmStream) or a change of mode or track words, and with
    /// TimelineNotReconnectMouseStopping not while the mouse rests on the ticker.
    /// </summary>
    public class TimelineStream
    {
        private const string USER_STREAM_URL = "http://userstream.twitter.com/2/user.json";
        private const string FILTER_URL = "http://stream.twitter.com/1/statuses/filter.json";
        private TimelineTickerForm form;
        private StreamStatusList list;
        private volatile bool stop;
        private HttpWebRequest request;

        public TimelineStream(TimelineTickerForm form, StreamStatusList list)
        {
            this.form = form;
            this.list = list;
            Thread thread = new Thread(this.Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            this.stop = true;
            HttpWebRequest r = this.request;
            if (r != null)
            {
                r.Abort();
            }
        }

        private void Run()
        {
            while (!this.stop)
            {
                DateTime until = DateTime.Now.AddSeconds(this.Read());
                while (!this.stop && (DateTime.Now < until || Settings.Default.TimelineNotReconnectMouseStopping && this.MouseResting()))
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// One connection, read to its end; gives the seconds to wait before the next.
        /// </summary>
        private int Read()
        {
            bool follow = Settings.Default.TimelineMode == TimelineTickerConfigForm.TIMELINEMODE_FOLLOW;
            string track = Settings.Default.TimelineTrackwords;
            this.Ui(this.form.UpdateTimelineModeLabel);
            try
            {
                string url = follow ? USER_STREAM_URL : FILTER_URL;
                OAuthRequest oauth = new OAuthRequest(Twitter.REALM, url, follow ? HttpMethodType.Get : HttpMethodType.Post, Twitter.Consumer,
                    AccessTokenManager.GetSelectedAccessToken(), null, follow ? null : new[] { new Parameter { Key = "track", Value = track } });
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                if (AlverioMainForm.Proxy != null)
                {
                    req.Proxy = AlverioMainForm.Proxy;
                }
                // Its own connection, so that the other requests are not kept waiting for it.
                req.ConnectionGroupName = "stream";
                req.ReadWriteTimeout = 90000;
                req.Headers.Add("Authorization", oauth.AuthorizationHeader);
                this.request = req;
                if (!follow)
                {
                    byte[] body = Encoding.ASCII.GetBytes("track=" + track.OAuthPercentEncode());
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    using (Stream stream = req.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                using (WebResponse res = req.GetResponse())
                using (StreamReader reader = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                {
                    this.Ui(() => this.form.SetError420(false));
                    string line;
                    while (!this.stop && (line = reader.ReadLine()) != null)
                    {
                        if (follow != (Settings.Default.TimelineMode == TimelineTickerConfigForm.TIMELINEMODE_FOLLOW) || track != Settings.Default.TimelineTrackwords)
                        {
                            return 0;
                        }
                        this.Take(line);
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                HttpWebResponse res = ex is WebException ? ((WebException)ex).Response as HttpWebResponse : null;
                bool calm = res != null && (int)res.StatusCode == 420;
                this.Ui(() => this.form.SetError420(calm));
                return (calm ? 60 : 10) * (Settings.Default.TimelineCalmStream ? 4 : 1);
            }
        }

        /// <summary>
        /// A status goes to the ticker, a {"limit":{"track":N}} line to the rate figure; the
        /// friends line and keep-alive blank lines are passed over.
        /// </summary>
        private void Take(string line)
        {
            if (line.Trim().Length == 0)
            {
                return;
            }
            JObject obj = JObject.Parse(line);
            if (obj["limit"] != null)
            {
                this.Ui(() => this.form.SetLimitRate((int)obj["limit"]["track"]));
            }
            else if (obj["text"] != null && obj["user"] != null)
            {
                StreamStatus status = JsonConvert.DeserializeObject<StreamStatus>(line);
                this.Ui(() =>
                {
                    this.list.AddFirst(status);
                    this.form.AddStatus(status);
                });
            }
        }

        /// <summary>
        /// True while the mouse stays still on the ticker for half a second.
        /// </summary>
        private bool MouseResting()
        {
            Point was = this.MouseOnTicker();
            Thread.Sleep(500);
            return was != Point.Empty && was == this.MouseOnTicker();
        }

        private Point MouseOnTicker()
        {
            Point p = Point.Empty;
            this.Ui(() => p = this.form.Bounds.Contains(Cursor.Position) ? Cursor.Position : Point.Empty);
            return p;
        }

        /// <summary>
        /// Runs on the ticker's UI thread; once the ticker is gone, the stream stops.
        /// </summary>
        private void Ui(MethodInvoker action)
        {
            try
            {
                this.form.Invoke(action);
            }
            catch (InvalidOperationException)
            {
                this.Stop();
            }
        }
    }
}

/*
 * Shortens and expands links through the bit.ly v3 web API. Each call builds a GET query from the
 * endpoint, the fixed login and key, and the encoded link, then sends it with the instance timeout
 * and an optional proxy. It reads the XML reply and returns the text of the first matching
 * element. Every failure, whether transport, status or parsing, comes back as an empty string, so
 * callers must test for "" rather than catch exceptions.
 */
using System.Net;
using System.Web;
using System.Xml;
using System.Security.Cryptography.X509Certificates;

namespace AlveRio
{
    public class BitlyApi
    {
        private const string SHOTEN_URL = "http://api.bit.ly/v3/shorten";
        private const string EXPAND_URL = "http://api.bit.ly/v3/expand";
        private const string login = "YOUR_BITLY_LOGIN";
        private const string apiKey = "YOUR_BITLY_API_KEY";
        /// <summary>
        /// Gets or sets the timeout (in milliseconds) property of the HttpWebRequests that BitlyApi makes
        /// </summary>
        public int Timeout { get { return timeout; } set { timeout = value; } }
        /// <summary>
        /// Both the wait for a response and each read or write use this value.
        /// </summary>
        private int timeout = 20000;

        /// <summary>
        /// Construct a BitlyApi object
        /// </summary>
        public BitlyApi() { }

        /// <summary>
        /// Construct a BitlyApi object with specified timeout
        /// </summary>
        /// <param name="timeout">Desired HTTP timeout in milliseconds</param>
        public BitlyApi(int timeout)
        {
            this.timeout = timeout;
        }

        public string Shorten(string longUrl, WebProxy proxy)
        {
            string shortUrl = "";
            // Only the long link is URL-encoded; for example "a b&c" becomes "a+b%26c", so its
            // ampersand cannot split the query. The login and key are inserted as they are.
            string url = SHOTEN_URL + "?login=" + login + "&apiKey=" + apiKey + "&longUrl=" + HttpUtility.UrlEncode(longUrl) + "&format=xml";
            HttpWebRequest request;

            HttpWebResponse response = null;

            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                // Timeout limits the wait inside GetResponse, while ReadWriteTimeout limits the
                // stream reads that doc.Load performs later.
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                // Set proxy
                if (proxy != null)
                {
                    request.Proxy = proxy;
                }

                // A non-success status normally throws a WebException here, which leads to the
                // catch below rather than to the else branch.
                response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities named in the
                    // reply.
                    doc.XmlResolver = null;
                    doc.Load(response.GetResponseStream());
                    // GetElementsByTagName searches the whole tree, so the first "url" element at
                    // any depth is taken.
                    XmlNodeList nodelist = doc.GetElementsByTagName("url");
                    if (nodelist != null && nodelist.Count > 0)
                    {
                        shortUrl = nodelist[0].InnerText;
                    }
                    else
                    {
                        shortUrl = "";
                    }
                }
                else
                {
                    shortUrl = "";
                }
            }
            catch
            {
                // The catch-all turns any failure, including XML that cannot be parsed, into an
                // empty result.
                shortUrl = "";
            }
            finally
            {
                if (response != null)
                {
                    // Closing in finally releases the connection even when loading or parsing
                    // threw.
                    response.Close();
                }
            }

            return shortUrl;
        }

        /// <summary>
        /// Works the same way as Shorten, but sends the short link and returns the text of the
        /// first "long_url" element.
        /// </summary>
        public string Expand(string shortUrl, WebProxy proxy)
        {
            string longUrl = "";
            string url = EXPAND_URL + "?login=" + login + "&apiKey=" + apiKey + "&shortUrl=" + HttpUtility.UrlEncode(shortUrl) + "&format=xml";
            HttpWebRequest request;

            HttpWebResponse response = null;

            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = timeout;
                request.ReadWriteTimeout = timeout;
                // Set proxy
                if (proxy != null)
                {
                    request.Proxy = proxy;
                }

                response = (HttpWebResponse)request.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(response.GetResponseStream());
                    XmlNodeList nodelist = doc.GetElementsByTagName("long_url");
                    if (nodelist != null && nodelist.Count > 0)
                    {
                        longUrl = nodelist[0].InnerText;
                    }
                    else
                    {
                        longUrl = "";
                    }
                }
                else
                {
                    longUrl = "";
                }
            }
            catch
            {
                longUrl = "";
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            return longUrl;
        }

    }
}

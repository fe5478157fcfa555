using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace OAuthAccess
{
    /// <summary>
    /// A request signed with OAuthUtility for one consumer and token, ready to be sent.
    /// </summary>
    public class OAuthRequest : IReadyOAuthRequest
    {
        private string url;
        private HttpMethodType method;
        private List<Parameter> args;

        public OAuthRequest(string realm, string url, HttpMethodType method, Consumer consumer, TokenBase token, string verifier, IEnumerable<Parameter> args)
        {
            this.url = url;
            this.method = method;
            this.args = args == null ? new List<Parameter>() : args.ToList();
            this.AuthorizationHeader = OAuthUtility.GenerateAuthorizationHeader(realm, url, method, consumer, token, verifier, this.args);
        }

        public string AuthorizationHeader { get; private set; }

        /// <summary>
        /// GET sends the arguments in the query string, POST as a form body. A reply other than
        /// 2xx comes back with IsSuccess false; no reply at all throws.
        /// </summary>
        public OAuthResponse GetResponse(WebProxy proxy)
        {
            string query = string.Join("&", (from p in args
                                             select p.Key + "=" + p.Value.OAuthPercentEncode()).ToArray());
            if (method == HttpMethodType.Post)
            {
                return Send(url, false, proxy, "application/x-www-form-urlencoded", Encoding.ASCII.GetBytes(query));
            }
            return Send(query.Length > 0 ? url + "?" + query : url, false, proxy, null, null);
        }

        /// <summary>
        /// Posts a body that is not signed (multipart) to this request's URL or, when serviceUrl is
        /// given, to that service with this request as its OAuth Echo.
        /// </summary>
        public OAuthResponse GetResponse(WebProxy proxy, string contentType, byte[] body, string serviceUrl)
        {
            return Send(serviceUrl ?? url, serviceUrl != null, proxy, contentType, body);
        }

        private OAuthResponse Send(string target, bool echo, WebProxy proxy, string contentType, byte[] body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(target);
            if (proxy != null)
            {
                request.Proxy = proxy;
            }
            if (echo)
            {
                request.Headers.Add("X-Auth-Service-Provider", url);
                request.Headers.Add("X-Verify-Credentials-Authorization", AuthorizationHeader);
            }
            else
            {
                request.Headers.Add("Authorization", AuthorizationHeader);
            }
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }

            try
            {
                return new OAuthResponse((HttpWebResponse)request.GetResponse());
            }
            catch (WebException ex)
            {
                return new OAuthResponse(ex.Response as HttpWebResponse, false, 0);
            }
        }
    }
}

/*
 * Wraps an HttpWebResponse and copies what it holds into properties when the object is built. The
 * constructor reads the whole body into ResponseText and copies the headers and metadata at that
 * point. These values therefore stay readable after Close releases the underlying response.
 * XElement parses the body lazily on first access and caches the result. IsSuccess is supplied by
 * the caller, and the two shorter constructors default it to true.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Linq;

namespace OAuthAccess
{
    public class OAuthResponse
    {
        HttpWebResponse _response;

        internal OAuthResponse(HttpWebResponse response)
            : this(response, 0)
        {
        }

        internal OAuthResponse(HttpWebResponse response, int retryCount)
            : this(response, true, retryCount)
        {
        }

        internal OAuthResponse(HttpWebResponse response, bool isSuccess, int retryCount)
        {

            this.IsSuccess = isSuccess;

            // IsSuccess is set before this check; a null response raises OAuthAccessException
            // rather than a NullReferenceException further down.
            if (response == null)
            {
                throw new OAuthAccessException("Response is Null");
            }

            this._response = response;

            // Disposing the StreamReader also closes the response stream, so the body can be read
            // only here; ResponseText keeps it for every later caller.
            using (var sr = new StreamReader(response.GetResponseStream()))
            {
                this.ResponseText = sr.ReadToEnd();
            }

            ContentEncoding = _response.ContentEncoding;
            CharacterSet = _response.CharacterSet;
            ContentLength = _response.ContentLength;
            ContentType = _response.ContentType;
            Cookies = _response.Cookies;
            Headers = _response.Headers;
            IsFromCache = _response.IsFromCache;
            // Construction continues on runtimes where this getter throws NotImplementedException,
            // and IsMutuallyAuthenticated then stays at its default of false.
            try
            {
                IsMutuallyAuthenticated = _response.IsMutuallyAuthenticated;
            }
            catch (NotImplementedException)
            {
                // Mono does not implement it.
            }
            LastModified = _response.LastModified;
            Method = _response.Method;
            ProtocolVersion = _response.ProtocolVersion;
            ResponseUri = _response.ResponseUri;
            Server = _response.Server;
            StatusCode = _response.StatusCode;
            StatusDescription = _response.StatusDescription;

        }

        /// <summary>
        /// A second call does nothing because the field is nulled after closing. The copied
        /// properties and ResponseText remain usable.
        /// </summary>
        public void Close()
        {
            if (_response != null)
            {
                _response.Close();
                _response = null;
            }
        }

        public bool IsSuccess { get; private set; }

        public string ResponseText { get; private set; }

        public string GetResponseText()
        {
            return ResponseText;
        }

        /// <summary>
        /// Holds the parsed body and stays null until XElement is first read.
        /// </summary>
        XElement _xElement = null;
        public XElement XElement
        {
            get
            {
                // Parse throws if the body is not well-formed XML; nothing is cached then, so each
                // later read attempts the parse again.
                if (_xElement == null)
                {
                    _xElement = XElement.Parse(ResponseText);
                }
                return _xElement;
            }
        }

        public XElement GetXElement()
        {
            return XElement;
        }

        public string ContentEncoding { get; private set; }

        public string CharacterSet { get; private set; }

        public long ContentLength { get; private set; }

        public string ContentType { get; private set; }

        public CookieCollection Cookies { get; private set; }

        public WebHeaderCollection Headers { get; private set; }

        public bool IsFromCache { get; private set; }

        public bool IsMutuallyAuthenticated { get; private set; }

        public DateTime LastModified { get; private set; }

        public string Method { get; private set; }

        public Version ProtocolVersion { get; private set; }

        public Uri ResponseUri { get; private set; }

        public string Server { get; private set; }

        public HttpStatusCode StatusCode { get; private set; }

        public string StatusDescription { get; private set; }

    }
}

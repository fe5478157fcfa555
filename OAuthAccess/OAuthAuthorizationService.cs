/*
 * Gets OAuth tokens by building a signed OAuthRequest, sending it through the optional proxy and
 * parsing the form-encoded reply into a dictionary. GetRequestToken wraps the reply as a
 * RequestToken. The two public access-token paths, one with a request token and verifier and one
 * with xAuth name and password, share the private GetTwitterAccessToken, which also reads
 * screen_name into a TwitterAccessToken. Request rejects a reply that lacks oauth_token or
 * oauth_token_secret, so callers only index dictionaries that hold both keys.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace OAuthAccess
{
    /// <summary>
    /// The token requests of OAuth 1.0a and xAuth. Each call blocks and throws
    /// OAuthAccessException when the service refuses.
    /// </summary>
    public static class OAuthAuthorizationService
    {
        public static TokenResponse GetRequestToken(Consumer consumer, string url, string realm, HttpMethodType method, WebProxy proxy)
        {
            // The callback "oob" asks the service to show the verifier to the user instead of
            // redirecting; no token or verifier exists yet, hence the two nulls.
            var reply = Request(new OAuthRequest(realm, url, method, consumer, null, null,
                new[] { new Parameter { Key = "oauth_callback", Value = "oob" } }), proxy);
            return new TokenResponse(new RequestToken(reply["oauth_token"], reply["oauth_token_secret"]));
        }

        public static TokenResponse GetTwitterAccessToken(Consumer consumer, string url, string realm, RequestToken requestToken, string verifier, HttpMethodType method, WebProxy proxy)
        {
            return GetTwitterAccessToken(new OAuthRequest(realm, url, method, consumer, requestToken, verifier, null), proxy);
        }

        /// <summary>
        /// xAuth: the account's name and password are exchanged for its access token.
        /// </summary>
        public static TokenResponse GetTwitterAccessTokenByXAuth(Consumer consumer, string url, string realm, string userName, string password, WebProxy proxy)
        {
            var args = new[]
            {
                new Parameter { Key = "x_auth_mode", Value = "client_auth" },
                new Parameter { Key = "x_auth_password", Value = password },
                new Parameter { Key = "x_auth_username", Value = userName }
            };
            // xAuth is always POST, so the three x_auth arguments are both signed and sent as the
            // form body.
            return GetTwitterAccessToken(new OAuthRequest(realm, url, HttpMethodType.Post, consumer, null, null, args), proxy);
        }

        private static TokenResponse GetTwitterAccessToken(OAuthRequest request, WebProxy proxy)
        {
            var reply = Request(request, proxy);
            // Request checks only the two token keys, so a reply without screen_name throws
            // KeyNotFoundException here instead of OAuthAccessException.
            return new TokenResponse(new TwitterAccessToken(reply["oauth_token"], reply["oauth_token_secret"], reply["screen_name"]));
        }

        /// <summary>
        /// Reads a form-encoded reply such as "oauth_token=t&amp;oauth_token_secret=s".
        /// </summary>
        private static Dictionary<string, string> Request(OAuthRequest request, WebProxy proxy)
        {
            OAuthResponse response = request.GetResponse(proxy);
            if (!response.IsSuccess)
            {
                // The message is the numeric status and the body, for example "401 " followed by
                // the service's text.
                throw new OAuthAccessException((int)response.StatusCode + " " + response.ResponseText);
            }

            var reply = new Dictionary<string, string>();
            foreach (string pair in response.ResponseText.Split('&'))
            {
                // Splitting at the first '=' only keeps values that contain '=', so "a=b=c" gives
                // key "a" and value "b=c"; a pair with no '=' is skipped.
                string[] kv = pair.Split(new[] { '=' }, 2);
                if (kv.Length == 2)
                {
                    // '+' becomes a space before unescaping, so "a+b%2B" gives "a b+"; a repeated
                    // key keeps its last value.
                    reply[kv[0]] = Uri.UnescapeDataString(kv[1].Replace('+', ' '));
                }
            }
            if (!reply.ContainsKey("oauth_token") || !reply.ContainsKey("oauth_token_secret"))
            {
                throw new OAuthAccessException("No token in the reply: " + response.ResponseText);
            }
            return reply;
        }
    }
}

/*
 * Builds an OAuth 1.0 HMAC-SHA1 Authorization header. GenerateAuthorizationHeader collects the
 * oauth_ protocol parameters, including a fresh timestamp and nonce and an optional token and
 * verifier, and writes them into the header. It then passes those same parameters, together with
 * the request's own arguments, to GenerateSignature to produce oauth_signature. The signature
 * covers the method, the encoded URL and the sorted parameter string, keyed by the consumer and
 * token secrets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace OAuthAccess
{
    internal static class OAuthUtility
    {
        static Random random = new Random(DateTime.Now.Millisecond);

        static string GetTimeStamp()
        {
            // Seconds since the Unix epoch; Convert.ToInt64 rounds the fractional seconds, so 1.5
            // becomes 2.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        static string GetNonce()
        {
            // A new GUID on each call keeps two requests made within the same second distinct.
            return Guid.NewGuid().ToString();
        }

        internal static string GenerateAuthorizationHeader(string realm, string url, HttpMethodType type, Consumer consumer, TokenBase token, string verifier, IEnumerable<Parameter> args)
        {
            var oAuthParameters = new List<Parameter>
            {
                new Parameter {Key = "oauth_consumer_key", Value=consumer.ConsumerKey},
                new Parameter{Key="oauth_signature_method", Value="HMAC-SHA1"},
                new Parameter{Key="oauth_timestamp",Value=GetTimeStamp()}, 
                new Parameter{Key="oauth_nonce", Value=GetNonce()},
                new Parameter{Key="oauth_version",Value="1.0"}
            };

            // The same null test decides whether GenerateSignature adds a token secret to the
            // signing key.
            if (token != null)
            {
                oAuthParameters.Add(new Parameter { Key = "oauth_token", Value = token.Token });
            }

            if (verifier != null)
            {
                oAuthParameters.Add(new Parameter { Key = "oauth_verifier", Value = verifier });
            }

            var ah = new StringBuilder("OAuth ");

            // The realm is written only into the header and is not in oAuthParameters, so it is
            // not signed.
            if (!string.IsNullOrEmpty(realm))
            {
                ah = ah.Append(string.Format("realm=\"{0}\",", realm));
            }

            ah.Append(string.Join(",", (from p in oAuthParameters
                                        select p.Key + "=\"" + p.Value.OAuthPercentEncode() + "\"").ToArray()));
            // GenerateSignature returns the value already percent-encoded.
            ah.Append(",oauth_signature=\"" + GenerateSignature(consumer, token, type, url, oAuthParameters, args) + "\"");

            return ah.ToString();
        }

        /// <summary>
        /// Parameter does not override Equals, so Union keeps every distinct object, including two
        /// with equal Key and Value.
        /// </summary>
        static string GenerateSignature(Consumer c, TokenBase token, HttpMethodType type, string url, IEnumerable<Parameter> oAuthParameters, IEnumerable<Parameter> parameters)
        {
            // signing key
            var key = c.ConsumerSecret.OAuthPercentEncode() + "&" + (token == null ? string.Empty : token.TokenSecret.OAuthPercentEncode());

            // http method
            string h;
            switch (type)
            {
                case HttpMethodType.Get:
                    h = "GET";
                    break;
                case HttpMethodType.Post:
                    h = "POST";
                    break;
                default:
                    h = null;
                    break;
            }

            // uri
            var uri = url.OAuthPercentEncode();

            // all parameters
            var allParameters = oAuthParameters.Union(parameters);

            // Sorting by key, then by value, in ordinal order as OAuth requires, gives both sides the
            // same order whatever the culture. Only values are encoded here, not keys.
            var pairs = (from item in allParameters.OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal)
                     select item.Key + "=" + item.Value.OAuthPercentEncode()).ToArray();

            // The separators are encoded again on the next line, so a=1&b=2 becomes a%3D1%26b%3D2
            // in the base string.
            var str = string.Join("&", pairs);

            // The three parts of the signature base string are the method, the encoded URL and the
            // encoded parameter string, joined by raw ampersands.
            var signatureBase = h + "&" + uri + "&" + str.OAuthPercentEncode();

            byte[] hashBytes;
            using (HMACSHA1 hmacsha1 = new HMACSHA1())
            {
                hmacsha1.Key = System.Text.Encoding.ASCII.GetBytes(key);
                hashBytes = hmacsha1.ComputeHash(System.Text.Encoding.ASCII.GetBytes(signatureBase));
            }

            // Base64 output may contain +, / and =, and these are percent-encoded here before the
            // value goes into the quoted header field.
            return Convert.ToBase64String(hashBytes).OAuthPercentEncode();
        }
    }
}

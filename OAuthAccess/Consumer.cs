/*
 * Holds the key and secret that OAuthRequest hands to OAuthUtility for signing; only the
 * constructor sets them, so they stay fixed afterwards.
 */
namespace OAuthAccess
{
    /// <summary>
    /// The application's consumer key and secret.
    /// </summary>
    public class Consumer
    {
        public Consumer(string consumerKey, string consumerSecret)
        {
            this.ConsumerKey = consumerKey;
            this.ConsumerSecret = consumerSecret;
        }

        public string ConsumerKey { get; private set; }

        public string ConsumerSecret { get; private set; }
    }
}

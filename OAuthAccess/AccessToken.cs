namespace OAuthAccess
{
	/// <summary>
	/// Class that can be used for caching and restoring the token
	/// </summary>
	public class AccessToken : TokenBase
	{
		/// <summary>
		/// Create token with token and token secret
		/// </summary>
		/// <param name="token"></param>
		/// <param name="tokenSecret"></param>
		public AccessToken(string token, string tokenSecret) : base(token, tokenSecret) {}
	}
}

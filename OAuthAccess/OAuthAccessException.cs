using System;
using System.Security.Cryptography;

namespace OAuthAccess
{
	/// <summary>
	/// Class that is thrown when the OAuth request failed
	/// </summary>
	public class OAuthAccessException : System.Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OAuthAccessException() : base() {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message"></param>
		public OAuthAccessException(string message)
			: base(message) {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public OAuthAccessException(string message, Exception innerException)
			: base(message, innerException) {}
	}
}

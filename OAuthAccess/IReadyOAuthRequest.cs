/*
 * Exposes a completed OAuth Authorization header value for a request.
 */
namespace OAuthAccess
{
    public interface IReadyOAuthRequest
    {
        string AuthorizationHeader { get; }
    }
}

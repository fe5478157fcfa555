/*
 * HTTP verbs for signing; UnKnown gives no method name in GenerateSignature.
 */
namespace OAuthAccess
{
    public enum HttpMethodType
    {
        UnKnown,
        Get,
        Post,
    }
}

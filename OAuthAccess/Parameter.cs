/*
 * A key/value pair; the signer sorts pairs ordinally and encodes only the values.
 */
namespace OAuthAccess
{
    public class Parameter
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}

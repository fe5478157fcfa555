/*
 * Holds two short URL lengths, one for HTTPS links.
 */
namespace AlveRio
{
    public class HelpConfigurationResponse
    {
        public int ShortUrlLengthHttps { get; set; }
        public int ShortUrlLength { get; set; }
    }
}

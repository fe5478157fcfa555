/*
 * Holds the result of a status update: an optional TwitPic URL, which is null when built with the
 * parameterless constructor and otherwise exactly the string passed in.
 */
using System.Security.Cryptography;
using System.Web;


namespace AlveRio
{
    #region Statues update result

    public class UpdateStatusResponse
    {
        private string twitpicUrl;

        public string TwitPicUrl
        {
            get
            {
                return twitpicUrl;
            }
        }

        public UpdateStatusResponse()
        {
            twitpicUrl = null;
        }

        public UpdateStatusResponse(string twitpicUrl)
        {
            this.twitpicUrl = twitpicUrl;
        }
    }

    #endregion Statues update result
}

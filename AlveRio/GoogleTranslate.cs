/*
 * Translates a status text into a target language in two asynchronous HTTP steps. A detect request
 * first finds the text's language, and a second request fetches the translation only when that
 * language differs from the target. Translate stores the target language, text and callback in
 * fields that both completion handlers read, so a second Translate call made before the first
 * completes overwrites them. The shared WebClient field is disposed and nulled after each
 * response, replaced for the translate step, and cleared by Cancel. The callback gets
 * ERR_NOTRANSLATE when the languages match or ERR_SUCCESS with the translated text; failures end
 * without any call.
 */
using System;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using System.Web;
using System.Windows.Forms;

namespace AlveRio
{
    public class GoogleTranslate
    {
        /// <summary>
        /// Result codes passed as the callback's first argument; ERR_NOTRANSLATE means the detected
        /// language already equals the target, and no text is sent with it.
        /// </summary>
        public const int ERR_SUCCESS = 0;
        public const int ERR_NOTRANSLATE = 1;
        public const int ERR_OTHER = 2;
        public const string TRANSLATE_LANGUAGE = "http://ajax.googleapis.com/ajax/services/language/translate";
        public const string DETECT_LANGUAGE = "http://ajax.googleapis.com/ajax/services/language/detect";
        private const string AJAX_SEARCH_API_KEY = "YOUR_API_KEY";
        
        private WebClient webclient;
        
        /// <summary>
        /// ret is one of the ERR_ codes; status carries the translated text on success and is null
        /// for ERR_NOTRANSLATE.
        /// </summary>
        public delegate void TranslateCallback(int ret, string status);
        private TranslateCallback callback;

        /// <summary>
        /// Kept from Translate so the detect handler can compare languages and build the second
        /// request, since the event args do not carry the original arguments.
        /// </summary>
        private string defaultLanguage;
        private string defaultStatus;

        public GoogleTranslate()
        {
            callback = null;
        }

        /// <summary>
        /// defaultLanguage is sent both as hl and as the target half of langpair. status is
        /// URL-encoded so spaces and symbols survive the query string. The method returns at once
        /// and results arrive later through callback.
        /// </summary>
        public void Translate(string defaultLanguage, string status, TranslateCallback callback)
        {
            this.callback = callback;
            this.defaultLanguage = defaultLanguage;
            this.defaultStatus = status;

            string url = DETECT_LANGUAGE
                + "?q=" + HttpUtility.UrlEncode(status)
                + "&v=1.0"
                + "&hl=" + defaultLanguage
                + "&key=" + AJAX_SEARCH_API_KEY;
            // The handler attaches to this WebClient only; the handler disposes it and the
            // translate step uses a fresh client, so handlers never stack. Each request's first
            // step gets a fresh client here.
            if (webclient == null)
            {
                webclient = new WebClient();
                // Routes the request through the main form's proxy when one is set; otherwise the
                // WebClient default applies.
                if (AlverioMainForm.Proxy != null)
                    webclient.Proxy = AlverioMainForm.Proxy;
            }
            webclient.OpenReadCompleted += new OpenReadCompletedEventHandler(Webclient_OpenReadCompleted);
            webclient.OpenReadAsync(new Uri(url));
        }

        /// <summary>
        /// Handles the detect response. It reads the whole body as text, releases the client,
        /// parses the JSON, and then either reports that no translation is needed or starts the
        /// translate request. responseStatus is compared as a string, so only the exact text 200
        /// continues.
        /// </summary>
        private void Webclient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            Stream stream = null;
            StreamReader reader = null;
            try
            {
                stream = e.Result;
                reader = new StreamReader(stream);
                string output = reader.ReadToEnd();
                reader.Close(); stream.Close();
                reader.Dispose(); stream.Dispose();
                // Nulled after closing so the finally block does not close them a second time.
                reader = null; stream = null;

                // The detect client is finished here, so it is released before the translate step
                // creates its own client.
                webclient.Dispose();
                webclient = null;

                DetectResult result = JsonConvert.DeserializeObject<DetectResult>(output);
                if (callback != null)
                    if (result.responseStatus.Equals("200"))
                    {
                        // Example: detect returns en and defaultLanguage is en, so ERR_NOTRANSLATE
                        // is reported. If detect returns fr instead, the request below uses
                        // langpair fr%7Cen.
                        if (result.responseData.language.Equals(defaultLanguage))
                        {
                            callback(GoogleTranslate.ERR_NOTRANSLATE, null);
                        }
                        else
                        {
                            webclient = new WebClient();
                            if (AlverioMainForm.Proxy != null)
                                webclient.Proxy = AlverioMainForm.Proxy;

                            // %7C is the URL-encoded pipe that separates the detected source code
                            // from the target code in langpair.
                            string url = TRANSLATE_LANGUAGE
                                + "?q=" + HttpUtility.UrlEncode(defaultStatus)
                                + "&v=1.0"
                                + "&hl=" + defaultLanguage
                                + "&langpair=" + result.responseData.language + "%7C" + defaultLanguage
                                + "&key=" + AJAX_SEARCH_API_KEY;
                            webclient.OpenReadCompleted += new OpenReadCompletedEventHandler(Webclient_OpenReadCompleted2);
                            webclient.OpenReadAsync(new Uri(url));
                        }
                    }
            }
            catch (Exception)
            {
                // e.Result throws when the download failed or was cancelled, so those cases land
                // here too. Dropping the callback means nothing is reported for this request.
                callback = null;
                if (webclient != null)
                    webclient.Dispose();
                webclient = null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Handles the translate response. It reports ERR_SUCCESS only when the status is 200 and
        /// translatedText is present; otherwise it ends silently.
        /// </summary>
        private void Webclient_OpenReadCompleted2(object sender, OpenReadCompletedEventArgs e)
        {
            Stream stream = null;
            StreamReader reader = null;
            try
            {
                stream = e.Result;
                reader = new StreamReader(stream);
                string output = reader.ReadToEnd();
                reader.Close();
                stream.Close();
                reader.Dispose();
                stream.Dispose();
                reader = null;
                stream = null;

                webclient.Dispose();
                webclient = null;
               
                TranslateResult result = JsonConvert.DeserializeObject<TranslateResult>(output);
                if (callback != null)
                    if (result.responseStatus.Equals("200") && result.responseData.translatedText != null)
                        callback(GoogleTranslate.ERR_SUCCESS, result.responseData.translatedText);
            }
            catch (Exception)
            {
            }
            finally
            {
                // This runs on every path, so the instance holds no callback or client once the
                // translate step ends.
                callback = null;
                if (webclient != null)
                    webclient.Dispose();
                webclient = null;

                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Aborts whichever request step is in flight and drops the callback, so no result is
        /// reported afterwards. It does nothing when no client is held, and any exception from
        /// cancelling is swallowed.
        /// </summary>
        public void Cancel()
        {
            try
            {
                if (webclient != null)
                {
                    webclient.CancelAsync();
                    webclient.Dispose();
                    webclient = null;
                    callback = null;
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Maps the translate reply; the handler reads only responseStatus and
    /// responseData.translatedText.
    /// </summary>
    public class TranslateResult
    {
        [JsonProperty]
        public TranslateResultResponse responseData { get; set; }
        [JsonProperty]
        public string responseDetails { get; set; }
        [JsonProperty]
        public string responseStatus { get; set; }
    }

    /// <summary>
    /// Maps the detect reply; responseData.language is compared with the target language to choose
    /// the next step.
    /// </summary>
    public class DetectResult
    {
        [JsonProperty]
        public DetectResultResponse responseData { get; set; }
        [JsonProperty]
        public string responseDetails { get; set; }
        [JsonProperty]
        public string responseStatus { get; set; }
    }

    public class TranslateResultResponse
    {
        [JsonProperty]
        public string translatedText { get; set; }
        [JsonProperty]
        public string detectedSourceLanguage { get; set; }
    }

    /// <summary>
    /// isReliable and confidence are kept as strings and are not read by the handlers.
    /// </summary>
    public class DetectResultResponse
    {
        [JsonProperty]
        public string language { get; set; }
        [JsonProperty]
        public string isReliable { get; set; }
        [JsonProperty]
        public string confidence { get; set; }
    }
}

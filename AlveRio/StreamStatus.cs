using Newtonsoft.Json;

namespace AlveRio
{
    /// <summary>
    /// Maps one status object from the JSON stream; property names match the JSON keys exactly.
    /// coordinates, geo and place are JSON objects when set, and are kept as they come.
    /// </summary>
    public class StreamStatus
    {
        [JsonProperty]
        public object coordinates { get; set; }
        /// <summary>
        /// Flags and counts such as truncated and retweet_count are kept as strings rather than
        /// being converted to numbers or booleans.
        /// </summary>
        [JsonProperty]
        public string truncated { get; set; }
        [JsonProperty]
        public string created_at{ get; set; }
        [JsonProperty]
        public string favorited { get; set; }
        [JsonProperty]
        public string text { get; set; }
        [JsonProperty]
        public string id { get; set; }
        [JsonProperty]
        public string retweet_count { get; set; }
        [JsonProperty]
        public object geo { get; set; }
        [JsonProperty]
        public string retweeted { get; set; }
        [JsonProperty]
        public string in_reply_to_user_id { get; set; }
        [JsonProperty]
        public UserInStatus user { get; set; }
        [JsonProperty]
        public string source { get; set; }
        [JsonProperty]
        public string in_reply_to_screen_name { get; set; }
        [JsonProperty]
        public object place { get; set; }
        [JsonProperty]
        public string in_reply_to_status_id { get; set; }
        /// <summary>
        /// Set only for a retweet and holds the inner status, which has this same shape.
        /// </summary>
        [JsonProperty]
        public StreamStatus retweeted_status { get; set; }
    }
}

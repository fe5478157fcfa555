/*
 * Holds one user record as a flat set of string properties that Newtonsoft.Json fills by matching
 * each JSON key to a property of the same snake_case name. Every property is a string, so numbers
 * and true/false values arrive as their text, and any key absent from the input leaves its
 * property null.
 */
using Newtonsoft.Json;

namespace AlveRio {
    /// <summary>
    /// Has no logic or validation of its own; callers read and parse the strings themselves.
    /// </summary>
    public class UserInStatus {
        /// <summary>
        /// No name is given to the attribute, so the JSON key must match the property name exactly
        /// as written here; renaming a property breaks its mapping.
        /// </summary>
        [JsonProperty]
        public string profile_background_tile {
            get;
            set;
        }

        [JsonProperty]
        public string name {
            get;
            set;
        }

        [JsonProperty]
        public string profile_sidebar_border_color {
            get;
            set;
        }

        [JsonProperty]
        public string profile_sidebar_fill_color {
            get;
            set;
        }

        [JsonProperty]
        public string location {
            get;
            set;
        }

        [JsonProperty]
        public string profile_image_url {
            get;
            set;
        }

        /// <summary>
        /// Kept as the raw text from the JSON, with no date parsing here; a caller that needs a
        /// time value must convert it.
        /// </summary>
        [JsonProperty]
        public string created_at {
            get;
            set;
        }

        [JsonProperty]
        public string profile_link_color {
            get;
            set;
        }

        [JsonProperty]
        public string follow_request_sent {
            get;
            set;
        }

        [JsonProperty]
        public string url {
            get;
            set;
        }

        [JsonProperty]
        public string contributors_enabled {
            get;
            set;
        }

        /// <summary>
        /// Counts like this one hold text, so a JSON 12 is read as "12" and must be parsed before
        /// any arithmetic.
        /// </summary>
        [JsonProperty]
        public string favourites_count {
            get;
            set;
        }

        [JsonProperty]
        public string utc_offset {
            get;
            set;
        }

        /// <summary>
        /// Because the identifier is text, comparing or sorting ids is done as strings, not
        /// numbers.
        /// </summary>
        [JsonProperty]
        public string id {
            get;
            set;
        }

        [JsonProperty]
        public string profile_use_background_image {
            get;
            set;
        }

        [JsonProperty]
        public string listed_count {
            get;
            set;
        }

        [JsonProperty]
        public string profile_text_color {
            get;
            set;
        }

        [JsonProperty]
        public string followers_count {
            get;
            set;
        }

        [JsonProperty]
        public string lang {
            get;
            set;
        }

        [JsonProperty]
        public string profile_background_color {
            get;
            set;
        }

        [JsonProperty]
        public string notifications {
            get;
            set;
        }

        /// <summary>
        /// Flags like this hold their text form, or null when the key is missing, so bool.TryParse
        /// is a safer check than comparing to one literal spelling.
        /// </summary>
        [JsonProperty]
        public string verified {
            get;
            set;
        }

        [JsonProperty]
        public string time_zone {
            get;
            set;
        }

        [JsonProperty]
        public string geo_enabled {
            get;
            set;
        }

        [JsonProperty]
        public string description {
            get;
            set;
        }

        [JsonProperty]
        public string statuses_count {
            get;
            set;
        }

        [JsonProperty]
        public string friends_count {
            get;
            set;
        }

        [JsonProperty]
        public string profile_background_image_url {
            get;
            set;
        }

        [JsonProperty]
        public string following {
            get;
            set;
        }

        [JsonProperty]
        public string show_all_inline_media {
            get;
            set;
        }

        [JsonProperty]
        public string screen_name {
            get;
            set;
        }
    }
}

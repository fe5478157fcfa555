/*
 * Holds the program's user-scoped settings in one shared, synchronized instance. Each property
 * reads and writes its value through the base class indexer, under the property's own name. When
 * no saved value exists, the settings system converts the default string to the property's type.
 * Other code reads these values live: the ticker stream compares TimelineMode and
 * TimelineTrackwords on every received line and reconnects when either one changes.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;

namespace AlveRio.Properties
{
    /// <summary>
    /// The program's user settings (poll intervals in seconds, URL detection, ticker, proxy, skin).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that the ticker's worker thread and the UI thread can
        /// read settings from one object. Default hands out this one wrapped instance.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// The indexer key must match the property name exactly, because the settings system names
        /// each setting after its property; a mismatch makes the lookup fail at run time. The
        /// getter's cast unboxes the stored value, so the cast type must agree with the property
        /// type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("120")]
        public int GetMensionsInterval { get { return (int)this["GetMensionsInterval"]; } set { this["GetMensionsInterval"] = value; } }

        [UserScopedSetting, DefaultSettingValue("5")]
        public int MensionsCount { get { return (int)this["MensionsCount"]; } set { this["MensionsCount"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool GetMensionsEnable { get { return (bool)this["GetMensionsEnable"]; } set { this["GetMensionsEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("3600")]
        public int GetFriendsInterval { get { return (int)this["GetFriendsInterval"]; } set { this["GetFriendsInterval"] = value; } }

        [UserScopedSetting, DefaultSettingValue("120")]
        public int GetDirectMessageInterval { get { return (int)this["GetDirectMessageInterval"]; } set { this["GetDirectMessageInterval"] = value; } }

        [UserScopedSetting, DefaultSettingValue("5")]
        public int DirectMessagesCount { get { return (int)this["DirectMessagesCount"]; } set { this["DirectMessagesCount"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool GetDirectMessageEnable { get { return (bool)this["GetDirectMessageEnable"]; } set { this["GetDirectMessageEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UrlFindEnable { get { return (bool)this["UrlFindEnable"]; } set { this["UrlFindEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("3")]
        public int UrlInsert { get { return (int)this["UrlInsert"]; } set { this["UrlInsert"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UrlInsertWithTitle { get { return (bool)this["UrlInsertWithTitle"]; } set { this["UrlInsertWithTitle"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool OtositterEnable { get { return (bool)this["OtositterEnable"]; } set { this["OtositterEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TimelineTickerEnable { get { return (bool)this["TimelineTickerEnable"]; } set { this["TimelineTickerEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CosoCommunicationEnable { get { return (bool)this["CosoCommunicationEnable"]; } set { this["CosoCommunicationEnable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseVidalia { get { return (bool)this["UseVidalia"]; } set { this["UseVidalia"] = value; } }

        [UserScopedSetting, DefaultSettingValue("8080")]
        public int LocalProxyPort { get { return (int)this["LocalProxyPort"]; } set { this["LocalProxyPort"] = value; } }

        /// <summary>
        /// This is a number rather than a flag. Twitter.UpdateStatus has a parameter of the same
        /// name: when it is 1, the picture goes with the status to the service, and any other value
        /// sends it to TwitPic. The default of 1 therefore matches the first path.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int UploadPictureToTwitter { get { return (int)this["UploadPictureToTwitter"]; } set { this["UploadPictureToTwitter"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ChangeLRControl { get { return (bool)this["ChangeLRControl"]; } set { this["ChangeLRControl"] = value; } }

        /// <summary>
        /// No DefaultSettingValue is given, so the value is null until a collection is assigned;
        /// code that adds entries must create the collection first.
        /// </summary>
        [UserScopedSetting]
        public StringCollection Hashtags { get { return (StringCollection)this["Hashtags"]; } set { this["Hashtags"] = value; } }

        [UserScopedSetting, DefaultSettingValue("3")]
        public int TimelineSpeed { get { return (int)this["TimelineSpeed"]; } set { this["TimelineSpeed"] = value; } }

        /// <summary>
        /// Compared with TimelineTickerConfigForm.TIMELINEMODE_FOLLOW. That value makes the ticker
        /// read the user stream; any other value makes it read the filter stream of
        /// TimelineTrackwords.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int TimelineMode { get { return (int)this["TimelineMode"]; } set { this["TimelineMode"] = value; } }

        /// <summary>
        /// Sent percent-encoded as the track parameter whenever the ticker is not in follow mode.
        /// Editing it while connected makes the stream drop the connection and reconnect with no
        /// wait.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string TimelineTrackwords { get { return (string)this["TimelineTrackwords"]; } set { this["TimelineTrackwords"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool TimelineFormTopMost { get { return (bool)this["TimelineFormTopMost"]; } set { this["TimelineFormTopMost"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TimelineTranslate { get { return (bool)this["TimelineTranslate"]; } set { this["TimelineTranslate"] = value; } }

        /// <summary>
        /// When true, every wait after a failed connection is four times longer: 10 seconds becomes
        /// 40, and the 60-second wait after a 420 reply becomes 240.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TimelineCalmStream { get { return (bool)this["TimelineCalmStream"]; } set { this["TimelineCalmStream"] = value; } }

        /// <summary>
        /// When true, the stream holds off reconnecting while the mouse rests on the ticker,
        /// checked every half second.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool TimelineNotReconnectMouseStopping { get { return (bool)this["TimelineNotReconnectMouseStopping"]; } set { this["TimelineNotReconnectMouseStopping"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TwitterAplCommandLine { get { return (string)this["TwitterAplCommandLine"]; } set { this["TwitterAplCommandLine"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string TwitterAplCommandArg { get { return (string)this["TwitterAplCommandArg"]; } set { this["TwitterAplCommandArg"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseCustomSkin { get { return (bool)this["UseCustomSkin"]; } set { this["UseCustomSkin"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string CustomSkinFilepath { get { return (string)this["CustomSkinFilepath"]; } set { this["CustomSkinFilepath"] = value; } }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseStaticSkin { get { return (bool)this["UseStaticSkin"]; } set { this["UseStaticSkin"] = value; } }

        /// <summary>
        /// Like Hashtags, this has no default value, so it is null until a collection is assigned.
        /// </summary>
        [UserScopedSetting]
        public StringCollection Accounts { get { return (StringCollection)this["Accounts"]; } set { this["Accounts"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SelectedAccount { get { return (string)this["SelectedAccount"]; } set { this["SelectedAccount"] = value; } }
    }
}

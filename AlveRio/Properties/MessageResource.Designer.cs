namespace AlveRio.Properties {
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MessageResource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MessageResource() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlveRio.Properties.MessageResource", typeof(MessageResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   型付けされたこのリソース クラスを使用して、すべての文字列リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AuthenticationForm_Button_Authentication {
            get {
                return ResourceManager.GetString("AuthenticationForm_Button_Authentication", resourceCulture);
            }
        }
        
        internal static string AuthenticationForm_Button_Close {
            get {
                return ResourceManager.GetString("AuthenticationForm_Button_Close", resourceCulture);
            }
        }
        
        internal static string AuthenticationForm_MSG_ERROR {
            get {
                return ResourceManager.GetString("AuthenticationForm_MSG_ERROR", resourceCulture);
            }
        }
        
        internal static string AuthenticationForm_MSG_SUCCESS {
            get {
                return ResourceManager.GetString("AuthenticationForm_MSG_SUCCESS", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_Appname {
            get {
                return ResourceManager.GetString("AlveRioMainForm_Appname", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_AuthCanceled {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_AuthCanceled", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_AuthTestQuestion {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_AuthTestQuestion", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_AuthTestSuccessed {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_AuthTestSuccessed", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_ErrorHappened {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_ErrorHappened", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_NoAccessToken {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_NoAccessToken", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_NoAccessToken2 {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_NoAccessToken2", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_TweetFailed {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_TweetFailed", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_TwitterErrorReceived {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_TwitterErrorReceived", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_TwitterSuccessRestart {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_TwitterSuccessRestart", resourceCulture);
            }
        }
        
        internal static string AlveRioMainForm_MSG_WaitForAMinute {
            get {
                return ResourceManager.GetString("AlveRioMainForm_MSG_WaitForAMinute", resourceCulture);
            }
        }
        
        internal static string EditForm_GoogleSearchLanguage {
            get {
                return ResourceManager.GetString("EditForm_GoogleSearchLanguage", resourceCulture);
            }
        }
        
        internal static string EditForm_GoogleURL {
            get {
                return ResourceManager.GetString("EditForm_GoogleURL", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_DMFailed {
            get {
                return ResourceManager.GetString("EditForm_MSG_DMFailed", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_DMFailed2 {
            get {
                return ResourceManager.GetString("EditForm_MSG_DMFailed2", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_DMSendConfirm {
            get {
                return ResourceManager.GetString("EditForm_MSG_DMSendConfirm", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_DMSendConfirmTitle {
            get {
                return ResourceManager.GetString("EditForm_MSG_DMSendConfirmTitle", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_DMTooLong {
            get {
                return ResourceManager.GetString("EditForm_MSG_DMTooLong", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_FileSizeOver {
            get {
                return ResourceManager.GetString("EditForm_MSG_FileSizeOver", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_NoAccessToken {
            get {
                return ResourceManager.GetString("EditForm_MSG_NoAccessToken", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_NowAccount {
            get {
                return ResourceManager.GetString("EditForm_MSG_NowAccount", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_SelectImageFile {
            get {
                return ResourceManager.GetString("EditForm_MSG_SelectImageFile", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_SelectImageFileTwitPic {
            get {
                return ResourceManager.GetString("EditForm_MSG_SelectImageFileTwitPic", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_TweetFailed {
            get {
                return ResourceManager.GetString("EditForm_MSG_TweetFailed", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_TweetSendConfirm {
            get {
                return ResourceManager.GetString("EditForm_MSG_TweetSendConfirm", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_TweetSendConfirmTitle {
            get {
                return ResourceManager.GetString("EditForm_MSG_TweetSendConfirmTitle", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_TweetTooLong {
            get {
                return ResourceManager.GetString("EditForm_MSG_TweetTooLong", resourceCulture);
            }
        }
        
        internal static string EditForm_MSG_TwitPicUploadFailed {
            get {
                return ResourceManager.GetString("EditForm_MSG_TwitPicUploadFailed", resourceCulture);
            }
        }
        
        internal static string EditForm_SupportedImageFileFormat {
            get {
                return ResourceManager.GetString("EditForm_SupportedImageFileFormat", resourceCulture);
            }
        }
        
        internal static string EditForm_Title {
            get {
                return ResourceManager.GetString("EditForm_Title", resourceCulture);
            }
        }
        
        internal static string EditForm_WikipediaURL {
            get {
                return ResourceManager.GetString("EditForm_WikipediaURL", resourceCulture);
            }
        }
        
        internal static string OtoConfControl_OnEndRadioText {
            get {
                return ResourceManager.GetString("OtoConfControl_OnEndRadioText", resourceCulture);
            }
        }
        
        internal static string OtoConfControl_OnLogoffRadioText {
            get {
                return ResourceManager.GetString("OtoConfControl_OnLogoffRadioText", resourceCulture);
            }
        }
        
        internal static string OtoConfControl_OnResumeRadioText {
            get {
                return ResourceManager.GetString("OtoConfControl_OnResumeRadioText", resourceCulture);
            }
        }
        
        internal static string OtoConfControl_OnShutdownRadioText {
            get {
                return ResourceManager.GetString("OtoConfControl_OnShutdownRadioText", resourceCulture);
            }
        }
        
        internal static string OtoConfControl_OnSleepRadioText {
            get {
                return ResourceManager.GetString("OtoConfControl_OnSleepRadioText", resourceCulture);
            }
        }
        
        internal static string OtoConfControl_OnStartRadioText {
            get {
                return ResourceManager.GetString("OtoConfControl_OnStartRadioText", resourceCulture);
            }
        }
        
        internal static string Program_MSG_KeyboardHookError {
            get {
                return ResourceManager.GetString("Program_MSG_KeyboardHookError", resourceCulture);
            }
        }
        
        internal static string ScreenCapture_MSG_Copied {
            get {
                return ResourceManager.GetString("ScreenCapture_MSG_Copied", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_CtrlDown {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_CtrlDown", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_CtrlLeft {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_CtrlLeft", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_CtrlRight {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_CtrlRight", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_CtrlUp {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_CtrlUp", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_ChangeAccount {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_ChangeAccount", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_CloseDialog {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_CloseDialog", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_FocusChange {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_FocusChange", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_FocusToHelp {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_FocusToHelp", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_GetFollowerList {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_GetFollowerList", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_GoogleSearch {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_GoogleSearch", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_HideDialog {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_HideDialog", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_InsertRT {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_InsertRT", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_MoveDialogDown {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_MoveDialogDown", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_MoveDialogToLeft {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_MoveDialogToLeft", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_MoveDialogToRight {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_MoveDialogToRight", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_MoveDialogUp {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_MoveDialogUp", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_NowPlaying {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_NowPlaying", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_Revert {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_Revert", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_SendToTwitter {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_SendToTwitter", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_ShowEmojiInput {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_ShowEmojiInput", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_ToggleClearMode {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_ToggleClearMode", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_TogglePictureUploadMode {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_TogglePictureUploadMode", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_ToggleShowHelp {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_ToggleShowHelp", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_ToggleTweetAndDM {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_ToggleTweetAndDM", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_ToggleUrlDetect {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_ToggleUrlDetect", resourceCulture);
            }
        }
        
        internal static string ShortCutKeyHelpForm_MSG_WikipediaSearch {
            get {
                return ResourceManager.GetString("ShortCutKeyHelpForm_MSG_WikipediaSearch", resourceCulture);
            }
        }
        
        internal static string SkinConfigForm_MSG_SelectSkinFile {
            get {
                return ResourceManager.GetString("SkinConfigForm_MSG_SelectSkinFile", resourceCulture);
            }
        }
        
        internal static string SkinConfigForm_SkinFileFormat {
            get {
                return ResourceManager.GetString("SkinConfigForm_SkinFileFormat", resourceCulture);
            }
        }
        
        internal static string ThreadStatusForm_ButtonRun {
            get {
                return ResourceManager.GetString("ThreadStatusForm_ButtonRun", resourceCulture);
            }
        }
        
        internal static string ThreadStatusForm_ButtonStop {
            get {
                return ResourceManager.GetString("ThreadStatusForm_ButtonStop", resourceCulture);
            }
        }
        
        internal static string ThreadStatusForm_LabelNG {
            get {
                return ResourceManager.GetString("ThreadStatusForm_LabelNG", resourceCulture);
            }
        }
        
        internal static string ThreadStatusForm_LabelOK {
            get {
                return ResourceManager.GetString("ThreadStatusForm_LabelOK", resourceCulture);
            }
        }
        
        internal static string TimelineTickerControl_About {
            get {
                return ResourceManager.GetString("TimelineTickerControl_About", resourceCulture);
            }
        }
        
        internal static string TimelineTickerControl_DaysAgo {
            get {
                return ResourceManager.GetString("TimelineTickerControl_DaysAgo", resourceCulture);
            }
        }
        
        internal static string TimelineTickerControl_HoursAgo {
            get {
                return ResourceManager.GetString("TimelineTickerControl_HoursAgo", resourceCulture);
            }
        }
        
        internal static string TimelineTickerControl_InSeconds {
            get {
                return ResourceManager.GetString("TimelineTickerControl_InSeconds", resourceCulture);
            }
        }
        
        internal static string TimelineTickerControl_MinutesAgo {
            get {
                return ResourceManager.GetString("TimelineTickerControl_MinutesAgo", resourceCulture);
            }
        }
        
        internal static string TimelineTickerControl_TranslateMark {
            get {
                return ResourceManager.GetString("TimelineTickerControl_TranslateMark", resourceCulture);
            }
        }
        
        internal static string TwitPic_MSG_ResponseWaiting {
            get {
                return ResourceManager.GetString("TwitPic_MSG_ResponseWaiting", resourceCulture);
            }
        }
        
        internal static string TwitPic_MSG_Sending {
            get {
                return ResourceManager.GetString("TwitPic_MSG_Sending", resourceCulture);
            }
        }
        
        internal static string Twitter_MSG_AuthTesting {
            get {
                return ResourceManager.GetString("Twitter_MSG_AuthTesting", resourceCulture);
            }
        }
        
        internal static string Twitter_MSG_DMSending {
            get {
                return ResourceManager.GetString("Twitter_MSG_DMSending", resourceCulture);
            }
        }
        
        internal static string Twitter_MSG_GettingAccessToken {
            get {
                return ResourceManager.GetString("Twitter_MSG_GettingAccessToken", resourceCulture);
            }
        }
        
        internal static string Twitter_MSG_GettingRequestToken {
            get {
                return ResourceManager.GetString("Twitter_MSG_GettingRequestToken", resourceCulture);
            }
        }
        
        internal static string Twitter_MSG_Sending {
            get {
                return ResourceManager.GetString("Twitter_MSG_Sending", resourceCulture);
            }
        }
    }
}

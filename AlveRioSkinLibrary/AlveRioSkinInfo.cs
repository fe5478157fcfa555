/*
 * Holds the visual settings of a skin as public properties, gives them defaults, and moves them to
 * and from files. Reflection drives both directions: every non-null public property of a handled
 * type is written as a "Name,Tag,Value" line, and each line read back is matched to a property by
 * name. A skin file is those lines, GZip-compressed, then XORed with one random byte that is
 * stored as the file's first byte. A project file is the same kind of plain text lines without
 * images, icons or Int32 values. LoadSkinFileWithCheckSerial wraps loading with a check of two
 * stored hash codes against ones computed on this machine, and it resets everything to defaults
 * when that check rejects the skin. Image and Icon values are disposed by ClearImages, which
 * callers run before SetDefault when a skin is discarded.
 */
using System;

namespace AlveRioSkinLibrary
{
    /// <summary>
    /// CosoTwスキンの情報を保持するクラス
    /// </summary>
    public class AlveRioSkinInfo
    {
        //ユーティリティのバージョン
        //rev.1.1.0.0

        #region "Public-Properties"
        /// <summary>
        /// スキンを読み込んだかどうか
        /// </summary>
        public bool Loaded { get; internal set; }

        /// <summary>
        /// スキン変更ダイアログ内で選択可能かどうか
        /// </summary>
        public bool ChangeEnable { get; set; }

        /// <summary>
        /// CosoTwのスキン名
        /// </summary>
        public string AlveRioSkinName { get; set; }

        /// <summary>
        /// CosoTwスキンのバージョン
        /// </summary>
        public string AlveRioSkinVersion { get; set; }

        /// <summary>
        /// CosoTwスキンの著作権
        /// </summary>
        public string AlveRioSkinCopyright { get; set; }

        /// <summary>
        /// CosoTwのユーザ部会に追加するアイコン
        /// </summary>
        public System.Drawing.Icon AlveRioIcon { get; set; }

        /// <summary>
        /// CosoTwのユーザ部会に追加するアイコンファイルのパス
        /// </summary>
        public string AlveRioIconFilepath { get; set; }

        /// <summary>
        /// Spashウインドウの背景画像
        /// </summary>
        public System.Drawing.Image SplashBackgroundImage { get; set; }

        /// <summary>
        /// Splashウインドウの背景画像ファイルのパス
        /// </summary>
        public string SplashBackgroundImageFilepath { get; set; }

        /// <summary>
        /// Splashウインドウの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout SplashBackgroundImageLayout { get; set; }

        /// <summary>
        /// Splashウインドウの左上に表示する画像
        /// </summary>
        public System.Drawing.Image SplashIconImage { get; set; }

        /// <summary>
        /// Splashウインドウの左上に表示する画像ファイルのパス
        /// </summary>
        public string SplashIconImageFilepath { get; set; }

        /// <summary>
        /// Splashウインドウの左上に表示する画像を表示するか
        /// </summary>
        public bool ShowSplashIconImage { get; set; }

        /// <summary>
        /// Splashウインドウの"AlveRio"の色
        /// </summary>
        public System.Drawing.Color SplashTitleColor { get; set; }

        /// <summary>
        /// Splashウインドウの"Version"の色
        /// </summary>
        public System.Drawing.Color SplashVersionColor { get; set; }

        /// <summary>
        /// Splashウインドウの背景色
        /// </summary>
        public System.Drawing.Color SplashBackColor { get; set; }

        /// <summary>
        /// Splashウインドウの透過色を使用するかどうか
        /// </summary>
        public bool SplashTransparentKeyEnable { get; set; }

        /// <summary>
        /// Splashウインドウの透過色
        /// </summary>
        public System.Drawing.Color SplashTransparentKey { get; set; }

        /// <summary>
        /// Splashウインドウの透明度
        /// </summary>
        public double SplashOpacity { get; set; }

        /// <summary>
        /// ツイートウインドウの"ツイート文編集"ラベルの文字色
        /// </summary>
        public System.Drawing.Color EditTitleLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"DM編集"ラベルの文字色
        /// </summary>
        public System.Drawing.Color EditDMTitleLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"返信編集"ラベルの文字色
        /// </summary>
        public System.Drawing.Color EditMensionTitleLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"投稿文URLリンク検出"ラベルの文字色(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Color EditUrlDetectLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"投稿文URLリンク検出"ラベルの文字色(DM入力時)
        /// </summary>
        public System.Drawing.Color EditDMUrlDetectLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"投稿文URLリンク検出"ラベルの文字色(返信入力時)
        /// </summary>
        public System.Drawing.Color EditMensionUrlDetectLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"Toアカウント"ラベルの文字色
        /// </summary>
        public System.Drawing.Color EditToLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"添付画像サイズ"ラベルの文字色(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Color EditPictureSizeLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"添付画像サイズ"ラベルの文字色(DM入力時)
        /// </summary>
        public System.Drawing.Color EditDMPictureSizeLabelColor { get; set; }

        /// <summary>
        /// ツイートウインドウの背景色(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Color EditBackColor { get; set; }

        /// <summary>
        /// ツイートウインドウの背景色(DM入力時)
        /// </summary>
        public System.Drawing.Color EditDMBackColor { get; set; }

        /// <summary>
        /// ツイートウインドウの背景色(返信入力時)
        /// </summary>
        public System.Drawing.Color EditMensionBackColor { get; set; }

        /// <summary>
        /// ツイートウインドウの投稿文入力欄の背景色(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Color EditBoxColor { get; set; }

        /// <summary>
        /// ツイートウインドウの投稿文入力欄の文字色(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Color EditBoxForeColor { get; set; }

        /// <summary>
        /// ツイートウインドウの投稿文入力欄の背景色(DM入力時)
        /// </summary>
        public System.Drawing.Color EditBoxDMColor { get; set; }

        /// <summary>
        /// ツイートウインドウの投稿文入力欄の文字色(DM入力時)
        /// </summary>
        public System.Drawing.Color EditBoxDMForeColor { get; set; }

        /// <summary>
        /// ツイートウインドウの投稿文入力欄の背景色(返信入力時)
        /// </summary>
        public System.Drawing.Color EditBoxMensionColor { get; set; }

        /// <summary>
        /// ツイートウインドウの投稿文入力欄の文字色(返信入力時)
        /// </summary>
        public System.Drawing.Color EditBoxMensionForeColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"Toアカウント"テキストボックスの文字色
        /// </summary>
        public System.Drawing.Color ToEditBoxForeColor { get; set; }

        /// <summary>
        /// ツイートウインドウの"Toアカウント"テキストボックスの背景色
        /// </summary>
        public System.Drawing.Color ToEditBoxColor { get; set; }

        /// <summary>
        /// ツイートウインドウの透明度(1.0で不透明)
        /// </summary>
        public double HakkiriOpacity { get; set; }

        /// <summary>
        /// ツイートウインドウの背景画像(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Image EditBackgroundImage { get; set; }

        /// <summary>
        /// ツイートウインドウの背景ファイルのパス(ツイート，RT入力時)
        /// </summary>
        public string EditBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ツイートウインドウの背景画像配置(ツイート，RT入力時)
        /// </summary>
        public System.Windows.Forms.ImageLayout EditBackgroundImageLayout { get; set; }

        /// <summary>
        /// ツイートウインドウの背景画像(DM入力時)
        /// </summary>
        public System.Drawing.Image EditDMBackgroundImage { get; set; }

        /// <summary>
        /// ツイートウインドウの背景ファイルのパス(DM入力時)
        /// </summary>
        public string EditDMBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ツイートウインドウの背景画像配置(DM入力時)
        /// </summary>
        public System.Windows.Forms.ImageLayout EditDMBackgroundImageLayout { get; set; }

        /// <summary>
        /// ツイートウインドウの背景画像(返信入力時)
        /// </summary>
        public System.Drawing.Image EditMensionBackgroundImage { get; set; }

        /// <summary>
        /// ツイートウインドウの背景ファイルのパス(返信入力時)
        /// </summary>
        public string EditMensionBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ツイートウインドウの背景画像配置(返信入力時)
        /// </summary>
        public System.Windows.Forms.ImageLayout EditMensionBackgroundImageLayout { get; set; }

        /// <summary>
        /// ユーザ部会Formの情報で使用するActiveOpacity
        /// </summary>
        public double ActiveOpacity { get; set; }

        /// <summary>
        /// ユーザ部会Formの情報で使用するDeactiveOpacity
        /// </summary>
        public double DeactiveOpacity { get; set; }

        /// <summary>
        /// ツイートウインドウに透過色を使用するか(ツイート，RT入力時)
        /// </summary>
        public bool EditTransparentKeyEnable { get; set; }

        /// <summary>
        /// ツイートウインドウの透過色(ツイート，RT入力時)
        /// </summary>
        public System.Drawing.Color EditTransparentKey { get; set; }

        /// <summary>
        /// ツイートウインドウに透過色を使用するか(DM入力時)
        /// </summary>
        public bool EditDMTransparentKeyEnable { get; set; }

        /// <summary>
        /// ツイートウインドウの透過色(DM入力時)
        /// </summary>
        public System.Drawing.Color EditDMTransparentKey { get; set; }

        /// <summary>
        /// ツイートウインドウに透過色を使用するか(返信入力時)
        /// </summary>
        public bool EditMensionTransparentKeyEnable { get; set; }

        /// <summary>
        /// ツイートウインドウの透過色(返信入力時)
        /// </summary>
        public System.Drawing.Color EditMensionTransparentKey { get; set; }

        /// <summary>
        /// ツイートウインドウの添付画像プレビューPictureBoxの背景画像
        /// </summary>
        public System.Drawing.Image PictureBoxBackgroundImage { get; set; }

        /// <summary>
        /// ツイートウインドウの添付画像プレビューPictureBoxの背景ファイルのパス
        /// </summary>
        public string PictureBoxBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ツイートウインドウの添付画像プレビューPictureBoxの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout PictureBoxBackgroundImageLayout { get; set; }

        /// <summary>
        /// screen_name補完候補リストの背景色
        /// </summary>
        public System.Drawing.Color AccountAutoCompleteBackColor { get; set; }

        /// <summary>
        /// screen_name補完候補リストの透明度
        /// </summary>
        public double AccountAutoCompleteActiveOpacity { get; set; }

        /// <summary>
        /// screen_name補完候補リストの透過色を使用する場合の透明度
        /// </summary>
        public double AccountAutoCompleteDeactiveOpacity { get; set; }

        /// <summary>
        /// screen_name補完候補リストの選択色
        /// </summary>
        public System.Drawing.Color AccountAutoCompleteSelectColor { get; set; }

        /// <summary>
        /// screen_name補完候補リストの選択色(返信の場合)
        /// </summary>
        public System.Drawing.Color AccountAutoCompleteMensionSelectColor { get; set; }

        /// <summary>
        /// screen_name補完候補リストの背景画像
        /// </summary>
        public System.Drawing.Image AccountAutoCompleteBackgroundImage { get; set; }

        /// <summary>
        /// screen_name補完候補リストの背景ファイルのパス
        /// </summary>
        public string AccountAutoCompleteBackgroundImageFilepath { get; set; }

        /// <summary>
        /// screen_name補完候補リストの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout AccountAutoCompleteBackgroundImageLayout { get; set; }

        /// <summary>
        /// screen_name補完候補リストの文字色
        /// </summary>
        public System.Drawing.Color AccountAutoCompleteForeColor { get; set; }

        /// <summary>
        /// Hash補完候補リストの背景色
        /// </summary>
        public System.Drawing.Color HashAutoCompleteBackColor { get; set; }

        /// <summary>
        /// Hash補完候補リストの透明度
        /// </summary>
        public double HashAutoCompleteActiveOpacity { get; set; }

        /// <summary>
        /// Hash補完候補リストの透過色を使用する場合の透明度
        /// </summary>
        public double HashAutoCompleteDeactiveOpacity { get; set; }

        /// <summary>
        /// Hash補完候補リストの選択色
        /// </summary>
        public System.Drawing.Color HashAutoCompleteSelectColor { get; set; }

        /// <summary>
        /// Hash補完候補リストの選択色(返信の場合)
        /// </summary>
        public System.Drawing.Color HashAutoCompleteMensionSelectColor { get; set; }

        /// <summary>
        /// Hash補完候補リストの背景画像
        /// </summary>
        public System.Drawing.Image HashAutoCompleteBackgroundImage { get; set; }

        /// <summary>
        /// Hash補完候補リストの背景ファイルのパス
        /// </summary>
        public string HashAutoCompleteBackgroundImageFilepath { get; set; }

        /// <summary>
        /// Hash補完候補リストの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout HashAutoCompleteBackgroundImageLayout { get; set; }

        /// <summary>
        /// Hash補完候補リストの文字色
        /// </summary>
        public System.Drawing.Color HashAutoCompleteForeColor { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの背景色
        /// </summary>
        public System.Drawing.Color ProcessingBackColor { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの文字色
        /// </summary>
        public System.Drawing.Color ProcessingForeColor { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの背景画像
        /// </summary>
        public System.Drawing.Image ProcessingBackgroundImage { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの背景ファイルのパス
        /// </summary>
        public string ProcessingBackgroundImageFilepath { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout ProcessingBackgroundImageLayout { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームに透過色を使用するかどうか
        /// </summary>
        public bool ProcessingTransparentKeyEnable { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの透過色
        /// </summary>
        public System.Drawing.Color ProcessingTransparentKey { get; set; }

        /// <summary>
        /// 通信中,処理中失敗を表示するフォームの透明度
        /// </summary>
        public double ProcessingOpacity { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景画像
        /// </summary>
        public System.Drawing.Image ShortCutHelpActiveBackgroundImage { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景画像のファイルパス
        /// </summary>
        public string ShortCutHelpActiveBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout ShortCutHelpActiveBackgroundImageLayout { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景画像(非アクティブ時)
        /// </summary>
        public System.Drawing.Image ShortCutHelpDeactiveBackgroundImage { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景画像のファイルパス
        /// </summary>
        public string ShortCutHelpDeactiveBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景画像配置(非アクティブ時)
        /// </summary>
        public System.Windows.Forms.ImageLayout ShortCutHelpDeactiveBackgroundImageLayout { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景色
        /// </summary>
        public System.Drawing.Color ShortCutHelpActiveBackColor { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム背景色(非アクティブ時)
        /// </summary>
        public System.Drawing.Color ShortCutHelpDeactiveBackColor { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム透明度
        /// </summary>
        public double ShortCutHelpActiveOpacity { get; set; }

        /// <summary>
        /// ショートカットキーヘルプのフォーム透明度(非アクティブ時)
        /// </summary>
        public double ShortCutHelpDeactiveOpacity { get; set; }

        /// <summary>
        /// ショートカットキーヘルプの選択行の背景色
        /// </summary>
        public System.Drawing.Color ShortCutHelpSelectColor { get; set; }

        /// <summary>
        /// ショートカットキーヘルプの選択行の文字色
        /// </summary>
        public System.Drawing.Color ShortCutHelpForeColor { get; set; }

        /// <summary>
        /// ショートカットキーヘルプの選択行の透過色を使用するか
        /// </summary>
        public bool ShortCutHelpTransparentKeyEnable { get; set; }

        /// <summary>
        /// ショートカットキーヘルプの選択行の透過色
        /// </summary>
        public System.Drawing.Color ShortCutHelpTransparentKey { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景色
        /// </summary>
        public System.Drawing.Color TickerBackColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームのボタンの背景色
        /// </summary>
        public System.Drawing.Color TickerButtonBackColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの停止ボタンの背景色
        /// </summary>
        public System.Drawing.Color TickerStopButtonBackColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景画像
        /// </summary>
        public System.Drawing.Image TickerBackgroundImage { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景ファイルのパス
        /// </summary>
        public string TickerBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout TickerBackgroundImageLayout { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの文字色
        /// </summary>
        public System.Drawing.Color TickerForeColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの強調文字色
        /// </summary>
        public System.Drawing.Color TickerWaringForeColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景色
        /// </summary>
        public System.Drawing.Color TickerControlBackColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景画像
        /// </summary>
        public System.Drawing.Image TickerControlBackgroundImage { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景ファイルのパス
        /// </summary>
        public string TickerControlBackgroundImageFilepath { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout TickerControlBackgroundImageLayout { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームの文字色
        /// </summary>
        public System.Drawing.Color TickerControlForeColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの制御フォームのフォローモードでの検索ラベル部分の強調文字色
        /// </summary>
        public System.Drawing.Color TickerControlFollowerForeColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの流れるテキストの背景色
        /// </summary>
        public System.Drawing.Color TickerAreaBackColor { get; set; }

        /// <summary>
        /// ツイッタープレイヤの流れるテキストの文字色
        /// </summary>
        public System.Drawing.Color TickerStringColor { get; set; }

        /// <summary>
        /// URL挿入ウインドウの背景色
        /// </summary>
        public System.Drawing.Color UrlInsertBackColor { get; set; }

        /// <summary>
        /// URL挿入ウインドウの文字色
        /// </summary>
        public System.Drawing.Color UrlInsertForeColor { get; set; }

        /// <summary>
        /// URL挿入ウインドウの背景画像
        /// </summary>
        public System.Drawing.Image UrlInsertBackgroundImage { get; set; }

        /// <summary>
        /// URL挿入ウインドウの背景ファイルのパス
        /// </summary>
        public string UrlInsertBackgroundImageFilepath { get; set; }

        /// <summary>
        /// URL挿入ウインドウの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout UrlInsertBackgroundImageLayout { get; set; }

        /// <summary>
        /// URL挿入ウインドウに透過色を使用するかどうか
        /// </summary>
        public bool UrlInsertTransparentKeyEnable { get; set; }

        /// <summary>
        /// URL挿入ウインドウの透過色
        /// </summary>
        public System.Drawing.Color UrlInsertTransparentKey { get; set; }

        /// <summary>
        /// URL挿入ウインドウの透明度
        /// </summary>
        public double UrlInsertOpacity { get; set; }

        /// <summary>
        /// シリアル使用可能かどうか
        /// </summary>
        public bool SerialHashSet { get; set; }

        /// <summary>
        /// シリアルチェックの結果 Hashコード1
        /// </summary>
        public int SerialHash1 { get; set; }

        /// <summary>
        /// シリアルチェックの結果 Hashコード2
        /// </summary>
        public int SerialHash2 { get; set; }

        /// <summary>
        /// エモジ投稿フォームの背景色
        /// </summary>
        public System.Drawing.Color EmojiInputFormBackColor { get; set; }

        /// <summary>
        /// エモジ投稿フォームの文字色
        /// </summary>
        public System.Drawing.Color EmojiInputFormForeColor { get; set; }

        /// <summary>
        /// エモジ投稿フォームのボタンの背景色
        /// </summary>
        public System.Drawing.Color EmojiInputButtonBackColor { get; set; }

        /// <summary>
        /// エモジ投稿フォームのボタンの文字色
        /// </summary>
        public System.Drawing.Color EmojiInputButtonForeColor { get; set; }

        /// <summary>
        /// エモジ投稿フォームの背景画像
        /// </summary>
        public System.Drawing.Image EmojiInputFormBackgroundImage { get; set; }

        /// <summary>
        /// エモジ投稿フォームの背景ファイルのパス
        /// </summary>
        public string EmojiInputFormBackgroundImageFilepath { get; set; }

        /// <summary>
        /// エモジ投稿フォームの背景画像配置
        /// </summary>
        public System.Windows.Forms.ImageLayout EmojiInputFormBackgroundImageLayout { get; set; }

        /// <summary>
        /// エモジ投稿フォームに透過色を使用するか
        /// </summary>
        public bool EmojiInputFormTransparentKeyEnable { get; set; }

        /// <summary>
        /// エモジ投稿フォームの透過色
        /// </summary>
        public System.Drawing.Color EmojiInputFormTransparentKey { get; set; }

        /// <summary>
        /// エモジ投稿フォームの透明度
        /// </summary>
        public double EmojiInputFormOpacity { get; set; }

        #endregion

        #region "Private-Members"
        //CosoTwスキンファイル内に記述する画像配置定義
        //それぞれ短縮表現
        private const string IMAGELAYOUT_NONE = "IMAGELAYOUT_NONE";
        /// <summary>
        /// These tokens are the text written after ",ImageLayout," in skin and project files.
        /// StringToImageLayout compares them ignoring case, so renaming a token makes files saved
        /// with the old text load as None.
        /// </summary>
        private const string IMAGELAYOUT_CENTER = "IMAGELAYOUT_CENTER";
        private const string IMAGELAYOUT_STRETCH = "IMAGELAYOUT_STRETCH";
        private const string IMAGELAYOUT_TILE = "IMAGELAYOUT_TILE";
        private const string IMAGELAYOUT_ZOOM = "IMAGELAYOUT_ZOOM";
        #endregion

        /// <summary>
        /// AlveRioSkinInfo.AlveRioSkinInfo
        /// AlveRioSkinInfo Construction
        /// </summary>
        /// <remarks></remarks>
        public AlveRioSkinInfo()
        {
            // On a new object every Image and Icon property is still null, so ClearImages finds
            // nothing to dispose here. Together the two calls give construction the same state
            // that the discard paths in LoadSkinFileWithCheckSerial produce.
            SetDefault();

            ClearImages();
        }

        /// <summary>
        /// AlveRioSkinInfo.SetDefault
        /// 初期値を設定
        /// </summary>
        /// <remarks></remarks>
        public void SetDefault()
        {
            // Only LoadSkinFile sets Loaded to true, so after a reset the object reports no loaded
            // skin until the next successful LoadSkinFile.
            Loaded = false;

            ChangeEnable = true;

            // These name and version values stay in any skin saved from a default object unless a
            // caller replaces them first.
            AlveRioSkinName = "default";
            AlveRioSkinVersion = "1.0";
            AlveRioSkinCopyright = "";

            // File paths default to the empty string rather than null. The writers skip null
            // values, so each path still produces a line such as "AlveRioIconFilepath,string,",
            // which splits into three parts and reads back as an empty string.
            AlveRioIconFilepath = "";

            SplashBackgroundImageFilepath = "";
            // Background layouts default to None for every form except the attachment preview box,
            // which defaults to Center further down.
            SplashBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            SplashIconImageFilepath = "";
            ShowSplashIconImage = true;
            // Each transparent key defaults to the same colour as its form's back colour,
            // Aquamarine for both here, and the enable flag starts out false.
            SplashTitleColor = System.Drawing.Color.MidnightBlue;
            SplashVersionColor = System.Drawing.Color.MidnightBlue;
            SplashBackColor = System.Drawing.Color.Aquamarine;
            SplashTransparentKeyEnable = false;
            SplashTransparentKey = System.Drawing.Color.Aquamarine;
            // Opacity defaults in this method range from 0.2 to 1.0. Nothing in this class clamps
            // a loaded opacity, so a file can set any double.
            SplashOpacity = 0.5;

            // Title labels default to black and the URL-detection labels to red in all three input
            // modes, so each mode can be recoloured on its own.
            EditTitleLabelColor = System.Drawing.Color.Black;
            EditDMTitleLabelColor = System.Drawing.Color.Black;
            EditMensionTitleLabelColor = System.Drawing.Color.Black;
            EditUrlDetectLabelColor = System.Drawing.Color.Red;
            EditDMUrlDetectLabelColor = System.Drawing.Color.Red;
            EditMensionUrlDetectLabelColor = System.Drawing.Color.Red;
            EditToLabelColor = System.Drawing.Color.Black;
            EditPictureSizeLabelColor = System.Drawing.Color.Black;
            EditDMPictureSizeLabelColor = System.Drawing.Color.Black;
            EditBackgroundImageFilepath = "";
            EditBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            EditDMBackgroundImageFilepath = "";
            EditDMBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            EditMensionBackgroundImageFilepath = "";
            EditMensionBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            PictureBoxBackgroundImageFilepath = "";
            PictureBoxBackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;

            // FromArgb(255, r, g, b) gives fully opaque colours. The normal, DM and reply back
            // colours (153,255,255), (0,255,51) and (255,204,204) are reused as each mode's edit
            // box colour and transparent key.
            EditBackColor = System.Drawing.Color.FromArgb(255, 153, 255, 255);
            EditDMBackColor = System.Drawing.Color.FromArgb(255, 0, 255, 51);
            EditMensionBackColor = System.Drawing.Color.FromArgb(255, 255, 204, 204);
            EditBoxColor = System.Drawing.Color.FromArgb(255, 153, 255, 255);
            EditBoxForeColor = System.Drawing.Color.Black;
            EditBoxDMColor = System.Drawing.Color.FromArgb(255, 0, 255, 51);
            EditBoxDMForeColor = System.Drawing.Color.Black;
            EditBoxMensionColor = System.Drawing.Color.FromArgb(255, 255, 204, 204);
            EditBoxMensionForeColor = System.Drawing.Color.Black;
            // The recipient box reuses the DM green (0,255,51) as its background, with dark red
            // text.
            ToEditBoxColor = System.Drawing.Color.FromArgb(255, 0, 255, 51);
            ToEditBoxForeColor = System.Drawing.Color.DarkRed;
            EditTransparentKeyEnable = false;
            EditTransparentKey = System.Drawing.Color.FromArgb(255, 153, 255, 255);
            EditDMTransparentKeyEnable = false;
            EditDMTransparentKey = System.Drawing.Color.FromArgb(255, 0, 255, 51);
            EditMensionTransparentKeyEnable = false;
            EditMensionTransparentKey = System.Drawing.Color.FromArgb(255, 255, 204, 204);
            // HakkiriOpacity is the edit window's opacity; 0.95 leaves it slightly see-through by
            // default.
            HakkiriOpacity = 0.95;

            // ActiveOpacity and DeactiveOpacity default to 0.6 and 0.2, the lowest defaults set in
            // this method.
            ActiveOpacity = 0.6;
            DeactiveOpacity = 0.2;

            AccountAutoCompleteBackgroundImageFilepath = "";
            AccountAutoCompleteBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            AccountAutoCompleteBackColor = System.Drawing.Color.WhiteSmoke;
            // Both completion lists default to fully opaque (1.0) and use 0.5 as the second
            // opacity value.
            AccountAutoCompleteActiveOpacity = 1.0;
            AccountAutoCompleteDeactiveOpacity = 0.5;
            AccountAutoCompleteSelectColor = System.Drawing.Color.SkyBlue;
            // The selection colour differs between normal input (SkyBlue) and reply input (Pink)
            // in both the account and hash completion lists.
            AccountAutoCompleteMensionSelectColor = System.Drawing.Color.Pink;
            AccountAutoCompleteForeColor = System.Drawing.Color.Black;

            HashAutoCompleteBackgroundImageFilepath = "";
            HashAutoCompleteBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            HashAutoCompleteBackColor = System.Drawing.Color.WhiteSmoke;
            HashAutoCompleteActiveOpacity = 1.0;
            HashAutoCompleteDeactiveOpacity = 0.5;
            HashAutoCompleteSelectColor = System.Drawing.Color.SkyBlue;
            HashAutoCompleteMensionSelectColor = System.Drawing.Color.Pink;
            HashAutoCompleteForeColor = System.Drawing.Color.Black;

            ProcessingBackgroundImageFilepath = "";
            ProcessingBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            // The processing form's transparent key defaults to its own back colour, SkyBlue, with
            // the key disabled.
            ProcessingBackColor = System.Drawing.Color.SkyBlue;
            ProcessingForeColor = System.Drawing.Color.Black;
            ProcessingTransparentKeyEnable = false;
            ProcessingTransparentKey = System.Drawing.Color.SkyBlue;
            ProcessingOpacity = 0.6;

            ShortCutHelpActiveBackgroundImageFilepath = "";
            ShortCutHelpActiveBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            ShortCutHelpDeactiveBackgroundImageFilepath = "";
            ShortCutHelpDeactiveBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            // The shortcut help form has separate active and inactive back colours and opacities,
            // both opacities defaulting to 1.0.
            ShortCutHelpActiveBackColor = System.Drawing.Color.White;
            ShortCutHelpDeactiveBackColor = System.Drawing.Color.WhiteSmoke;
            ShortCutHelpActiveOpacity = 1.0;
            ShortCutHelpDeactiveOpacity = 1.0;
            ShortCutHelpSelectColor = System.Drawing.Color.SkyBlue;
            ShortCutHelpForeColor = System.Drawing.Color.Black;
            ShortCutHelpTransparentKeyEnable = false;
            ShortCutHelpTransparentKey = System.Drawing.Color.White;

            TickerBackgroundImageFilepath = "";
            TickerBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            TickerControlBackgroundImageFilepath = "";
            TickerControlBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            // SystemColors.Control is a system colour, but saving writes it as its ToArgb integer
            // and loading rebuilds it with FromArgb. A reloaded skin therefore holds a fixed
            // colour, not one that follows later changes to the system theme.
            TickerBackColor = System.Drawing.SystemColors.Control;
            TickerButtonBackColor = System.Drawing.SystemColors.Control;
            TickerStopButtonBackColor = System.Drawing.Color.Red;
            TickerForeColor = System.Drawing.Color.Black;
            TickerWaringForeColor = System.Drawing.Color.Red;
            TickerControlBackColor = System.Drawing.SystemColors.Control;
            TickerControlForeColor = System.Drawing.Color.Black;
            TickerControlFollowerForeColor = System.Drawing.Color.Blue;
            TickerAreaBackColor = System.Drawing.SystemColors.Control;
            TickerStringColor = System.Drawing.Color.Black;

            // URL insert defaults: SkyBlue background, black text, white transparent key left
            // disabled, and 0.95 opacity.
            UrlInsertBackColor = System.Drawing.Color.SkyBlue;
            UrlInsertForeColor = System.Drawing.Color.Black;
            UrlInsertTransparentKeyEnable = false;
            UrlInsertBackgroundImageFilepath = "";
            UrlInsertBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            UrlInsertTransparentKey = System.Drawing.Color.White;
            UrlInsertOpacity = 0.95;

            EmojiInputFormBackColor = System.Drawing.SystemColors.Control;
            EmojiInputFormForeColor = System.Drawing.Color.Black;
            EmojiInputButtonBackColor = System.Drawing.SystemColors.Control;
            EmojiInputButtonForeColor = System.Drawing.Color.Black;
            // This is the only image that SetDefault itself sets to null. SetDefault disposes
            // nothing, so code that needs the old bitmaps released calls ClearImages first, as the
            // discard paths do.
            EmojiInputFormBackgroundImage = null;
            EmojiInputFormBackgroundImageFilepath = "";
            EmojiInputFormBackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            EmojiInputFormTransparentKeyEnable = false;
            EmojiInputFormTransparentKey = System.Drawing.Color.White;
            EmojiInputFormOpacity = 1.0;

            // After loading, LoadSkinFileWithCheckSerial reads SerialHashSet to choose its branch,
            // so a reset must restore the "no serial recorded" state.
            SerialHashSet = false;
            SerialHash1 = 0;
            SerialHash2 = 0;
        }

        /// <summary>
        /// AlveRioSkinInfo.ClearImages
        /// 所持している画像リソースすべてをクリアする
        /// </summary>
        /// <remarks></remarks>
        public void ClearImages()
        {
            // Every public Image and Icon property is disposed and set to null. File paths and all
            // other values stay as they are.
            //リフレクションによりプロパティを取得
            System.Reflection.PropertyInfo[] properties = typeof(AlveRioSkinInfo).GetProperties();

            // The property list is walked by reflection, so a new Image or Icon property is
            // covered here without changes to this method.
            object value;

            foreach (var property in properties)
            {
                //プロパティの値を取得する
                value = property.GetValue(this, null);
                // Value types such as Color and double are boxed and never null, so only
                // reference-typed properties can be skipped by this test. Strings fail both type
                // tests below and are left untouched.
                if (value != null)
                {
                    if (value is System.Drawing.Image)
                    {
                        //Imageを初期化
                        ((System.Drawing.Image)value).Dispose();
                        // Setting null after Dispose means a later ClearImages or save sees no
                        // value, and the writers then skip it, instead of reaching a disposed
                        // image.
                        property.SetValue(this, null, null);
                    }
                    else if (value is System.Drawing.Icon)
                    {
                        //Iconを初期化
                        ((System.Drawing.Icon)value).Dispose();
                        // Icons get the same treatment: disposed, then nulled, so no disposed Icon
                        // stays reachable through the property.
                        property.SetValue(this, null, null);
                    }
                }
            }

        }

        /// <summary>
        /// AlveRioSkinInfo.LoadSkinFile
        /// 引数で指定したファイルからスキンを読み込む
        /// </summary>
        /// <param name="filepath">読み込むスキンファイルのパス</param>
        /// <returns>読み込んだ結果</returns>
        /// <remarks></remarks>
        public bool LoadSkinFile(string filepath)
        {
            // ret and Loaded end up equal on every path that gets past the existence check.
            bool ret = false;

            // A missing file returns false at once, with Loaded and all properties unchanged.
            if (!System.IO.File.Exists(filepath))
            {
                return false;
            }

            try
            {
                // FileShare.Read lets other readers open the file during the load but refuses
                // writers.
                System.IO.FileStream fs = new System.IO.FileStream(
                    filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

                using (fs)
                {
                    // LoadSkinFromStream applies lines on top of the current values, so properties
                    // absent from the file keep what they had. A caller that wants only the file's
                    // values resets first, as LoadSkinFileWithCheckSerial does with SetDefault.
                    ret = LoadSkinFromStream(fs);

                    fs.Close();

                    if (ret)
                    {
                        // Loaded records whether the last LoadSkinFile call succeeded; a failed
                        // call clears it even if an earlier load had set it.
                        Loaded = true;
                    }
                    else
                    {
                        Loaded = false;
                    }
                }
            }
            catch
            {
                // A file that exists but cannot be opened, for example one locked by a writer,
                // lands here and yields false.
                ret = false;

                Loaded = false;
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.LoadSkinFromStream
        /// 引数で指定したストリームからスキンを読み込む
        /// </summary>
        /// <param name="strm">読み込むストリーム</param>
        /// <returns>読み込んだ結果</returns>
        /// <remarks></remarks>
        public bool LoadSkinFromStream(System.IO.Stream strm)
        {
            // The result stays false unless the stream unscrambles to a non-empty body and
            // decompresses completely.
            bool ret = false;

            // This one 8192-byte buffer holds each chunk of decompressed data on its way into mm.
            byte[] buffer = new byte[8192];

            try
            {
                // UnScramble reads from the stream's current position to the end. The first byte
                // is taken as the key, and the remaining bytes are XORed back into GZip data.
                using (System.IO.MemoryStream unscrm = UnScramble(strm))
                {
                    // A null result means the stream had no bytes or reading failed. A zero-length
                    // result means the stream held only the key byte. Both end as false with no
                    // property touched.
                    if ((unscrm != null) && (unscrm.Length > 0))
                    {
                        using (System.IO.MemoryStream mm = new System.IO.MemoryStream())
                        {
                            // leaveOpen is true, so disposing gz leaves unscrm open; the outer
                            // using block owns unscrm and disposes it.
                            using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(
                                unscrm, System.IO.Compression.CompressionMode.Decompress, true))
                            {
                                int len = 0;
                                // All of the text is decompressed into mm before any line is
                                // parsed. Corrupt GZip data therefore throws before a single
                                // property changes.
                                while (true)
                                {
                                    len = gz.Read(buffer, 0, buffer.Length);

                                    if (len == 0)
                                    {
                                        break;
                                    }

                                    mm.Write(buffer, 0, len);
                                }

                                gz.Close();
                            }

                            // Rewinding is needed because writing left mm's position at the end,
                            // where the reader would see nothing.
                            mm.Position = 0;

                            // A StreamReader with no encoding argument reads UTF-8 and honours a
                            // byte order mark, which matches the UTF-8 StreamWriter that
                            // GetSkinMemoryStream writes with.
                            using (System.IO.StreamReader sr = new System.IO.StreamReader(mm))
                            {
                                string line;
                                // Each line is applied on its own. Malformed lines, unknown names
                                // and bad values are dropped inside SetPropertyFromStringLine, so
                                // they never make this method return false.
                                while ((line = sr.ReadLine()) != null)
                                {
                                    //1行ずつ文字列のプロパティを読み込む
                                    SetPropertyFromStringLine(line);
                                }

                                sr.Close();
                            }

                            mm.Close();

                            // True means the data decompressed and every line was offered to the
                            // parser, not that any property changed; a skin with no lines also
                            // counts as loaded.
                            ret = true;
                        }

                        unscrm.Close();
                    }
                    else if (unscrm != null && unscrm.Length == 0)
                    {
                        // A stream holding only the key byte is rejected without attempting
                        // decompression.
                        unscrm.Close();

                        ret = false;
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            catch
            {
                // Failures in unscrambling or decompression happen before parsing starts, so they
                // leave the properties as they were.
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.SetPropertyFromStringLine
        /// 文字列の命令を実行しプロパティに値を設定する
        /// </summary>
        /// <param name="line">実行する命令を含む文字列</param>
        /// <remarks></remarks>
        private void SetPropertyFromStringLine(string line)
        {
            // Null, empty and whitespace-only lines are ignored.
            if (!(line != null && line.Trim().Length > 0))
            {
                return;
            }

            // Splitting on every comma gives the name, the type tag and the value. A string value
            // that contains commas becomes several parts, which the string branch joins back
            // together. Trimming first drops leading spaces of the name and trailing spaces of the
            // value.
            string[] np = line.Trim().Split(new string[] { "," }, StringSplitOptions.None);

            // Lines with fewer than three parts, such as one with no tag, are skipped.
            // "Name,string," still gives three parts, the last one empty.
            if (!(np != null && np.Length >= 3))
            {
                return;
            }

            try
            {
                // GetProperty matches public properties by exact, case-sensitive name. np[0] is
                // not trimmed, so "Name ,Color,0" misses the lookup and the line is ignored.
                System.Reflection.PropertyInfo pi = typeof(AlveRioSkinInfo).GetProperty(np[0]);

                // Unknown names are skipped, so files that hold lines for properties this class
                // lacks still load.
                if (pi == null)
                {
                    return;
                }

                // Tags are compared ignoring case and surrounding spaces. The tag, not the
                // property's declared type, picks the conversion, so a wrong tag makes SetValue
                // throw, and the outer catch drops only that line.
                if (np[1].Trim().Equals("string", StringComparison.OrdinalIgnoreCase))
                {
                    string str = "";

                    // Example: "AlveRioSkinCopyright,string,a,b" splits into four parts. The loop
                    // appends "a", then ",", then "b", which restores "a,b".
                    for (int i = 2; i < np.Length; i++)
                    {
                        str = str + np[i];

                        if (i != np.Length - 1)
                        {
                            str = str + ",";
                        }
                    }

                    pi.SetValue(this, str, null);
                }
                else if (np[1].Trim().Equals("Boolean", StringComparison.OrdinalIgnoreCase))
                {
                    // Convert.ToBoolean accepts "True" and "False" in any case, which is the text
                    // bool.ToString writes.
                    pi.SetValue(this, System.Convert.ToBoolean(np[2].Trim()), null);
                }
                else if (np[1].Trim().Equals("Double", StringComparison.OrdinalIgnoreCase))
                {
                    pi.SetValue(this, System.Convert.ToDouble(np[2].Trim()), null);
                }
                else if (np[1].Trim().Equals("Color", StringComparison.OrdinalIgnoreCase))
                {
                    // The value is the signed 32-bit integer from Color.ToArgb. For example,
                    // opaque black is written as -16777216, and FromArgb turns it back into alpha
                    // 255 with red, green and blue 0.
                    pi.SetValue(this, System.Drawing.Color.FromArgb(System.Convert.ToInt32(np[2].Trim())), null);
                }
                else if (np[1].Trim().Equals("Image", StringComparison.OrdinalIgnoreCase))
                {
                    // Invalid Base64 throws here, and the outer catch keeps the property's old
                    // value.
                    byte[] ima = System.Convert.FromBase64String(np[2].Trim());

                    // An empty value decodes to an empty array, which is skipped, so the property
                    // keeps its old image.
                    if (ima != null && ima.Length > 0)
                    {
                        // The inner catch swallows data that decodes from Base64 but is not a
                        // readable image, so only this line is lost.
                        try
                        {
                            using (System.IO.MemoryStream mm = new System.IO.MemoryStream(ima))
                            {
                                // A copy, as a bitmap read from a stream needs that stream while it
                                // lives.
                                using (System.Drawing.Bitmap read = new System.Drawing.Bitmap(mm))
                                {
                                    pi.SetValue(this, new System.Drawing.Bitmap(read), null);
                                }

                                mm.Close();
                            }
                        }
                        catch
                        {

                        }
                    }

                }
                else if (np[1].Trim().Equals("ImageLayout", StringComparison.OrdinalIgnoreCase))
                {
                    // Unknown layout tokens come back as None from StringToImageLayout instead of
                    // failing the line.
                    pi.SetValue(this, StringToImageLayout(np[2].Trim()), null);
                }
                else if (np[1].Trim().Equals("Icon", StringComparison.OrdinalIgnoreCase))
                {
                    // Icon data follows the same path as images: invalid Base64 is caught by the
                    // outer catch, and an empty value is skipped.
                    byte[] ima = System.Convert.FromBase64String(np[2].Trim());

                    if (ima != null && ima.Length > 0)
                    {
                        try
                        {
                            using (System.IO.MemoryStream mm = new System.IO.MemoryStream(ima))
                            {
                                // The Icon is constructed from the decoded bytes in mm, and mm is
                                // closed straight after.
                                pi.SetValue(this, new System.Drawing.Icon(mm), null);

                                mm.Close();
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                else if (np[1].Trim().Equals("Int32", StringComparison.OrdinalIgnoreCase))
                {
                    // Int32 is the tag the writer uses for int properties, which here are
                    // SerialHash1 and SerialHash2.
                    pi.SetValue(this, System.Convert.ToInt32(np[2].Trim()), null);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// AlveRioSkinInfo.SaveSkinFile
        /// 引数で指定した場所にスキンを保存する
        /// </summary>
        /// <param name="filepath">保存する場所</param>
        /// <returns>保存した結果</returns>
        /// <remarks></remarks>
        public bool SaveSkinFile(string filepath)
        {
            bool ret = false;

            // The whole scrambled skin is built in memory before the target file is opened, so a
            // failure at that stage returns false without creating or truncating the file.
            System.IO.MemoryStream mm = GetSkinMemoryStream();

            if (mm == null)
            {
                return false;
            }

            try
            {
                byte[] buffer = new byte[8192];

                int len = 0;

                // FileMode.Create replaces any existing file at this path.
                // LoadSkinFileWithCheckSerial relies on this to rewrite the file it just read.
                using (System.IO.FileStream fs = new System.IO.FileStream(
                    filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
                {
                    // Scramble left mm at position 0, so the copy starts with the key byte.
                    using (mm)
                    {
                        while (true)
                        {
                            len = mm.Read(buffer, 0, buffer.Length);

                            if (len == 0)
                            {
                                break;
                            }

                            fs.Write(buffer, 0, len);
                        }

                        mm.Close();
                        fs.Close();
                    }
                }

                // True is reached only after every chunk has been written and both streams closed
                // without an exception.
                ret = true;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.GetSkinMemoryStream
        /// スキン情報をストリームに変換する
        /// </summary>
        /// <returns>変換したストリーム</returns>
        /// <remarks></remarks>
        private System.IO.MemoryStream GetSkinMemoryStream()
        {
            System.IO.MemoryStream memSkin = null;

            //リフレクションによりプロパティを取得
            System.Reflection.PropertyInfo[] properties = typeof(AlveRioSkinInfo).GetProperties();

            // GetTempFileName creates an empty file and returns its path. The finally block
            // deletes it whether or not the build succeeds.
            string tempf = System.IO.Path.GetTempFileName();
            System.IO.StreamWriter sw = null;

            try
            {
                // StreamWriter(path) writes UTF-8 without a byte order mark, which
                // LoadSkinFromStream's reader decodes.
                sw = new System.IO.StreamWriter(tempf);

                using (sw)
                {
                    object value;

                    //TempFileに出力する
                    foreach (var property in properties)
                    {
                        //プロパティの値を取得する
                        value = property.GetValue(this, null);
                        // Null values write nothing. An unset image or icon is therefore absent
                        // from the file, and on load that property keeps its prior value.
                        if (value != null)
                        {
                            // Every line has the form Name,Tag,Value that
                            // SetPropertyFromStringLine parses. String values are written raw,
                            // commas included, because the reader joins the trailing parts back
                            // together.
                            if (value is string)
                            {
                                //プロパティ名と値を出力
                                sw.WriteLine(property.Name + ",string," + (string)value);
                            }
                            else if (value is bool)
                            {
                                sw.WriteLine(property.Name + ",Boolean," + ((bool)value).ToString());
                            }
                            else if (value is double)
                            {
                                sw.WriteLine(property.Name + ",Double," + ((double)value).ToString());
                            }
                            else if (value is System.Drawing.Color)
                            {
                                // Colors are stored as one signed ARGB integer, so named and
                                // system colours lose their names on a round trip.
                                sw.WriteLine(property.Name + ",Color," + ((System.Drawing.Color)value).ToArgb().ToString());
                            }
                            else if (value is System.Drawing.Image)
                            {
                                // Each image is redrawn into a new Bitmap and saved as PNG,
                                // whatever format it came from. Base64 then keeps the bytes on one
                                // text line with no commas.
                                using (System.IO.MemoryStream imMM = new System.IO.MemoryStream())
                                {
                                    using (System.Drawing.Bitmap copy = new System.Drawing.Bitmap((System.Drawing.Image)value))
                                    {
                                        copy.Save(imMM, System.Drawing.Imaging.ImageFormat.Png);
                                    }

                                    // MemoryStream.ToArray still returns the contents after Close,
                                    // so the bytes can be taken once the stream is closed.
                                    imMM.Close();

                                    byte[] ima = imMM.ToArray();
                                    if (ima != null && ima.Length > 0)
                                    {
                                        sw.WriteLine(property.Name + ",Image," + System.Convert.ToBase64String(ima));
                                    }

                                    imMM.Dispose();
                                }
                            }
                            else if (value is System.Windows.Forms.ImageLayout)
                            {
                                // Layouts go through ImageLayoutToString, so the file holds the
                                // IMAGELAYOUT_ tokens rather than enum numbers.
                                sw.WriteLine(property.Name + ",ImageLayout," + ImageLayoutToString((System.Windows.Forms.ImageLayout)value));
                            }
                            else if (value is System.Drawing.Icon)
                            {
                                // Icons are saved with Icon.Save in icon format, not as PNG, so
                                // the Icon branch of the reader can rebuild them with the Icon
                                // constructor.
                                using (System.IO.MemoryStream imMM = new System.IO.MemoryStream())
                                {
                                    ((System.Drawing.Icon)value).Save(imMM);

                                    imMM.Close();

                                    byte[] ima = imMM.ToArray();
                                    if (ima != null && ima.Length > 0)
                                    {
                                        sw.WriteLine(property.Name + ",Icon," + System.Convert.ToBase64String(ima));
                                    }

                                    imMM.Dispose();
                                }
                            }
                            else if (value is int)
                            {
                                // The only int properties are the two serial hashes, so this
                                // branch writes the lines the serial check depends on.
                                sw.WriteLine(property.Name + ",Int32," + ((int)value).ToString());
                            }
                        }
                    }

                    sw.Close();
                    sw.Dispose();
                }

                // The temp file is read back only after the using block above has disposed the
                // writer, so every line has been flushed to disk by then.
                using (System.IO.FileStream fs = new System.IO.FileStream(tempf, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                {
                    byte[] buffer = new byte[8192];

                    using (fs)
                    {
                        using (System.IO.MemoryStream mm = new System.IO.MemoryStream())
                        {
                            // leaveOpen keeps mm alive after gz is disposed. gz must be closed
                            // before mm is rewound, because GZip writes its final block and
                            // trailer only on close.
                            using (System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(
                                mm, System.IO.Compression.CompressionMode.Compress, true))
                            {
                                int len = 0;
                                while (true)
                                {
                                    len = fs.Read(buffer, 0, buffer.Length);

                                    if (len == 0)
                                    {
                                        break;
                                    }

                                    gz.Write(buffer, 0, len);
                                }

                                fs.Close();

                                gz.Close();
                            }

                            mm.Position = 0;
                            // Scramble copies mm from position 0 into a new stream with the key
                            // byte in front, so mm itself can be closed afterwards.
                            memSkin = Scramble(mm);

                            mm.Close();
                        }
                    }
                }
            }
            catch
            {
                // Any failure while writing, compressing or scrambling returns null, which
                // SaveSkinFile and GetBase64SkinData both treat as failure.
                memSkin = null;
            }
            finally
            {
                // The temp file is deleted on success and on failure alike.
                System.IO.File.Delete(tempf);
            }

            return memSkin;
        }

        /// <summary>
        /// AlveRioSkinInfo.Scramble
        /// ストリームをスクランブルする
        /// </summary>
        /// <param name="strm">読み込むストリーム</param>
        /// <returns>スクランブル化したストリーム</returns>
        /// <remarks></remarks>
        private System.IO.MemoryStream Scramble(System.IO.Stream strm)
        {
            System.IO.MemoryStream rm = null;

            // A null input returns null before a key is chosen.
            if (strm == null)
            {
                return null;
            }

            byte[] buffer = new byte[8192];

            int len = 0;

            // A new Random picks the key on each call; Next(255) returns a value from 0 to 254.
            System.Random rnd = new System.Random();

            byte crypt = (byte)rnd.Next(255);

            try
            {
                rm = new System.IO.MemoryStream();

                // The key is written unchanged as the first byte so UnScramble can read it back.
                // XOR with the same byte twice restores the data: with key 0x5A, 0x1F becomes
                // 0x45, and 0x45 XOR 0x5A gives 0x1F again.
                rm.WriteByte(crypt);

                int i;

                while (true)
                {
                    // Reading starts at the input's current position, so the caller rewinds it
                    // first, as GetSkinMemoryStream does.
                    len = strm.Read(buffer, 0, buffer.Length);
                    if (len == 0)
                    {
                        break;
                    }

                    for (i = 0; i < len; i++)
                    {
                        buffer[i] = (byte)(buffer[i] ^ crypt);
                    }

                    rm.Write(buffer, 0, len);
                }

                // The result is rewound so callers can read it from the key byte.
                rm.Position = 0;
            }
            catch
            {
                // A read failure returns null instead of a partly written stream.
                rm = null;
            }

            return rm;
        }

        /// <summary>
        /// AlveRioSkinInfo.UnScramble
        /// ストリームをスクランブル解除する
        /// </summary>
        /// <param name="strm">読み込むストリーム</param>
        /// <returns>復号化したストリーム</returns>
        /// <remarks></remarks>
        private System.IO.MemoryStream UnScramble(System.IO.Stream strm)
        {
            if (strm == null)
            {
                return null;
            }

            System.IO.MemoryStream rm;

            byte[] buffer = new byte[8192];

            int len = 0;

            try
            {
                // ReadByte returns -1 at end of stream, so empty input returns null instead of a
                // key.
                int crp = strm.ReadByte();

                if (crp < 0)
                {
                    return null;
                }

                byte crypt = (byte)crp;

                // Everything after the key byte is XORed with it, which reverses Scramble exactly
                // and leaves GZip data.
                rm = new System.IO.MemoryStream();

                int i;

                while (true)
                {
                    len = strm.Read(buffer, 0, buffer.Length);
                    if (len == 0)
                    {
                        break;
                    }

                    for (i = 0; i < len; i++)
                    {
                        buffer[i] = (byte)(buffer[i] ^ crypt);
                    }

                    rm.Write(buffer, 0, len);
                }

                // The result is rewound so the GZip reader starts at its first byte.
                rm.Position = 0;
            }
            catch
            {
                // A read failure returns null, which LoadSkinFromStream treats the same as empty
                // input.
                rm = null;
            }

            return rm;
        }

        /// <summary>
        /// AlveRioSkinInfo.GetBase64SkinData
        /// スキン情報をBase64に変換しテキスト形式で出力する
        /// </summary>
        /// <returns>変換したテキスト</returns>
        /// <remarks></remarks>
        public string GetBase64SkinData()
        {
            string base64 = "";

            // The bytes are the same as those SaveSkinFile writes, key byte included, but they are
            // returned as Base64 text. An empty string signals failure.
            System.IO.MemoryStream mm = GetSkinMemoryStream();

            if (mm == null)
            {
                return "";
            }

            try
            {
                using (mm)
                {
                    byte[] ar = new byte[mm.Length];

                    // Scramble left mm at position 0, and a MemoryStream returns all the requested
                    // bytes in one Read, so ar is filled completely.
                    mm.Read(ar, 0, ar.Length);

                    mm.Close();

                    // The caller gets one Base64 string of the whole scrambled skin.
                    base64 = System.Convert.ToBase64String(ar);
                }
            }
            catch
            {
                base64 = "";
            }

            return base64;
        }

        /// <summary>
        /// AlveRioSkinInfo.ImageLayoutToString
        /// 画像配置の列挙型から記録用の文字列に変換する
        /// </summary>
        /// <param name="layout">変換する画像配置の列挙型</param>
        /// <returns>記録用の文字列</returns>
        /// <remarks></remarks>
        private string ImageLayoutToString(System.Windows.Forms.ImageLayout layout)
        {
            string ret = "";
            // A value outside the five cases gives an empty string, and StringToImageLayout reads
            // that back as None.
            switch (layout)
            {
                case System.Windows.Forms.ImageLayout.None:
                    ret = IMAGELAYOUT_NONE;
                    break;
                case System.Windows.Forms.ImageLayout.Center:
                    ret = IMAGELAYOUT_CENTER;
                    break;
                case System.Windows.Forms.ImageLayout.Stretch:
                    ret = IMAGELAYOUT_STRETCH;
                    break;
                case System.Windows.Forms.ImageLayout.Tile:
                    ret = IMAGELAYOUT_TILE;
                    break;
                case System.Windows.Forms.ImageLayout.Zoom:
                    ret = IMAGELAYOUT_ZOOM;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.StringToImageLayout
        /// 記録用の文字列から画像配置の列挙型を返す
        /// </summary>
        /// <param name="layoutString">記録用の文字列</param>
        /// <returns>画像配置の列挙型</returns>
        /// <remarks></remarks>
        private System.Windows.Forms.ImageLayout StringToImageLayout(string layoutString)
        {
            // None is the result for null, empty or unrecognised text, so a bad layout line never
            // throws.
            System.Windows.Forms.ImageLayout ret = System.Windows.Forms.ImageLayout.None;

            if (layoutString != null)
            {
                if (layoutString.Equals(IMAGELAYOUT_NONE, StringComparison.OrdinalIgnoreCase))
                {
                    ret = System.Windows.Forms.ImageLayout.None;
                }
                else if (layoutString.Equals(IMAGELAYOUT_CENTER, StringComparison.OrdinalIgnoreCase))
                {
                    ret = System.Windows.Forms.ImageLayout.Center;
                }
                else if (layoutString.Equals(IMAGELAYOUT_STRETCH, StringComparison.OrdinalIgnoreCase))
                {
                    ret = System.Windows.Forms.ImageLayout.Stretch;
                }
                else if (layoutString.Equals(IMAGELAYOUT_TILE, StringComparison.OrdinalIgnoreCase))
                {
                    ret = System.Windows.Forms.ImageLayout.Tile;
                }
                else if (layoutString.Equals(IMAGELAYOUT_ZOOM, StringComparison.OrdinalIgnoreCase))
                {
                    ret = System.Windows.Forms.ImageLayout.Zoom;
                }
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.LoadSkinProjectFile
        /// 引数で指定したプロジェクトファイルからスキンプロジェクトを読み込む
        /// </summary>
        /// <param name="filepath">読み込むスキンのプロジェクトファイルのパス</param>
        /// <returns>読み込んだ結果</returns>
        /// <remarks></remarks>
        public bool LoadSkinProjectFile(string filepath)
        {
            bool ret = false;

            // A null or empty path returns false before the file system is touched.
            if (filepath == null || filepath.Length == 0)
            {
                return false;
            }

            if (!System.IO.File.Exists(filepath))
            {
                return false;
            }

            try
            {
                // Project files are plain text with no key byte and no compression, read by the
                // same line parser as skin files. Unlike LoadSkinFile, this does not set Loaded,
                // and it does not reset properties first.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(filepath))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        //1行ずつ文字列のプロパティを読み込む
                        SetPropertyFromStringLine(line);
                    }

                    sr.Close();

                    // True means every line was read, even if some were ignored by the parser.
                    ret = true;
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.SaveSkinProjectFile
        /// 引数で指定した場所にスキンプロジェクトを保存する
        /// </summary>
        /// <param name="filepath">保存する場所</param>
        /// <returns>保存した結果</returns>
        /// <remarks></remarks>
        public bool SaveSkinProjectFile(string filepath)
        {
            bool ret = false;

            //リフレクションによりプロパティを取得
            System.Reflection.PropertyInfo[] properties = typeof(AlveRioSkinInfo).GetProperties();

            try
            {
                // Project files hold only string, bool, double, Color and ImageLayout lines.
                // Image, Icon and int properties, the serial hashes among them, are not written,
                // and no scrambling or compression is applied.
                using (System.IO.FileStream fs = new System.IO.FileStream(
                    filepath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read))
                {
                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs))
                    {
                        object value;

                        //ファイルに出力する
                        foreach (var property in properties)
                        {
                            //プロパティの値を取得する
                            value = property.GetValue(this, null);
                            // Null values are skipped here as in GetSkinMemoryStream. Path strings
                            // default to empty, not null, so their lines are still written.
                            if (value != null)
                            {
                                if (value is string)
                                {
                                    //プロパティ名と値を出力
                                    sw.WriteLine(property.Name + ",string," + (string)value);
                                }
                                else if (value is bool)
                                {
                                    sw.WriteLine(property.Name + ",Boolean," + ((bool)value).ToString());
                                }
                                else if (value is double)
                                {
                                    sw.WriteLine(property.Name + ",Double," + ((double)value).ToString());
                                }
                                else if (value is System.Drawing.Color)
                                {
                                    sw.WriteLine(property.Name + ",Color," + ((System.Drawing.Color)value).ToArgb().ToString());
                                }
                                else if (value is System.Windows.Forms.ImageLayout)
                                {
                                    sw.WriteLine(property.Name + ",ImageLayout," + ImageLayoutToString((System.Windows.Forms.ImageLayout)value));
                                }
                            }
                        }

                        sw.Close();
                    }

                    fs.Close();

                    // FileMode.Create truncated any earlier project file, so the file now holds
                    // only the lines from this call.
                    ret = true;
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.LoadSkinFileWithCheckSerial
        /// 引数で指定したファイルからスキンを読み込む
        /// </summary>
        /// <param name="filepath">読み込むスキンファイルのパス</param>
        /// <param name="writeSerial">シリアル書き込み可能か</param>
        /// <param name="initialize">シリアルチェックが通っていない場合の処理</param>
        /// <returns>読み込んだ結果</returns>
        /// <remarks></remarks>
        public bool LoadSkinFileWithCheckSerial(string filepath, bool writeSerial, bool initialize)
        {
            // ret ends true only when the file loads and the chosen mode accepts it, or in
            // initialize mode, which returns true after any successful load.
            bool ret = false;

            int hash1 = 0;
            int hash2 = 0;

            //設定をクリア
            SetDefault();

            //読み込む
            ret = LoadSkinFile(filepath);

            // A failed load returns at once. SetDefault has reset the values, but image properties
            // set before this call are still held.
            if (!ret)
            {
                return ret;
            }

            //書き込み可能な場合
            //書き込めないにもかかわらず初期化とする設定はできない
            if (initialize)
            {
                //初期化で，設定にSerialが含まれない場合は書き込みモードとする
                if (!SerialHashSet)
                {
                    // Initialize mode, when the file has no recorded serial: this machine's two
                    // hashes are stored, the file is saved back in place, and the Users group is
                    // granted Modify on it. Every exception in this block is swallowed.
                    try
                    {
                        if (GetSerialHash(out hash1, out hash2))
                        {
                            // SerialHashSet marks the file as carrying a serial, which sends later
                            // loads into the hash comparison branches.
                            SerialHashSet = true;
                            SerialHash1 = hash1;
                            SerialHash2 = hash2;

                            // SaveSkinFile rewrites the whole file from the current properties,
                            // which at this point are the loaded skin plus the new serial values.
                            if (SaveSkinFile(filepath))
                            {
                                //ファイルアクセス権がうまくいかなかったので追加
                                System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule(
                                    new System.Security.Principal.NTAccount("Users"), System.Security.AccessControl.FileSystemRights.Modify, System.Security.AccessControl.AccessControlType.Allow);

                                // The rule is applied by reading the file's access control list,
                                // adding the rule, and writing the list back to the file.
                                System.Security.AccessControl.FileSecurity security = System.IO.File.GetAccessControl(filepath);

                                security.AddAccessRule(rule);

                                System.IO.File.SetAccessControl(filepath, security);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // In initialize mode the loaded skin is never kept: images are released, every
                // value returns to its default, and the call returns true even if no serial was
                // written.
                ClearImages();
                SetDefault();

                ret = true;
            }
            else if (!writeSerial)
            {
                //書き込み不可能の場合は，SerialHashの取得に失敗しても読み込む
                //Serialの保存がなければ読み込む
                if (!SerialHashSet)
                {
                    // Check-only mode, with writeSerial false: a file without a recorded serial
                    // loads unchanged.
                    ret = true;
                }
                else
                {
                    // With a recorded serial, a match on either hash accepts the skin. For
                    // example, a change in network interfaces alters hash1, but an unchanged
                    // product id still matches hash2.
                    if (GetSerialHash(out hash1, out hash2))
                    {
                        //hash1かhash2が等しければ読み込む
                        if (SerialHash1 == hash1)
                        {
                            ret = true;
                        }
                        else if (SerialHash2 == hash2)
                        {
                            ret = true;
                        }
                        else
                        {
                            // Neither hash matches, so the loaded skin is discarded and the object
                            // reset.
                            ret = false;

                            ClearImages();
                            SetDefault();
                        }
                    }
                    else
                    {
                        // When the hashes cannot be computed on this machine, the skin is
                        // discarded instead of loaded unchecked.
                        ret = false;

                        ClearImages();
                        SetDefault();
                    }
                }
            }
            else
            {
                //書き込み可能だがチェックのみする
                //SerialHashの記録がなければfalse
                if (!SerialHashSet)
                {
                    // Write mode requires a recorded serial, so a file without one is rejected and
                    // the object reset.
                    ret = false;

                    ClearImages();
                    SetDefault();
                }
                else
                {
                    if (GetSerialHash(out hash1, out hash2))
                    {
                        //hash1が等しければ読み込む
                        if (SerialHash1 == hash1)
                        {
                            // A hash1 match accepts the skin. ret stays true whatever the later
                            // SaveSkinFile returns.
                            ret = true;

                            //hash2が異なれば更新して保存
                            if (SerialHash2 != hash2)
                            {
                                // Only hash2 changed, so both stored values are replaced with this
                                // machine's and the file is rewritten. A later check then matches
                                // on hash1 and hash2.
                                SerialHash1 = hash1;
                                SerialHash2 = hash2;

                                SaveSkinFile(filepath);
                            }
                        }
                        else if (SerialHash2 == hash2)
                        {
                            // A hash2-only match also accepts the skin. Both stored hashes are
                            // replaced and saved, so the next load matches on hash1 as well.
                            ret = true;

                            //等しくないとき
                            SerialHash1 = hash1;
                            SerialHash2 = hash2;

                            SaveSkinFile(filepath);
                        }
                        else
                        {
                            // Neither hash matches in write mode: the skin is discarded and the
                            // file is left unchanged.
                            ret = false;

                            ClearImages();
                            SetDefault();
                        }
                    }
                    else
                    {
                        // The hashes could not be computed, so the skin is discarded and the file
                        // is not rewritten.
                        ret = false;

                        ClearImages();
                        SetDefault();
                    }
                }
            }

            // After a reject, the object holds defaults with no images, so callers can use it as
            // is either way.
            return ret;
        }

        /// <summary>
        /// AlveRioSkinInfo.GetSerialHash
        /// シリアルのHashコードを取得する
        /// </summary>
        /// <param name="hash1">MACアドレス文字列のハッシュの結果</param>
        /// <param name="hash2">Windowsの製品キーの文字列のハッシュの結果</param>
        /// <returns>取得できたかどうか</returns>
        private bool GetSerialHash(out int hash1, out int hash2)
        {
            bool ret = false;

            // The builder collects the physical address text of every network interface before
            // hashing.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                System.Net.NetworkInformation.NetworkInterface[] nifs = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

                foreach (var nif in nifs)
                {
                    // Addresses are appended in the order GetAllNetworkInterfaces returns them,
                    // with no separator, so adding or removing an interface changes the combined
                    // text.
                    sb.Append(nif.GetPhysicalAddress().ToString());
                }

                // hash1 is the string hash code of the concatenated address text.
                hash1 = sb.ToString().GetHashCode();

                string sr = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";

                string tgt = "ProductId";

                // The ProductId value is read from the Windows NT CurrentVersion key under
                // LocalMachine. A missing key or value leads to a null dereference, and the catch
                // then returns false with both hashes 0.
                Microsoft.Win32.RegistryKey regk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sr);

                string proid = (string)regk.GetValue(tgt);
                regk.Close();

                // hash2 is the string hash code of the product id text.
                hash2 = proid.GetHashCode();

                ret = true;
            }
            catch
            {
                // Out parameters must be assigned on every path, so the catch sets both to 0
                // before returning false.
                hash1 = 0;
                hash2 = 0;

                return false;
            }

            return ret;
        }
    }
}

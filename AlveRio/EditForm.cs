/*
 * A borderless Windows Forms window for typing and sending a tweet, a reply or a direct message,
 * with an optional picture, link insertion, hashtag recording and many keyboard shortcuts. There
 * are three kinds of form: an edit form (mension and directMessage both false), a reply form and a
 * DM form. Edit forms are put away with EditHide, which stores their text, position and picture so
 * that a new EditForm built with them as prevEditForm carries that state on; reply and DM forms
 * simply close. ProcessCmdKey routes the shortcuts, and Shift+Enter hands text and picture to
 * Twitter with UpdateTwitterStatus or DirectMessagesNew as callback, which either clears and
 * closes the form or shows it again with a message. Picture state is four flags plus
 * originalBitmap and pictureFilepath, kept in step by SetPicture, SetBitmap, ReducePicture and
 * ClearPictureControl, while one static temp file path shared by all EditForms names a file to
 * remove at the next DeleteTempFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Web;
using AlveRio.Properties;

namespace AlveRio
{
    public class EditForm : Form
    {
        /// <summary>
        /// Form heights in pixels at 96 DPI, which calcY scales to the real screen DPI.
        /// DEFAULT_HEIGHT fits the text box alone and DMSEND_HEIGHT adds the address row.
        /// PICTURE_HEIGHT is used with the address row, and 16 less without it. At 120 DPI, 97
        /// becomes 121 and 113 becomes 141.
        /// </summary>
        const int DEFAULT_HEIGHT = 97;
        const int DMSEND_HEIGHT = 113;
        const int PICTURE_HEIGHT = 243;
        /// <summary>
        /// Y position at 96 DPI of the thumbnail when the address row shows. The picture button
        /// sits 4 above it, and without the address row both move up by 16.
        /// </summary>
        const int PICTURE_LOCATION_Y = 120;
        /// <summary>
        /// A picture larger than this in either dimension counts as big and can be reduced.
        /// </summary>
        const int STD_BITMAP_WIDTH = 1024;
        /// <summary>
        /// Together with the width, this is also the target of ReducePicture: each side over its
        /// limit is scaled down, and the aspect ratio is kept.
        /// </summary>
        const int STD_BITMAP_HEIGHT = 768;
        /// <summary>
        /// Pixels that one Ctrl+arrow press moves the window, up and down or sideways.
        /// </summary>
        const int VMOVE = 50;
        const int HMOVE = 50;
        /// <summary>
        /// DPI the layout constants were drawn for; calcX and calcY divide by it.
        /// </summary>
        const float DEFAULT_DPIX = 96;
        const float DEFAULT_DPIY = 96;
        /// <summary>
        /// Limit for the red frame drawn by EditForm_Paint. The count comes from
        /// TwitterAPIConfigurationManager.CountStatusLength, which is also told whether a picture
        /// is selected.
        /// </summary>
        const int TWEET_LENGTH_LIMIT = 140;
        
        /// <summary>
        /// Static, so every EditForm shares it: the path of one temp file to remove at the next
        /// DeleteTempFile. That method deletes only names ending in "tmp" and then empties the
        /// slot.
        /// </summary>
        static string deleteTempPictureFile = "";
        /// <summary>
        /// Where inside the pressed control the left button went down. MouseMove shifts the window
        /// by the distance from this point, so dragging the title label, the user name label or the
        /// form body moves the borderless window.
        /// </summary>
        private Point mousePoint;
        private IContainer components;
        private CustomTextBox editTextBox;
        private Label label1;
        private PictureBox pictureBox1;
        private Label UrlFindStateLabel;
        private Twitter tw;
        /// <summary>
        /// True for a reply form. Reply and DM forms close instead of hiding, take no pictures, and
        /// use the skin's reply colours unless DM sending is switched on.
        /// </summary>
        private bool mension;
        /// <summary>
        /// True for a DM form. Such a form starts in DM sending mode and cannot leave it, because
        /// Ctrl+D is ignored while this is set.
        /// </summary>
        private bool directMessage;
        /// <summary>
        /// Written through the AutoCompleteFocused property. While it is true, EditForm_Deactivate
        /// does not hide the screen name popup; the hashtag flag does the same for the hashtag
        /// popup.
        /// </summary>
        private bool autoCompleteFocused;
        private bool autoCompleteHashtagFocused;
        private CustomTextBox addressCustomTextBox;
        private BitlyApi bitly;
        /// <summary>
        /// What InsertUrl put in last (the title and the link), for an update to replace.
        /// </summary>
        private string urlText;
        /// <summary>
        /// Bounds of the primary screen when the form was built. The Ctrl+Right and Ctrl+Down
        /// limits compare against its width and height.
        /// </summary>
        private Rectangle screenRect;
        /// <summary>
        /// While true, Shift+Enter sends a direct message to the name in addressCustomTextBox
        /// instead of a tweet. Ctrl+D toggles it, and it also shows the address row and picks DM
        /// colours.
        /// </summary>
        private bool directMessageSend;
        /// <summary>
        /// Which of the two text boxes was entered last, set by the two Enter handlers.
        /// AutoComplete and the popup location properties follow these flags; before either box is
        /// entered, both are false and the popups fall back to the form's corner.
        /// </summary>
        private bool editTextBoxFocused;
        private bool addressTextBoxFocused;
        private Label toLabel;
        /// <summary>
        /// Screen position stored by EditHide for the next EditForm built from this one; it stays
        /// -99 until then.
        /// </summary>
        private int locationX;
        private int locationY;
        /// <summary>
        /// pictureSend: the picture area is open (Ctrl+P, paste, drop). pictureSelected: a picture
        /// is loaded and goes out with the message. pictureReduced: originalBitmap was scaled down.
        /// picturePasted: the picture came from memory, not from a file the user chose.
        /// ClearPictureControl resets all four.
        /// </summary>
        private bool pictureSend;
        private bool pictureSelected;
        private bool pictureReduced;
        private bool picturePasted;
        private Button pictureButton;
        private PictureBox thumbnailPictureBox;
        private Button clearButton;
        private Label size1Label;
        private Label size2Label;
        /// <summary>
        /// Full-size copy of the loaded picture, which ReducePicture scales in place. It is what
        /// gets sent when the picture was reduced or pasted; a chosen file that was not reduced
        /// goes by its path instead.
        /// </summary>
        private Bitmap originalBitmap;
        private Button reduceButton;
        /// <summary>
        /// Path of the chosen picture file. It is empty for a pasted picture until EditHide writes
        /// that picture to a temp file.
        /// </summary>
        private string pictureFilepath = "";
        /// <summary>
        /// Toggled by Ctrl+H and carried over to the next form. When true the form uses the skin's
        /// HakkiriOpacity and is not dimmed on deactivation.
        /// </summary>
        private bool hakkiri;
        public AutoCompleteForm autoCompForm;
        public AutoCompleteHashtagForm autoCompHashtagForm;
        private ContextMenuStrip editContextMenuStrip;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem allSelectToolStripMenuItem;
        private ToolStripMenuItem pasteShortUrlToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem googleSearchToolStripMenuItem;
        private ToolStripMenuItem wikiSearchToolStripMenuItem;
        private ContextMenuStrip addressContextMenuStrip;
        private ToolStripMenuItem addressCutToolStripMenuItem;
        private ToolStripMenuItem addressCopyToolStripMenuItem;
        private ToolStripMenuItem addressPasteToolStripMenuItem;
        private ToolStripMenuItem addressAllSelectToolStripMenuItem;
        private Label usernameLabel;
        /// <summary>
        /// Snapshots read by the next form through the properties. EditHide fills them, and reply
        /// and DM forms also store addressText when they close; the constructor empties them.
        /// </summary>
        private string editText;
        private string editRtfText;
        private string addressText;
        /// <summary>
        /// Text a reply or DM form started with. EditTextBox_TextChanged compares against it to set
        /// the "*" mark, and Ctrl+O puts it back. originalFrom is the sender name Ctrl+R writes
        /// into the RT text.
        /// </summary>
        private string originalText;
        private string originalFrom;
        /// <summary>
        /// Screen DPI, 96 until the constructor reads the real value. Every layout height passes
        /// through calcY with dpiY.
        /// </summary>
        private float dpiX = DEFAULT_DPIX;
        private float dpiY = DEFAULT_DPIY;
        /// <summary>
        /// Carried over to the next form, so its title can start with "*" again.
        /// </summary>
        private bool editTextChanged;
        private ShortCutKeyHelpForm shortCutKeyHelperForm;
        private EmojiInputForm emojiInputForm;
        /// <summary>
        /// Passed with each tweet to Twitter.UpdateStatus; it stays empty unless a caller sets it.
        /// </summary>
        private string statusId;
        /// <summary>
        /// Set only while the modal browser opened by Ctrl+M is up, and null again after it closes.
        /// </summary>
        private MidomiBrowserForm midomiForm;

        #region プロパティ
        /// <summary>
        /// Text stored by the last EditHide, not the live content of the box; GetText reads the box
        /// itself.
        /// </summary>
        public string EditText
        {
            get
            {
                return editText;
            }
        }
        public string EditRtfText
        {
            get
            {
                return editRtfText;
            }
        }
        public string AddressText
        {
            get
            {
                return addressText;
            }
        }
        public int LocationX
        {
            get
            {
                return this.locationX;
            }
        }
        public int LocationY
        {
            get
            {
                return this.locationY;
            }
        }
        public bool PictureSend
        {
            get
            {
                return pictureSend;
            }
        }
        public bool PictureSelected
        {
            get
            {
                return pictureSelected;
            }
        }
        public string PictureFilepath
        {
            get
            {
                return this.pictureFilepath;
            }
        }
        public bool PictureReduced
        {
            get
            {
                return this.pictureReduced;
            }
        }
        public bool PicturePasted
        {
            get
            {
                return this.picturePasted;
            }
        }
        /// <summary>
        /// Static like its field. The constructor stores a restored pasted picture's temp path
        /// here, so that file goes at the next DeleteTempFile.
        /// </summary>
        public static string DeleteTempPictureFile
        {
            get
            {
                return deleteTempPictureFile;
            }
            set
            {
                deleteTempPictureFile = value;
            }
        }
        public bool Hakkiri
        {
            get
            {
                return this.hakkiri;
            }
        }
        public string OriginalText
        {
            get
            {
                return this.originalText;
            }
            set
            {
                this.originalText = value;
            }
        }
        public string OriginalFrom
        {
            get
            {
                return this.originalFrom;
            }
            set
            {
                this.originalFrom = value;
            }
        }
        public bool EditTextChanged
        {
            get
            {
                return this.editTextChanged;
            }
            set
            {
                this.editTextChanged = value;
            }
        }
        public string StatusId
        {
            get
            {
                return this.statusId;
            }
            set
            {
                this.statusId = value;
            }
        }
        public bool Mension
        {
            get
            {
                return this.mension;
            }
        }
        public bool DirectMessage
        {
            get
            {
                return this.directMessage;
            }
        }
        public bool DirectMessageSend
        {
            get
            {
                return this.directMessageSend;
            }
        }
        /// <summary>
        /// Screen point for the screen name popup. It takes the caret's position inside the focused
        /// box, adds the form's location and the box's offsets, then moves one line down by the
        /// font height rounded up. Example: form at (200,100), edit box at Y 30, caret at (40,0),
        /// font 15.2 high gives (240,146).
        /// </summary>
        public Point AutoCompleteLocation
        {
            get
            {
                Point location;
                
                if (addressTextBoxFocused)
                {
                    location = addressCustomTextBox.GetPositionFromCharIndex(addressCustomTextBox.SelectionStart);
                    location.X = this.Location.X + addressCustomTextBox.Location.X + location.X;
                    // For the address box the box's own X offset is added as well as its Y offset.
                    location.Y = this.Location.Y + addressCustomTextBox.Location.Y + location.Y + (int)Math.Ceiling(addressCustomTextBox.Font.GetHeight());
                    return location;
                }
                else
                {
                    if (editTextBoxFocused)
                    {
                        location = editTextBox.GetPositionFromCharIndex(editTextBox.SelectionStart);
                        location.X = this.Location.X + location.X;
                        location.Y = this.Location.Y + editTextBox.Location.Y + location.Y + (int)Math.Ceiling(editTextBox.Font.GetHeight());
                        return location;
                    }
                    else
                    {
                        // With neither box focused, the form's top-left corner is used.
                        return this.Location;
                    }
                }
            }
        }
        /// <summary>
        /// Same calculation for the hashtag popup, which follows only the edit box.
        /// </summary>
        public Point AutoCompleteHashtagLocation
        {
            get
            {
                Point location;

                if (editTextBoxFocused)
                {
                    location = editTextBox.GetPositionFromCharIndex(editTextBox.SelectionStart);
                    location.X = this.Location.X + location.X;
                    location.Y = this.Location.Y + editTextBox.Location.Y + location.Y + (int)Math.Ceiling(editTextBox.Font.GetHeight());
                    return location;
                }
                else
                {
                    return this.Location;
                }
            }
        }
        public bool AutoCompleteFocused
        {
            get
            {
                return autoCompleteFocused;
            }
            set
            {
                autoCompleteFocused = value;
            }
        }
        public bool AutoCompleteHashtagFocused
        {
            get
            {
                return autoCompleteHashtagFocused;
            }
            set
            {
                autoCompleteHashtagFocused = value;
            }
        }
        public AutoCompleteForm AutoCompForm
        {
            get
            {
                return this.autoCompForm;
            }
        }
        public AutoCompleteHashtagForm AutoCompHashtagForm
        {
            get
            {
                return this.autoCompHashtagForm;
            }
        }
        /// <summary>
        /// True when either side of the loaded picture is over the limit, so 1025x700 or 800x769
        /// count and 1024x768 does not. It is false when no picture is loaded.
        /// </summary>
        public bool IsBigBitmap
        {
            get
            {
                if (originalBitmap != null)
                {
                    if (originalBitmap.Size.Width > STD_BITMAP_WIDTH ||
                        originalBitmap.Size.Height > STD_BITMAP_HEIGHT)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool EditTextBoxFocused
        {
            get
            {
                return editTextBoxFocused;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Builds an edit form that takes over the state of prevEditForm, with the default title.
        /// </summary>
        public EditForm(EditForm prevEditForm) : this(null, false, false, prevEditForm)
        {
        }
        public EditForm(string title, bool mension) : this(title, mension, false, null)
        {
        }
        public EditForm(string title, bool mension, bool directMessage) : this(title, mension, directMessage, null)
        {
        }
        /// <summary>
        /// mension true gives a reply form, directMessage true a DM form, both false an edit form.
        /// With prevEditForm, the sending mode, address, "*" mark, picture and hakkiri flag carry
        /// over. The text is not restored here, and the snapshot fields are emptied near the end.
        /// </summary>
        public EditForm(string title, bool mension, bool directMessage, EditForm prevEditForm)
        {
            // Must run first, since every control field used below is created in it.
            this.InitializeComponent();

            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            this.toLabel.ForeColor = AlveRioSkin.EditToLabelColor;
            this.size1Label.ForeColor = AlveRioSkin.EditPictureSizeLabelColor;
            this.size2Label.ForeColor = AlveRioSkin.EditPictureSizeLabelColor;
            if (AlveRioSkin.PictureBoxBackgroundImage != null)
            {
                this.thumbnailPictureBox.BackgroundImage = AlveRioSkin.PictureBoxBackgroundImage;
                this.thumbnailPictureBox.BackgroundImageLayout = AlveRioSkin.PictureBoxBackgroundImageLayout;
            }

            // Both popups are owned by this form, which keeps them above it.
            this.autoCompForm = new AutoCompleteForm();
            this.autoCompForm.Owner = this;

            this.autoCompHashtagForm = new AutoCompleteHashtagForm();
            this.autoCompHashtagForm.Owner = this;

            this.editTextBox.Parent = this;
            this.editTextBox.EditFormParent = this;
            this.addressCustomTextBox.Parent = this;
            this.addressCustomTextBox.EditFormParent = this;
            this.editTextBox.IsEdit = true;
            this.addressCustomTextBox.IsEdit = false;

            // A file dropped onto the text box goes to the same handlers as a file dropped onto
            // the form.
            this.editTextBox.AllowDrop = true;
            this.editTextBox.DragEnter += new DragEventHandler(EditForm_DragEnter);
            this.editTextBox.DragDrop += new DragEventHandler(EditForm_DragDrop);

            // The 3000 goes to BitlyApi. GetPageTitle reuses bitly.Timeout for its own request.
            this.tw = new Twitter();
            this.bitly = new BitlyApi(3000);

            // Read once. A screen change after the form is built does not update the Ctrl+arrow
            // limits.
            screenRect = Screen.PrimaryScreen.Bounds;

            if (title != null)
            {
                // A null title falls back to the resource title; the "*" mark may be put in front
                // of either.
                this.label1.Text = title;
            }
            else
            {
                this.label1.Text = MessageResource.EditForm_Title;
            }
            this.mension = mension;
            this.directMessage = directMessage;
            
            // Only edit forms are placed here; reply and DM forms keep the start position they
            // already have.
            if (mension == false && directMessage == false)
            {
                // 編集中ツイートの場合

                // 編集フォームの場所を指定
                if (prevEditForm == null)
                {
                    this.StartPosition = FormStartPosition.CenterScreen;
                }
                else
                {
                    this.StartPosition = FormStartPosition.Manual;
                    // A new edit form appears where the previous one was hidden, at the position
                    // EditHide stored.
                    this.Location = new Point(prevEditForm.LocationX, prevEditForm.LocationY);
                }
            }

            // Read before any calcY call, because HidePictureControl and ShowPictureControl below
            // size the form with dpiY. At 144 DPI a height of 97 becomes 145.
            Graphics graphics = this.CreateGraphics();
            dpiX = graphics.DpiX;
            dpiY = graphics.DpiY;
            graphics.Dispose();

            if (prevEditForm == null)
            {
                // 直前の編集フォームがない場合

                if (directMessage == true)
                {
                    // ダイレクトメッセージの場合、送信モードにする

                    this.directMessageSend = true;
                    this.toLabel.Visible = true;
                    this.addressCustomTextBox.Visible = true;
                    this.HidePictureControl();
                }
                else
                {
                    this.directMessageSend = false;
                    this.toLabel.Visible = false;
                    this.addressCustomTextBox.Visible = false;
                    this.HidePictureControl();
                }

                // Resets all picture state and deletes a temp file still registered in the static
                // slot.
                this.InitPictureControl();

                // A fresh form starts unmarked; a carried-over form takes the mark from its
                // predecessor below.
                this.editTextChanged = false;
            }
            else
            {
                // 直前の編集フォームがある場合、行動履歴を引き継ぐ

                this.directMessageSend = prevEditForm.DirectMessageSend;
                // Reads the private field of the other instance, which EditHide filled when that
                // form was hidden.
                this.addressCustomTextBox.Text = prevEditForm.addressText;
                this.editTextChanged = prevEditForm.EditTextChanged;
                if (editTextChanged)
                {
                    this.label1.Text = "*" + this.label1.Text;
                }

                if (this.directMessageSend == true)
                {
                    // ダイレクトメッセージの場合、送信モードにする

                    this.directMessageSend = true;
                    this.toLabel.Visible = true;
                    this.addressCustomTextBox.Visible = true;
                }
                else
                {
                    this.toLabel.Visible = false;
                    this.addressCustomTextBox.Visible = false;
                }

                if (mension || directMessage)
                {
                    // 返信の場合、画像送信不可
                    this.InitPictureControl();
                }
                else
                {
                    // Only edit forms take over the picture flags; reply and DM forms built from a
                    // previous form start with none.
                    this.pictureSend = prevEditForm.PictureSend;
                    this.pictureSelected = prevEditForm.PictureSelected;
                    this.pictureFilepath = prevEditForm.PictureFilepath;
                    this.pictureReduced = prevEditForm.PictureReduced;
                    this.picturePasted = prevEditForm.PicturePasted;

                    // 画像の復元
                    if (this.PictureSend == false)
                    {
                        // The picture area was closed, so any earlier selection is dropped.
                        this.pictureSelected = false;
                        this.pictureReduced = false;
                        this.picturePasted = false;
                        this.originalBitmap = null;
                        this.clearButton.Enabled = false;
                        this.reduceButton.Enabled = false;
                    }
                    else if (pictureSelected == true)
                    {
                        // The file is loaded again; for a pasted picture it is the temp JPEG that
                        // EditHide wrote. For a reduced picture ReducePicture scales again. It
                        // does nothing when the loaded copy is already within 1024x768, as after a
                        // reduced pasted picture was saved.
                        this.SetPicture(pictureFilepath, this.pictureReduced);

                        if (this.pictureReduced == true)
                        {
                            this.ReducePicture();
                        }
                        if (this.picturePasted == true)
                        {
                            // The temp path goes into the static slot, so the next DeleteTempFile
                            // removes the file. The picture stays in originalBitmap, and the empty
                            // path together with picturePasted makes a later EditHide write a new
                            // temp file.
                            EditForm.DeleteTempPictureFile = this.pictureFilepath;
                            this.pictureFilepath = "";
                        }
                    }
                    else
                    {
                        this.pictureFilepath = "";
                        this.pictureReduced = false;
                        this.picturePasted = false;
                        this.originalBitmap = null;
                        this.clearButton.Enabled = false;
                        this.reduceButton.Enabled = false;
                    }
                }
            }

            // SolidBorder together with the designer's BorderStyle None makes EditForm_Paint draw
            // a black frame around the address box.
            this.addressCustomTextBox.SolidBorder = true;

            // 日本語風トルコ語（？）対策
            this.editTextBox.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
            this.addressCustomTextBox.LanguageOption = RichTextBoxLanguageOptions.UIFonts;

            // The label starts empty; SetUrlFindMode then writes "ON" or leaves it blank.
            this.UrlFindStateLabel.Text = "";
            // SetUrlFindMode picks the label colour from the mode flags, so it has to follow the
            // code that sets them.
            if (Settings.Default.UrlFindEnable == true)
            {
                this.SetUrlFindMode(true);
            }
            else
            {
                this.SetUrlFindMode(false);
            }

            // Static event. The subscription keeps this form reachable until EditForm_Closing
            // removes it.
            Settings.Default.PropertyChanged += new PropertyChangedEventHandler(Default_PropertyChanged);

            this.editTextBoxFocused = false;
            this.addressTextBoxFocused = false;

            // These stay -99 until EditHide stores the real position.
            this.locationX = -99;
            this.locationY = -99;

            // 黙る
            if (prevEditForm == null)
            {
                this.hakkiri = false;
            }
            else
            {
                this.hakkiri = prevEditForm.Hakkiri;
            }

            // Snapshots start empty even when taken over from prevEditForm; the caller restores
            // the text through SetText or SetRtfText.
            editText = "";
            editRtfText = "";
            addressText = "";
            originalText = "";
            originalFrom = "";
            shortCutKeyHelperForm = null;
            emojiInputForm = null;
            statusId = "";

            // Shows the account name on edit forms. The AccountChanged subscription refreshes it
            // when another account is selected, for example by Ctrl+N.
            this.AccountChange();

            AccessTokenManager.AccountChanged += AccessTokenManager_AccountChanged;

            // Applies colours and opacity for the mode chosen above.
            this.SetDefaultColor();
            CreateControl();
        }
        #endregion

        #region コントロールのイベント
        /// <summary>
        /// Records where the drag starts; only the left button counts.
        /// </summary>
        private void EditForm_MouseDown(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                mousePoint.X = e.X;
                mousePoint.Y = e.Y;
            }
        }

        /// <summary>
        /// While the left button is held, each move shifts the window by the cursor's distance from
        /// the stored point. The point stays under the cursor, so it needs no update.
        /// </summary>
        private void EditForm_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.Left += e.X - mousePoint.X;
                this.Top += e.Y - mousePoint.Y;

                // Both popups get SetParent with this form again after each step of the drag.
                this.AutoCompForm.SetParent(this);
                this.AutoCompHashtagForm.SetParent(this);
            }
        }
        #endregion

        #region ビューの表示
        /// <summary>
        /// The account name shows only on edit forms, and only when there are two or more accounts
        /// and AccessTokenManager finds a selected one; otherwise the label is hidden.
        /// </summary>
        private void AccountChange()
        {
            if (mension == true)
            {
                this.usernameLabel.Visible = false;
            }
            else if (directMessage)
            {
                this.usernameLabel.Visible = false;
            }
            else
            {
                if (AccessTokenManager.Count >= 2)
                {
                    string accessToken = "";
                    string screenName = "";
                    bool findFlag = AccessTokenManager.GetSelectedAccount(out accessToken, out screenName);
                    if (findFlag)
                    {
                        this.usernameLabel.Text = screenName;
                        this.usernameLabel.Visible = true;
                    }
                    else
                    {
                        this.usernameLabel.Visible = false;
                    }
                }
                else
                {
                    this.usernameLabel.Visible = false;
                }
            }
        }

        /// <summary>
        /// Handler for the static AccessTokenManager.AccountChanged event, removed again in
        /// EditForm_Closing.
        /// </summary>
        void AccessTokenManager_AccountChanged()
        {
            AccountChange();
        }

        /// <summary>
        /// Shows the form again and rebuilds the layout the flags describe. Edit forms get the
        /// address row for DM sending and the picture area when pictureSend is on. Reply and DM
        /// forms lose the picture area and get the height for their rows. A bitmap held in the main
        /// form's ClippedBitmap is then pasted; PasteImage ignores it on reply and DM forms.
        /// </summary>
        public void EditShow()
        {
            // フォームの再表示
            if (mension == false && directMessage == false)
            {
                if (this.directMessageSend == true)
                {
                    this.toLabel.Visible = true;
                    this.addressCustomTextBox.Visible = true;

                    if (this.pictureSend == true)
                    {
                        this.ShowPictureControl();
                        this.SetFocusToEditBox();
                    }
                    else
                    {
                        this.HidePictureControl();
                    }
                }
                else
                {
                    this.toLabel.Visible = false;
                    this.addressCustomTextBox.Visible = false;

                    if (pictureSend == true)
                    {
                        this.ShowPictureControl();
                        this.SetFocusToEditBox();
                    }
                    else
                    {
                        this.HidePictureControl();
                    }
                }

                base.Show();
            }
            else
            {
                HidePictureControl();

                if (this.directMessageSend == true)
                {
                    this.toLabel.Visible = true;
                    this.addressCustomTextBox.Visible = true;
                }

                // A reply form may have DM sending switched on with Ctrl+D, so its height follows
                // directMessageSend; a DM form takes the address row height in every case.
                if (mension == true)
                {
                    if (this.directMessageSend == true)
                    {
                        this.Height = calcY(this.dpiY, EditForm.DMSEND_HEIGHT);
                    }
                    else
                    {
                        this.Height = calcY(this.dpiY, EditForm.DEFAULT_HEIGHT);
                    }
                }
                else if (directMessage == true)
                {
                    this.Height = calcY(this.dpiY, EditForm.DMSEND_HEIGHT);
                }
                base.Show();
            }
            if (Owner != null && Owner is AlverioMainForm)
            {
                if (((AlverioMainForm)Owner).ClippedBitmap != null)
                {
                    this.PasteImage(((AlverioMainForm)Owner).ClippedBitmap);
                }
            }
        }

        /// <summary>
        /// Scales a 96 DPI value as x * dpi / 96 and truncates, so 50 at 120 DPI gives 62.
        /// </summary>
        private int calcX(float dpi, int x)
        {
            return (int)((x * dpi / EditForm.DEFAULT_DPIX));
        }

        /// <summary>
        /// Same formula for heights and Y positions; at 144 DPI, 243 becomes 364.
        /// </summary>
        private int calcY(float dpi, int y)
        {
            return (int)((y * dpi / EditForm.DEFAULT_DPIY));
        }

        /// <summary>
        /// Puts the form away. Edit forms save text, RTF, address and position, and write a pasted
        /// picture to a temp JPEG so the next form can load it by path. They then register with the
        /// main form as PreviousEditForm, free their bitmaps and close. Reply and DM forms store
        /// only text, RTF, position and address before closing.
        /// </summary>
        public void EditHide()
        {
            // フォームの保存
            editText = editTextBox.Text;
            editRtfText = editTextBox.Rtf;
            this.locationX = Location.X;
            this.locationY = Location.Y;

            if (mension == false && directMessage == false)
            {
                if (this.directMessageSend == true)
                {
                    addressText = addressCustomTextBox.Text;
                }

                // A pasted picture exists only in memory, while a chosen file keeps its own path.
                // If writing fails, the picture is dropped from the state handed over.
                if ((this.picturePasted == true) && (this.originalBitmap != null))
                {
                    try
                    {
                        string filepath = "";
                        // The Visual Basic GetTempFileName creates an empty, uniquely named ".tmp"
                        // file, so the name later passes DeleteTempFile's "tmp" check.
                        filepath = Microsoft.VisualBasic.FileIO.FileSystem.GetTempFileName();
                        originalBitmap.Save(filepath, System.Drawing.Imaging.ImageFormat.Jpeg);
                        this.pictureFilepath = filepath;
                    }
                    catch
                    {
                        this.pictureSend = false;
                        this.pictureSelected = false;
                        this.picturePasted = false;
                    }
                }

                // フォームの再表示は親フォーム側で行う
                ((AlverioMainForm)Owner).PreviousEditForm = this;
                ((AlverioMainForm)Owner).HideEditForm = true;

                // Disposed here because the next form loads the picture again from
                // pictureFilepath.
                if (this.originalBitmap != null)
                {
                    this.originalBitmap.Dispose();
                    this.originalBitmap = null;
                }

                if (this.thumbnailPictureBox.Image != null)
                {
                    this.thumbnailPictureBox.Image.Dispose();
                    this.thumbnailPictureBox.Image = null;
                }

                // Removes a temp file still registered in the static slot. The one just written is
                // not in the slot; the next form registers it.
                EditForm.DeleteTempFile();
                this.Close();
            }
            else
            {
                this.addressText = this.addressCustomTextBox.Text;
                this.Close();
            }
        }

        /// <summary>
        /// Replaces the edit text. One space is added when UrlMatchTool.IsMatchUrl_WordEnd reports
        /// that the text ends in a URL, and the caret goes to the start.
        /// </summary>
        public void SetText(string text)
        {
            string newText;
            if (UrlMatchTool.IsMatchUrl_WordEnd(text))
            {
                newText = text + " ";
            }
            else
            {
                newText = text;
            }
            this.editTextBox.Text = newText;
            this.editTextBox.Select(0, 0);
        }

        public string GetText()
        {
            return this.editTextBox.Text;
        }

        /// <summary>
        /// Loads RTF and sets the selection font at the start to the box's own font, so text typed
        /// there does not take formatting from the RTF.
        /// </summary>
        public void SetRtfText(string rtf)
        {
            this.editTextBox.Rtf = rtf;
            this.editTextBox.Select(0, 0);
            this.editTextBox.SelectionFont = editTextBox.Font;
        }

        /// <summary>
        /// Loads RTF and adds addStr with a separating space: before gives "addStr " at the start,
        /// otherwise " addStr" at the end. The caret then goes back to position 0 with the box
        /// font.
        /// </summary>
        public void SetRtfText(string rtf, string addStr, bool before)
        {
            this.editTextBox.Rtf = rtf;
            if (before)
            {
                this.editTextBox.Select(0, 0);
                this.editTextBox.SelectionFont = editTextBox.Font;
                this.editTextBox.SelectedText = addStr + " ";
            }
            else
            {
                this.editTextBox.Select(editTextBox.Text.Length, 0);
                this.editTextBox.SelectionFont = editTextBox.Font;
                this.editTextBox.SelectedText = " " + addStr;
            }

            this.editTextBox.Select(0, 0);
            this.editTextBox.SelectionFont = editTextBox.Font;
        }

        public string GetRtfText()
        {
            return this.editTextBox.Rtf;
        }

        public void SetAddressText(string text)
        {
            this.addressCustomTextBox.Text = text;
            this.addressCustomTextBox.SelectionLength = 0;
        }

        public string GetAddressText()
        {
            return this.addressCustomTextBox.Text;
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// Completes a screen name in whichever box was entered last; it does nothing before either
        /// box has been entered.
        /// </summary>
        public void AutoComplete(string screenName)
        {
            if (this.editTextBoxFocused == true)
            {
                this.editTextBox.AutoComplete(screenName);
            }
            else if (this.addressTextBoxFocused == true)
            {
                this.addressCustomTextBox.AutoComplete(screenName);
            }
        }

        /// <summary>
        /// Hashtags are completed only in the edit box.
        /// </summary>
        public void AutoCompleteHashtag(string hashtag)
        {
            if (this.editTextBoxFocused == true)
            {
                this.editTextBox.AutoCompleteHashtag(hashtag);
            }
        }

        /// <summary>
        /// Handles the form's shortcuts before the focused box sees them. A branch that returns
        /// true consumes the key. Branches that don't return pass it on to base.ProcessCmdKey:
        /// Ctrl+U, Ctrl+D, Ctrl+P, Ctrl+O outside reply and DM forms, and refused window moves.
        /// </summary>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the form is hidden, every key is swallowed.
            if (this.Visible == false)
            {
                return true;
            }

            // Shift+Enter sends.
            if (keyData == (Keys.Shift | Keys.Enter))
            {
                if (this.directMessageSend == false)
                {
                    // 普通ツイート、返信ツイート又は編集中ツイート

                    DialogResult dialogResult = DialogResult.Yes;
                    // Edit forms send without asking. A reply asks for confirmation only when two
                    // or more accounts exist, and then names the selected one.
                    if (mension == true)
                    {
                        string accountMessage = "";
                        if (AccessTokenManager.Count >= 2)
                        {
                            string accessToken = "";
                            string screenName = "";
                            bool findFlag = AccessTokenManager.GetSelectedAccount(out accessToken, out screenName);
                            if (findFlag)
                            {
                                accountMessage = MessageResource.EditForm_MSG_NowAccount + " : " + screenName + "\n";
                            }
                            accountMessage += MessageResource.EditForm_MSG_TweetSendConfirm;
                            dialogResult = MessageBox.Show(this, accountMessage, MessageResource.EditForm_MSG_TweetSendConfirmTitle, MessageBoxButtons.YesNo);
                        }
                    }
                    if (dialogResult == DialogResult.Yes)
                    {
                        // Twitterにツイートを送信する
                        this.Hide();
                        ((AlverioMainForm)Owner).Sending = true;
                        SaveHashtags(this.editTextBox.Text);
                        // Reduced and pasted pictures exist only as originalBitmap and are passed
                        // as a bitmap; a chosen file goes by path with no bitmap.
                        // UploadPictureToTwitter is passed on unchanged.
                        if (this.pictureSelected)
                        {
                            int uploadPictureToTwitter = Settings.Default.UploadPictureToTwitter;
                            if (this.pictureReduced)
                            {
                                tw.UpdateStatus(Owner, this.editTextBox.Text, this.statusId, null, this.originalBitmap, AlverioMainForm.Proxy, uploadPictureToTwitter, this.UpdateTwitterStatus);
                            }
                            else if (this.picturePasted)
                            {
                                tw.UpdateStatus(Owner, this.editTextBox.Text, this.statusId, null, this.originalBitmap, AlverioMainForm.Proxy, uploadPictureToTwitter, this.UpdateTwitterStatus);

                            }
                            else
                            {
                                tw.UpdateStatus(Owner, this.editTextBox.Text, this.statusId, pictureFilepath, null, AlverioMainForm.Proxy, uploadPictureToTwitter, this.UpdateTwitterStatus);
                            }
                        }
                        else
                        {
                            tw.UpdateStatus(Owner, this.editTextBox.Text, this.statusId, AlverioMainForm.Proxy, this.UpdateTwitterStatus);
                        }
                        // The key is consumed whether or not the user confirmed.
                        return true;
                    }
                    return true;
                }
                else
                {
                    // ダイレクトメッセージの場合、宛て先ユーザが必須

                    string to = this.addressCustomTextBox.Text.Trim();
                    // A leading "@" is dropped, so " @abc " becomes "abc".
                    if (to.StartsWith("@"))
                    {
                        to = to.Substring(1);
                    }
                    // Without a recipient nothing is sent, and the address box gets focus.
                    if (to != null && to.Length > 0)
                    {
                        string accountMessage = "";
                        if (AccessTokenManager.Count >= 2)
                        {
                            string accessToken = "";
                            string screenName = "";
                            bool findFlag = AccessTokenManager.GetSelectedAccount(out accessToken, out screenName);
                            if (findFlag)
                            {
                                accountMessage = MessageResource.EditForm_MSG_NowAccount + " : " + screenName + "\n";
                            }
                        }
                        // The DM confirmation is shown in every case; the account line is added
                        // only when there are two or more accounts.
                        accountMessage = accountMessage + to + MessageResource.EditForm_MSG_DMSendConfirm;

                        DialogResult dialogResult = MessageBox.Show(this, accountMessage, MessageResource.EditForm_MSG_DMSendConfirmTitle, MessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.Yes)
                        {
                            // Twitterにダイレクトメッセージを送信する
                            this.Hide();
                            ((AlverioMainForm)Owner).Sending = true;
                            SaveHashtags(editTextBox.Text);
                            if (this.pictureSelected)
                            {
                                if (this.pictureReduced)
                                {
                                    tw.DirectMessagesNew(Owner, to, this.editTextBox.Text, null, this.originalBitmap, AlverioMainForm.Proxy, this.DirectMessagesNew);
                                }
                                else if (this.picturePasted)
                                {
                                    tw.DirectMessagesNew(Owner, to, this.editTextBox.Text, null, this.originalBitmap, AlverioMainForm.Proxy, this.DirectMessagesNew);
                                }
                                else
                                {
                                    tw.DirectMessagesNew(Owner, to, this.editTextBox.Text, this.pictureFilepath, null, AlverioMainForm.Proxy, this.DirectMessagesNew);
                                }
                            }
                            else
                            {
                                tw.DirectMessagesNew(Owner, to, this.editTextBox.Text, AlverioMainForm.Proxy, this.DirectMessagesNew);
                            }
                        }
                    }
                    else
                    {
                        this.addressCustomTextBox.Focus();
                    }
                    return true;
                }
            }
            // Alt+F4 hides an edit form through EditHide, keeping its content for the next form,
            // while reply and DM forms close.
            if (keyData == (Keys.Alt | Keys.F4))
            {
                // フォームのクローズ
                if (this.mension == true)
                {
                    this.Close();
                }
                else if (this.directMessage == true)
                {
                    this.Close();
                }
                else
                {
                    this.EditHide();
                }
                return true;
            }
            // The toggle is saved at once, and Default_PropertyChanged then updates the "ON"
            // label. The key is not consumed.
            if (keyData == (Keys.Control | Keys.U))
            {
                Settings.Default.UrlFindEnable = !Settings.Default.UrlFindEnable;
                Settings.Default.Save();
            }
            else if (keyData == (Keys.Control | Keys.Right))
            {
                // キーボードからの右移動
                if (editTextBoxFocused == true && editTextBox.SelectionLength == 0 && editTextBox.SelectionStart >= editTextBox.Text.Length)
                {
                    // Ctrl+Right: the window moves only when the caret is at the end of the text
                    // with nothing selected. In every other case no value is returned here, so the
                    // key falls through to base.ProcessCmdKey and moves the caret as usual. The
                    // limit is the primary screen width captured in the constructor.
                    if (this.Location.X + this.Width + HMOVE < this.screenRect.Width)
                    {
                        this.Location = new Point(this.Location.X + HMOVE, this.Location.Y);
                        return true;
                    }
                }
            }
            else if (keyData == (Keys.Control | Keys.Left))
            {
                // キーボードからの左移動
                if (editTextBoxFocused == true && editTextBox.SelectionLength == 0 && editTextBox.SelectionStart <= 0)
                {
                    // Ctrl+Left: the window moves only when the caret is at position 0 with no
                    // selection, and only while the left edge stays above 0 after a 50 px step.
                    if (this.Location.X - HMOVE > 0)
                    {
                        this.Location = new Point(this.Location.X - HMOVE, this.Location.Y);
                        return true;
                    }
                }
            }
            else if (keyData == (Keys.Control | Keys.Up))
            {
                // キーボードからの上移動
                if (editTextBoxFocused == true && editTextBox.SelectionLength == 0 && editTextBox.SelectionStart <= 0)
                {
                    // Ctrl+Up: the caret must be at position 0. The move is refused when the top
                    // would reach 0 or less.
                    if (this.Location.Y - VMOVE > 0)
                    {
                        this.Location = new Point(this.Location.X, this.Location.Y - VMOVE);
                        return true;
                    }
                }
            }
            else if (keyData == (Keys.Control | Keys.Down))
            {
                // キーボードからの下移動
                if (editTextBoxFocused == true && editTextBox.SelectionLength == 0 && editTextBox.SelectionStart >= editTextBox.Text.Length)
                {
                    // Ctrl+Down: the caret must be at the end, and the bottom edge plus 50 must
                    // stay below the primary screen height.
                    if (this.Location.Y + this.Height + VMOVE < this.screenRect.Height)
                    {
                        this.Location = new Point(this.Location.X, this.Location.Y + VMOVE);
                        return true;
                    }
                }
            }
            else if (keyData == (Keys.Control | Keys.D))
            {
                // 通常ツイート⇔ダイレクトメッセージの表示切替え
                if (directMessage == false)
                {
                    // Colours switch first, then the address row and picture area follow. A loaded
                    // picture stays; otherwise the picture area is cleared and closed, which also
                    // sets pictureSend to false.
                    this.directMessageSend = !this.directMessageSend;
                    this.SetDefaultColor();

                    if (this.directMessageSend == true)
                    {
                        this.toLabel.Visible = true;
                        this.addressCustomTextBox.Visible = true;

                        if (pictureSelected == true)
                        {
                            this.ShowPictureControl();
                        }
                        else
                        {
                            ClearPictureControl();
                            this.HidePictureControl();
                        }
                    }
                    else
                    {
                        this.toLabel.Visible = false;
                        this.addressCustomTextBox.Visible = false;

                        if (pictureSelected == true)
                        {
                            this.ShowPictureControl();
                        }
                        else
                        {
                            ClearPictureControl();
                            this.HidePictureControl();
                        }
                    }
                }
            }
            else if (keyData == (Keys.Control | Keys.P))
            {
                // 画像送信⇔非画像送信
                if (mension == false && directMessage == false)
                {
                    // Edit forms only; closing the picture area also drops the loaded picture.
                    pictureSend = !pictureSend;
                    if (pictureSend)
                    {
                        this.ShowPictureControl();
                    }
                    else
                    {
                        ClearPictureControl();
                        this.HidePictureControl();
                    }
                }
            }
            else if (keyData == (Keys.Control | Keys.H))
            {
                // キーボードからの黙る切替え
                this.hakkiri = !this.hakkiri;
                // SetDefaultColor applies the opacity that matches the new value.
                this.SetDefaultColor();
                return true;
            }
            else if (keyData == (Keys.Control | Keys.R))
            {
                // RT @username: tweetの形
                if (this.mension == true && this.directMessageSend == false)
                {
                    // Only reply forms that are not in DM mode. With originalFrom "abc" and text
                    // "nice", the box becomes " RT @abc: nice" and the caret goes to the start.
                    string tweet = " RT @" + this.originalFrom + ": " + this.editTextBox.Text;
                    this.SetText(tweet);
                    return true;
                }
                return true;
            }
            else if (keyData == (Keys.Control | Keys.O))
            {
                if (mension == true || directMessage == true)
                {
                    // Reply and DM forms go back to the text they opened with and drop the "*"
                    // mark; in edit forms the key goes on to the text box.
                    SetText(this.originalText);
                    this.editTextChanged = false;
                    if (this.label1.Text.StartsWith("*"))
                    {
                        // Removes only the first character, the mark added by
                        // EditTextBox_TextChanged.
                        this.label1.Text = this.label1.Text.Substring(1, this.label1.Text.Length - 1);
                    }
                    return true;
                }
            }
            else if (keyData == (Keys.Control | Keys.D1) || keyData == (Keys.Control | Keys.NumPad1))
            {
                // 次の編集フォームに移動
                ((AlverioMainForm)Owner).GotoNextEditForm(this);
                // Both the digit row and the numeric keypad work; the main form chooses the
                // target.
                return true;
            }
            else if (keyData == (Keys.Control | Keys.D0) || keyData == (Keys.Control | Keys.NumPad0))
            {
                // 前の編集フォームに移動
                ((AlverioMainForm)Owner).GotoPreviousEditForm(this);
                return true;
            }
            else if (keyData == (Keys.Control | Keys.S))
            {
                // ショートカットキー説明表示
                if ((shortCutKeyHelperForm == null) || shortCutKeyHelperForm.IsDisposed)
                {
                    // 非表示⇒表示
                    if ((emojiInputForm != null) && (emojiInputForm.Visible))
                    {
                        // 絵文字パレットフォームが表示中→絵文字パレットフォームを閉じる
                        emojiInputForm.Close();
                        emojiInputForm = null;
                    }
                    // The helper and emoji forms are not kept open together, because opening one
                    // closes the other. Focus comes back here after Show, so typing continues in
                    // this form.
                    shortCutKeyHelperForm = new ShortCutKeyHelpForm(this);
                    shortCutKeyHelperForm.Owner = this;
                    shortCutKeyHelperForm.SetLocation();
                    shortCutKeyHelperForm.Show();
                    this.TopMost = false;
                    this.Focus();
                }
                else
                {
                    // 表示⇒非表示
                    if ((shortCutKeyHelperForm != null) && (shortCutKeyHelperForm.Visible))
                    {
                        shortCutKeyHelperForm.Close();
                        shortCutKeyHelperForm = null;
                    }
                }
                return true;
            }
            else if (keyData == (Keys.Control | Keys.Tab))
            {
                // ショートカットキー説明にフォーカスを移動
                if (shortCutKeyHelperForm != null && shortCutKeyHelperForm.Visible == true)
                {
                    // Focus moves to the helper only when it is shown; the key is consumed either
                    // way.
                    shortCutKeyHelperForm.Select();
                }
                return true;
            }

            else if (keyData == (Keys.Control | Keys.F))
            {
                // 今すぐツイート更新を実行
                ((AlverioMainForm)this.Owner).DoNowThreadProc();
                return true;
            }
            else if (keyData == (Keys.Control | Keys.G))
            {
                // Google検索を開く
                string searchWord = editTextBox.SelectedText.Trim();
                // Without a selection the whole text is searched. The words are URL-encoded, so "a
                // b&c" becomes "a+b%26c", and joined with the Google address and language from
                // MessageResource.
                if (searchWord.Length == 0)
                {
                    searchWord = editTextBox.Text.Trim();
                }
                if (searchWord.Length > 0)
                {
                    searchWord = HttpUtility.UrlEncode(searchWord);
                    string url = MessageResource.EditForm_GoogleURL +
                        "search?hl=" + MessageResource.EditForm_GoogleSearchLanguage +
                        "&q=" + searchWord;

                    // Process.Start hands the URL to the system's default handler.
                    System.Diagnostics.Process.Start(url);
                }
                return true;
            }
            else if (keyData == (Keys.Control | Keys.W))
            {
                // Wikipediaを開く
                string searchWord = editTextBox.SelectedText.Trim();
                // Without a selection only the first word is looked up: up to the first space, or,
                // when there is no space, up to the first line break. A space is searched first,
                // so "New York" gives "New".
                if (searchWord.Length == 0 && editTextBox.Text.Trim().Length > 0)
                {
                    searchWord = editTextBox.Text.Trim();
                    int idx = searchWord.IndexOf(' ');
                    if (idx > 0)
                    {
                        searchWord = searchWord.Substring(0, idx);
                    }
                    else
                    {
                        idx = searchWord.IndexOf('\n');
                        if (idx > 0)
                        {
                            searchWord = searchWord.Substring(0, idx);
                        }
                    }
                }
                if (searchWord.Length > 0)
                {
                    searchWord = HttpUtility.UrlEncode(searchWord);
                    string url = MessageResource.EditForm_WikipediaURL + searchWord;

                    System.Diagnostics.Process.Start(url);
                }
                return true;
            }
            else if (keyData == (Keys.Control | Keys.E))
            {
                // 絵文字入力
                if ((this.emojiInputForm == null) || this.emojiInputForm.IsDisposed)
                {
                    // 非表示⇒表示
                    if ((this.shortCutKeyHelperForm != null) && (this.shortCutKeyHelperForm.Visible))
                    {
                        // ショートカットキー説明表示フォームが表示中→ショートカットキー説明表示フォームを閉じる
                        this.shortCutKeyHelperForm.Close();
                        this.shortCutKeyHelperForm = null;
                    }
                    // Opening the palette closes the shortcut helper, as Ctrl+S does the other way
                    // round.
                    this.emojiInputForm = new EmojiInputForm();
                    this.emojiInputForm.Owner = this;
                    this.emojiInputForm.SetLocation();
                    this.emojiInputForm.Show(this);
                    this.TopMost = false;
                    this.Focus();
                }
                else
                {
                    // 表示⇒非表示
                    if ((this.emojiInputForm != null) && (emojiInputForm.Visible))
                    {
                        this.emojiInputForm.Close();
                        this.emojiInputForm = null;
                    }
                }
                return true;
            }
            else if (keyData == (Keys.Control | Keys.N))
            {
                // 使用するアカウントを変更（次）する
                if (this.mension == false && this.directMessage == false)
                {
                    // Only edit forms switch accounts; the AccountChanged event then refreshes the
                    // name label.
                    AccessTokenManager.SelectNextAccessToken();
                }
                return true;
            }
            else if (keyData == (Keys.Control | Keys.M))
            {
                // キーボードシアター
                if (((AlverioMainForm)Owner).MidomiOpen == false)
                {
                    // 非表示⇒表示
                    if ((this.midomiForm == null) || this.midomiForm.IsDisposed)
                    {
                        if ((this.shortCutKeyHelperForm != null) && (this.shortCutKeyHelperForm.Visible))
                        {
                            // ショートカットキー説明表示フォームが表示中→ショートカットキー説明表示フォームを閉じる
                            this.shortCutKeyHelperForm.Close();
                            this.shortCutKeyHelperForm = null;
                        }
                        if ((this.emojiInputForm != null) && (this.emojiInputForm.Visible))
                        {
                            // 絵文字パレットフォームが表示中→絵文字パレットフォームを閉じる
                            this.emojiInputForm.Close();
                            this.emojiInputForm = null;
                        }
                        if (AlverioMainForm.Proxy == null)
                        {
                            // キーボードシアターフォームは、プロキシ指定してると表示しない

                            ((AlverioMainForm)Owner).MidomiOpen = true;
                            // MidomiOpen on the main form stays set while the dialog is up, so no
                            // other edit form opens a second one. ShowDialog blocks until it
                            // closes, and any SongText is then inserted at the caret.
                            this.midomiForm = new MidomiBrowserForm(null);
                            this.midomiForm.Owner = this;


                            midomiForm.ShowDialog(this);

                            if (midomiForm.SongText.Length > 0)
                            {
                                this.InsertString(midomiForm.SongText);
                            }
                            this.midomiForm = null;

                            ((AlverioMainForm)Owner).MidomiOpen = false;
                        }
                    }
                }
                return true;
            }
            // Keys not handled above get the default processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Callback for a tweet sent with Shift+Enter. ret 0 empties the text and picture, then
        /// closes a reply or DM form or hides an edit form through EditHide. Any other ret shows
        /// the message for that code and shows the form again with its text.
        /// </summary>
        public void UpdateTwitterStatus(int ret, UpdateStatusResponse res)
        {
            ((AlverioMainForm)Owner).Sending = false;
            if (ret == 0)
            {
                this.editTextBox.Text = "";
                this.ClearPictureControl();
                this.HidePictureControl();

                if (this.mension == true)
                {
                    this.Close();
                }
                else if (this.directMessage == true)
                {
                    this.Close();
                }
                else
                {
                    this.EditHide();
                }
            }
            else
            {
                // When the response carries a TwitPicUrl, the link is appended to the text and the
                // picture cleared. A second send then carries the link instead of the picture.
                if (res != null && res.TwitPicUrl != null && res.TwitPicUrl.Trim().Length > 0)
                {
                    this.editTextBox.Text = this.editTextBox.Text + " " + res.TwitPicUrl.Trim();
                    this.ClearPictureControl();
                }

                if (ret == 1)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_TweetFailed);
                    this.EditShow();
                }
                else if (ret == 2)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_NoAccessToken);
                    this.EditShow();
                }
                else if (ret == 5 || ret == -2)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_TwitPicUploadFailed);
                    this.EditShow();
                }
                else if (ret == 9)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_FileSizeOver);
                    this.EditShow();
                }
                else if (ret == 10)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_TweetTooLong);
                    this.EditShow();
                }
                else
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_TweetFailed);
                    this.EditShow();
                }
            }
        }

        /// <summary>
        /// Callback for direct messages, following the same pattern. On success the address is
        /// cleared too.
        /// </summary>
        public void DirectMessagesNew(int ret, string user, UpdateStatusResponse res)
        {
            ((AlverioMainForm)Owner).Sending = false;
            if (ret == 0)
            {
                // ダイレクトメッセージの送信が成功した時
                this.editTextBox.Text = "";
                this.addressCustomTextBox.Text = "";
                this.ClearPictureControl();
                this.HidePictureControl();
                
                if (this.mension == true)
                {
                    this.Close();
                }
                else if (this.directMessage == true)
                {
                    this.Close();
                }
                else
                {
                    this.EditHide();
                }
            }
            else
            {
                // Same handling of an uploaded picture's link as for tweets.
                if (res != null && res.TwitPicUrl != null && res.TwitPicUrl.Trim().Length > 0)
                {
                    this.editTextBox.Text = this.editTextBox.Text + " " + res.TwitPicUrl.Trim();
                    this.ClearPictureControl();
                }

                if (ret == 1)
                {
                    // Code 1 puts the recipient's name in front of the message. Code 9 has no
                    // message of its own here and gets the general failure text.
                    MessageBox.Show(Owner, user + MessageResource.EditForm_MSG_DMFailed);
                    this.EditShow();
                }
                else if (ret == 2)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_NoAccessToken);
                    this.EditShow();
                }
                else if (ret == 5 || ret == -2)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_TwitPicUploadFailed);
                    this.EditShow();
                }
                else if (ret == 10)
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_DMTooLong);
                    this.EditShow();
                }
                else
                {
                    MessageBox.Show(Owner, MessageResource.EditForm_MSG_DMFailed2);
                    this.EditShow();
                }
            }
        }

        /// <summary>
        /// Applies opacity, transparency key, colours and background for the mode, checked in this
        /// order: DM sending, DM form, edit form, reply form. A reply form in DM sending mode
        /// therefore gets DM colours. In reply mode the size labels and address box keep their
        /// colours, and a transparency key is set only where the skin enables it, so an earlier key
        /// otherwise stays.
        /// </summary>
        private void SetDefaultColor()
        {
            // Each branch below sets a new background, a copy of the skin's, so the old one goes.
            if (BackgroundImage != null)
            {
                BackgroundImage.Dispose();
            }

            // The hakkiri flag picks between two skin opacities.
            if (this.hakkiri == false)
            {
                Opacity = AlveRioSkin.ActiveOpacity;
            }
            else
            {
                Opacity = AlveRioSkin.HakkiriOpacity;
            }

            if (directMessageSend == true)
            {
                if (AlveRioSkin.EditDMTransparentKeyEnable)
                {
                    TransparencyKey = AlveRioSkin.EditDMTransparentKey;
                }

                editTextBox.ForeColor = AlveRioSkin.EditBoxDMForeColor;
                editTextBox.BackColor = AlveRioSkin.EditBoxDMColor;
                addressCustomTextBox.ForeColor = AlveRioSkin.ToEditBoxForeColor;
                addressCustomTextBox.BackColor = AlveRioSkin.ToEditBoxColor;
                BackColor = AlveRioSkin.EditDMBackColor;
                label1.ForeColor = AlveRioSkin.EditDMTitleLabelColor;
                this.usernameLabel.ForeColor = AlveRioSkin.EditDMTitleLabelColor;
                size1Label.ForeColor = AlveRioSkin.EditDMPictureSizeLabelColor;
                size2Label.ForeColor = AlveRioSkin.EditDMPictureSizeLabelColor;
                UrlFindStateLabel.ForeColor = AlveRioSkin.EditDMUrlDetectLabelColor;
                if (AlveRioSkin.EditDMBackgroundImage != null)
                {
                    BackgroundImage = new Bitmap(AlveRioSkin.EditDMBackgroundImage);
                    BackgroundImageLayout = AlveRioSkin.EditDMBackgroundImageLayout;
                }
                else
                {
                    BackgroundImage = null;
                }
            }
            else if (directMessage == true)
            {
                if (AlveRioSkin.EditDMTransparentKeyEnable)
                {
                    TransparencyKey = AlveRioSkin.EditDMTransparentKey;
                }

                editTextBox.ForeColor = AlveRioSkin.EditBoxDMForeColor;
                editTextBox.BackColor = AlveRioSkin.EditBoxDMColor;
                addressCustomTextBox.ForeColor = AlveRioSkin.ToEditBoxForeColor;
                addressCustomTextBox.BackColor = AlveRioSkin.ToEditBoxColor;
                BackColor = AlveRioSkin.EditDMBackColor;
                label1.ForeColor = AlveRioSkin.EditDMTitleLabelColor;
                this.usernameLabel.ForeColor = AlveRioSkin.EditDMTitleLabelColor;
                size1Label.ForeColor = AlveRioSkin.EditDMPictureSizeLabelColor;
                size2Label.ForeColor = AlveRioSkin.EditDMPictureSizeLabelColor;
                UrlFindStateLabel.ForeColor = AlveRioSkin.EditDMUrlDetectLabelColor;
                if (AlveRioSkin.EditDMBackgroundImage != null)
                {
                    BackgroundImage = new Bitmap(AlveRioSkin.EditDMBackgroundImage);
                    BackgroundImageLayout = AlveRioSkin.EditDMBackgroundImageLayout;
                }
                else
                {
                    BackgroundImage = null;
                }
            }
            else if (mension == false)
            {
                if (AlveRioSkin.EditTransparentKeyEnable)
                {
                    TransparencyKey = AlveRioSkin.EditTransparentKey;
                }

                editTextBox.ForeColor = AlveRioSkin.EditBoxForeColor;
                editTextBox.BackColor = AlveRioSkin.EditBoxColor;
                BackColor = AlveRioSkin.EditBackColor;
                label1.ForeColor = AlveRioSkin.EditTitleLabelColor;
                this.usernameLabel.ForeColor = AlveRioSkin.EditTitleLabelColor;
                size1Label.ForeColor = AlveRioSkin.EditPictureSizeLabelColor;
                size2Label.ForeColor = AlveRioSkin.EditPictureSizeLabelColor;
                UrlFindStateLabel.ForeColor = AlveRioSkin.EditUrlDetectLabelColor;
                if (AlveRioSkin.EditBackgroundImage != null)
                {
                    BackgroundImage = new Bitmap(AlveRioSkin.EditBackgroundImage);
                    BackgroundImageLayout = AlveRioSkin.EditBackgroundImageLayout;
                }
                else
                {
                    BackgroundImage = null;
                }
            }
            else
            {
                if (AlveRioSkin.EditMensionTransparentKeyEnable)
                {
                    TransparencyKey = AlveRioSkin.EditMensionTransparentKey;
                }

                editTextBox.ForeColor = AlveRioSkin.EditBoxMensionForeColor;
                editTextBox.BackColor = AlveRioSkin.EditBoxMensionColor;
                BackColor = AlveRioSkin.EditMensionBackColor;
                label1.ForeColor = AlveRioSkin.EditMensionTitleLabelColor;
                this.usernameLabel.ForeColor = AlveRioSkin.EditMensionTitleLabelColor;
                UrlFindStateLabel.ForeColor = AlveRioSkin.EditMensionUrlDetectLabelColor;
                if (AlveRioSkin.EditMensionBackgroundImage != null)
                {
                    BackgroundImage = new Bitmap(AlveRioSkin.EditMensionBackgroundImage);
                    BackgroundImageLayout = AlveRioSkin.EditMensionBackgroundImageLayout;
                }
                else
                {
                    BackgroundImage = null;
                }
            }
        }

        /// <summary>
        /// On activation colours and opacity are applied again, which undoes the dimming from
        /// Deactivate, and both popups get SetParent with this form. If the form isn't visible, the
        /// popups are hidden.
        /// </summary>
        private void EditForm_Activated(object sender, EventArgs e)
        {
            this.SetDefaultColor();
            this.AutoCompForm.SetParent(this);
            this.AutoCompHashtagForm.SetParent(this);

            if (this.Visible == false)
            {
                this.AutoCompForm.HideForm();
                this.AutoCompHashtagForm.HideForm();
            }
        }

        /// <summary>
        /// Acts only when another form has become active. The form is dimmed to DeactiveOpacity
        /// unless a popup, the shortcut helper or the emoji palette is visible, or hakkiri is on.
        /// Then popups are hidden unless their focus flag is set, and a visible helper or palette
        /// without focus is closed.
        /// </summary>
        private void EditForm_Deactivate(object sender, EventArgs e)
        {
            if (Form.ActiveForm != this)
            {
                if (autoCompForm == null || autoCompForm.Visible == false)
                {
                    if (autoCompHashtagForm == null || autoCompHashtagForm.Visible == false)
                    {
                        if (this.hakkiri == false)
                        {
                            if (this.shortCutKeyHelperForm == null)
                            {
                                if (this.emojiInputForm == null)
                                {
                                    Opacity = AlveRioSkin.DeactiveOpacity;
                                }
                                else if (emojiInputForm.Visible == false)
                                {
                                    Opacity = AlveRioSkin.DeactiveOpacity;
                                }
                            }
                            else if (this.shortCutKeyHelperForm.Visible == false)
                            {
                                if (this.emojiInputForm == null)
                                {
                                    Opacity = AlveRioSkin.DeactiveOpacity;
                                }
                                else if (emojiInputForm.Visible == false)
                                {
                                    Opacity = AlveRioSkin.DeactiveOpacity;
                                }
                            }
                        }
                    }
                }

                // The focus flags let a popup that took focus stay open while this form is
                // inactive.
                if (this.AutoCompleteFocused == false)
                {
                    if (AutoCompForm != null)
                    {
                        AutoCompForm.HideForm();
                    }
                }

                if (this.AutoCompleteHashtagFocused == false)
                {
                    if (AutoCompHashtagForm != null)
                    {
                        AutoCompHashtagForm.HideForm();
                    }
                }

                if (shortCutKeyHelperForm != null)
                {
                    if (shortCutKeyHelperForm.Focused == false && shortCutKeyHelperForm.Visible == true)
                    {
                        shortCutKeyHelperForm.Close();
                        shortCutKeyHelperForm = null;
                    }
                }

                if (emojiInputForm != null)
                {
                    if (emojiInputForm.Focused == false && emojiInputForm.Visible == true)
                    {
                        emojiInputForm.Close();
                        emojiInputForm = null;
                    }
                }
            }
        }

        public void SetFocusToEditBox()
        {
            ActiveControl = editTextBox;
        }

        /// <summary>
        /// Raw window handle of the edit box, for callers outside the form.
        /// </summary>
        public IntPtr GetEditBoxHandle()
        {
            return editTextBox.Handle;
        }

        /// <summary>
        /// Hiding the form hides both popups as well.
        /// </summary>
        private void EditForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {
                AutoCompForm.HideForm();
                AutoCompHashtagForm.HideForm();
            }
        }

        /// <summary>
        /// Closes the popups and the helper forms, then removes the two static event subscriptions,
        /// which would otherwise keep calling into the closed form.
        /// </summary>
        private void EditForm_Closing(object sender, FormClosingEventArgs e)
        {
            AutoCompFormClose();
            if (shortCutKeyHelperForm != null)
            {
                if (shortCutKeyHelperForm.IsHandleCreated == true)
                {
                    if (shortCutKeyHelperForm.IsDisposed == false)
                    {
                        shortCutKeyHelperForm.Close();
                        shortCutKeyHelperForm = null;
                    }
                }
            }
            if (emojiInputForm != null)
            {
                if (emojiInputForm.IsHandleCreated == true)
                {
                    if (emojiInputForm.IsDisposed == false)
                    {
                        emojiInputForm.Close();
                        this.emojiInputForm = null;
                    }
                }
            }

            Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(Default_PropertyChanged);

            AccessTokenManager.AccountChanged -= AccessTokenManager_AccountChanged;
        }

        /// <summary>
        /// A popup is closed only if its window exists and isn't disposed; otherwise its reference
        /// is kept.
        /// </summary>
        private void AutoCompFormClose()
        {
            if (autoCompForm != null && autoCompForm.IsHandleCreated && autoCompForm.IsDisposed == false)
            {
                autoCompForm.Close();
                autoCompForm = null;
            }
            if (autoCompHashtagForm != null && autoCompHashtagForm.IsHandleCreated && autoCompHashtagForm.IsDisposed == false)
            {
                autoCompHashtagForm.Close();
                autoCompHashtagForm = null;
            }
        }

        /// <summary>
        /// The "ON" label takes the colour of the current mode, in the same order SetDefaultColor
        /// checks; when the mode is off, the label is emptied.
        /// </summary>
        public void SetUrlFindMode(bool mode)
        {
            if (mode == true)
            {
                this.UrlFindStateLabel.Text = "ON";
                if (this.directMessageSend == true)
                {
                    this.UrlFindStateLabel.ForeColor = AlveRioSkin.EditDMUrlDetectLabelColor;
                }
                else if (this.directMessage == true)
                {
                    this.UrlFindStateLabel.ForeColor = AlveRioSkin.EditDMUrlDetectLabelColor;
                }
                else if (this.mension == false)
                {
                    this.UrlFindStateLabel.ForeColor = AlveRioSkin.EditUrlDetectLabelColor;
                }
                else
                {
                    this.UrlFindStateLabel.ForeColor = AlveRioSkin.EditMensionUrlDetectLabelColor;
                }
            }
            else
            {
                this.UrlFindStateLabel.Text = "";
                this.UrlFindStateLabel.ForeColor = Color.Black;  // あまり意味なし
            }
        }
        #endregion

        #region XImageクリック
        /// <summary>
        /// Click on the close image; the outcome is the same as for Alt+F4.
        /// </summary>
        private void XImage_Click(object sender, EventArgs e)
        {
            if (this.mension == true)
            {
                this.Close();
            }
            else if (this.directMessage == true)
            {
                this.Close();
            }
            else
            {
                this.EditHide();
            }
        }
        #endregion

        #region CustomTextBoxのフォーカスイン
        /// <summary>
        /// Records that the edit box has focus, so AutoComplete and the popup positions work on it.
        /// </summary>
        private void CustomTextBox_Enter(object sender, EventArgs e)
        {
            this.SetDefaultColor();

            this.editTextBoxFocused = true;
            this.addressTextBoxFocused = false;

            editTextBox.Select();
        }
        #endregion

        #region UrlFindEnableの変更通知
        /// <summary>
        /// Fires for any setting that changes; only UrlFindEnable is read.
        /// </summary>
        void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (Settings.Default.UrlFindEnable == true)
            {
                this.SetUrlFindMode(true);
            }
            else
            {
                this.SetUrlFindMode(false);
            }
        }
        #endregion

        /// <summary>
        /// Links are opened only when they start with "http", which covers https as well.
        /// </summary>
        private void EditTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (e.LinkText.StartsWith("http"))
            {
                System.Diagnostics.Process.Start(e.LinkText);
            }
        }

        #region ToアドレスTextBoxのフォーカスイン
        private void AddressTextBox_Enter(object sender, EventArgs e)
        {
            this.SetDefaultColor();

            this.editTextBoxFocused = false;
            this.addressTextBoxFocused = true;

            addressCustomTextBox.Select();
        }
        #endregion

        #region 文字数オーバー警告の描画
        /// <summary>
        /// Draws on the form what the borderless boxes lack: a one-pixel black frame just outside
        /// the visible address box. A red 3-pixel frame goes around the edit box when the counted
        /// length passes 140.
        /// </summary>
        private void EditForm_Paint(object sender, PaintEventArgs e)
        {
            // ツイートの構成文字列が140字に収まっていないときは赤枠で強調する
            if (this.addressCustomTextBox.BorderStyle == BorderStyle.None && this.addressCustomTextBox.SolidBorder == true)
            {
                if (this.addressCustomTextBox.Visible == true)
                {
                    Pen pen = new Pen(Color.Black);

                    Rectangle rectangle = new Rectangle(addressCustomTextBox.Location.X, this.addressCustomTextBox.Location.Y,
                        this.addressCustomTextBox.Width, this.addressCustomTextBox.Height);
                    // Inflate(1, 1) grows the rectangle by one pixel on each side, so the frame
                    // lies just outside the box.
                    rectangle.Inflate(1, 1);

                    e.Graphics.DrawRectangle(pen, rectangle);
                    pen.Dispose();
                }
            }

            // pictureSelected is passed in, so the count depends on whether a picture is attached.
            if (TwitterAPIConfigurationManager.CountStatusLength(editTextBox.Text, this.pictureSelected) > TWEET_LENGTH_LIMIT)
            {
                // 色の指定
                Color color = Color.Red;
                SolidBrush solidBrush = new SolidBrush(color);

                // ペンの作成
                Pen pen = new Pen(solidBrush, 3);

                // 四角形の作成
                Rectangle rectangle = new Rectangle(this.editTextBox.Location.X, this.editTextBox.Location.Y,
                    this.editTextBox.Width, this.editTextBox.Height);

                rectangle.Inflate(1, 1);

                // 四角形の描画
                e.Graphics.DrawRectangle(pen, rectangle);
                pen.Dispose();
                solidBrush.Dispose();
            }
        }
        #endregion

        #region ウインドウのリサイズ
        private void EditForm_Resize(object sender, EventArgs e)
        {
            if (this.Visible == false)
            {
                if (AutoCompForm != null)
                {
                    AutoCompForm.HideForm();
                }

                if (AutoCompHashtagForm != null)
                {
                    AutoCompHashtagForm.HideForm();
                }
            }
        }
        #endregion

        #region ハッシュタグの記録
        /// <summary>
        /// Collects every hashtag in the sent text, passes them to the hashtag popup's AddHashtags
        /// and saves the settings; nothing happens when none is found.
        /// </summary>
        private void SaveHashtags(string text)
        {
            // Both '#' and the full-width '＃' start a tag, and \w matches letters of any script,
            // so "go #abc ＃xyz" gives abc and xyz.
            Regex regex = new Regex(@"[#＃](?<tag>\w+)");
            Match m = regex.Match(text);
            List<string> hashtags = new List<string>();

            while (m.Success)
            {
                string tag = m.Groups["tag"].Value;
                if (tag.Length > 0)
                {
                    hashtags.Add(tag);
                }
                m = m.NextMatch();
            }
            if (hashtags.Count > 0)
            {
                AutoCompHashtagForm.AddHashtags(hashtags);
                Settings.Default.Save();
            }
        }
        #endregion

        /// <summary>
        /// Places the helper and palette again when the form moves.
        /// </summary>
        private void EditForm_LocationChanged(object sender, EventArgs e)
        {
            if ((shortCutKeyHelperForm != null) && (shortCutKeyHelperForm.Visible == true))
                {
                    // ショートカットキー説明表示フォームの位置を再設定
                    shortCutKeyHelperForm.SetLocation();
            }
            if ((emojiInputForm != null) && (emojiInputForm.Visible == true))
                {
                    // 絵文字パレットフォームの位置を再設定
                    emojiInputForm.SetLocation();
            }
        }

        #region 画像関連
        #region 画像の表示・非表示
        /// <summary>
        /// Opens the picture area. With the address row the form is PICTURE_HEIGHT high and the
        /// thumbnail starts at PICTURE_LOCATION_Y; without it, everything sits 16 higher. The clear
        /// button, size labels and reduce button hang off the picture button. At 96 DPI in DM mode:
        /// height 243, button 116, thumbnail 120, clear 140, sizes 170 and 190, reduce 210.
        /// </summary>
        private void ShowPictureControl()
        {
            if (this.directMessageSend == true)
            {
                this.Height = calcY(dpiY, EditForm.PICTURE_HEIGHT);
                pictureButton.Location = new Point(pictureButton.Location.X, calcY(dpiY, EditForm.PICTURE_LOCATION_Y - 4));
                thumbnailPictureBox.Location = new Point(thumbnailPictureBox.Location.X, calcY(dpiY, EditForm.PICTURE_LOCATION_Y));
                clearButton.Location = new Point(clearButton.Location.X, pictureButton.Location.Y + calcY(dpiY, 24));
                reduceButton.Location = new Point(reduceButton.Location.X, clearButton.Location.Y + calcY(dpiY, 70));
                size1Label.Location = new Point(size1Label.Location.X, clearButton.Location.Y + calcY(dpiY, 30));
                size2Label.Location = new Point(size2Label.Location.X, size1Label.Location.Y + calcY(dpiY, 20));
            }
            else
            {
                this.Height = calcY(dpiY, EditForm.PICTURE_HEIGHT - 16);
                pictureButton.Location = new Point(pictureButton.Location.X, calcY(dpiY, EditForm.PICTURE_LOCATION_Y - 20));
                thumbnailPictureBox.Location = new Point(thumbnailPictureBox.Location.X, calcY(dpiY, EditForm.PICTURE_LOCATION_Y - 16));
                clearButton.Location = new Point(clearButton.Location.X, pictureButton.Location.Y + calcY(dpiY, 24));
                reduceButton.Location = new Point(reduceButton.Location.X, clearButton.Location.Y + calcY(dpiY, 70));
                size1Label.Location = new Point(size1Label.Location.X, clearButton.Location.Y + calcY(dpiY, 30));
                size2Label.Location = new Point(size2Label.Location.X, size1Label.Location.Y + calcY(dpiY, 20));
            }

            pictureButton.Visible = true;
            thumbnailPictureBox.Visible = true;
            clearButton.Visible = true;
            reduceButton.Visible = true;
            size1Label.Visible = true;
            size2Label.Visible = true;

            pictureButton.TabStop = true;
            clearButton.TabStop = true;
            reduceButton.TabStop = true;
        }

        /// <summary>
        /// Closes the picture area, sets the height for the current rows and takes the buttons out
        /// of the tab order. The picture state itself is not touched.
        /// </summary>
        private void HidePictureControl()
        {
            if (this.directMessageSend == true)
            {
                this.Height = calcY(this.dpiY, EditForm.DMSEND_HEIGHT);
            }
            else
            {
                this.Height = calcY(this.dpiY, EditForm.DEFAULT_HEIGHT);
            }

            pictureButton.Visible = false;
            thumbnailPictureBox.Visible = false;
            clearButton.Visible = false;
            reduceButton.Visible = false;
            size1Label.Visible = false;
            size2Label.Visible = false;

            pictureButton.TabStop = false;
            clearButton.TabStop = false;
            reduceButton.TabStop = false;
        }
        #endregion

        #region 画像選択ボタンクリック
        /// <summary>
        /// Lets the user choose one picture file; the dialog title depends on whether
        /// UploadPictureToTwitter is 1. Cancel returns before anything changes.
        /// </summary>
        private void PictureButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Multiselect = false;

            int uploadPictureToTwitter = Settings.Default.UploadPictureToTwitter;
            if (uploadPictureToTwitter == 1)
            {
                fileDlg.Title = MessageResource.EditForm_MSG_SelectImageFile;
            }
            else
            {
                fileDlg.Title = MessageResource.EditForm_MSG_SelectImageFileTwitPic;
            }
            fileDlg.Filter = MessageResource.EditForm_SupportedImageFileFormat;

            if (fileDlg.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            this.SetPicture(fileDlg.FileName, false);

            // SetPicture leaves pictureSelected false when the file could not be loaded, so
            // picturePasted is cleared only for a good picture.
            if (this.pictureSelected)
            {
                this.picturePasted = false;

                this.SetFocusToEditBox();
            }
        }
        #endregion

        #region 画像のセット
        /// <summary>
        /// Loads a picture file. The flags are set first, and any failure runs ClearPictureControl,
        /// which resets them all. A GDI+ ExternalException also has its stack trace logged.
        /// </summary>
        private void SetPicture(string filepath, bool reduce)
        {
            this.pictureFilepath = filepath;
            this.pictureSelected = true;
            this.pictureReduced = reduce;

            try
            {
                Bitmap bmp = new Bitmap(this.pictureFilepath);
                this.SetBitmap(bmp);
            }
            catch (System.Runtime.InteropServices.ExternalException e)
            {
                this.ClearPictureControl();
                Log log = new Log();
                log.LogWrite(e.StackTrace);
                log.LogClose();
                log = null;
            }
            catch
            {
                this.ClearPictureControl();
            }
        }

        /// <summary>
        /// Keeps a full copy of the given bitmap in originalBitmap, fills the size labels, shows a
        /// thumbnail, and enables Clear and, for big pictures, Reduce. The earlier bitmap,
        /// thumbnail and registered temp file go first. bmp itself either becomes the thumbnail or
        /// is disposed while being scaled.
        /// </summary>
        private void SetBitmap(Bitmap bmp)
        {
            if (this.originalBitmap != null)
            {
                this.originalBitmap.Dispose();
                this.originalBitmap = null;
            }

            if (this.thumbnailPictureBox.Image != null)
            {
                this.thumbnailPictureBox.Image.Dispose();
                this.thumbnailPictureBox.Image = null;
            }

            EditForm.DeleteTempFile();

            // Copied, so originalBitmap stays full size while bmp is scaled down for the
            // thumbnail.
            this.originalBitmap = new Bitmap(bmp);
            // Pixel size of the picture, for example "1600x1200".
            this.size1Label.Text = Convert.ToString(bmp.Size.Width) + "x" + Convert.ToString(bmp.Size.Height);

            // A chosen file shows its size on disk, in kilobytes truncated, so 15,000 bytes show
            // as 14KB. A pasted picture has no path, so its size is measured by saving a JPEG to a
            // temp file, reading the length and deleting it.
            if (pictureFilepath != null && pictureFilepath.Length > 0)
            {
                FileInfo fileInfo = new FileInfo(pictureFilepath);
                // Bytes are divided by 1024 and truncated. 15,000 bytes show as 14KB.
                this.size2Label.Text = Convert.ToString(fileInfo.Length / 1024) + "KB";
            }
            else
            {
                string filepath = "";
                filepath = Microsoft.VisualBasic.FileIO.FileSystem.GetTempFileName();
                originalBitmap.Save(filepath, System.Drawing.Imaging.ImageFormat.Jpeg);
                FileInfo fileInfo = new FileInfo(filepath);
                this.size2Label.Text = Convert.ToString(fileInfo.Length / 1024) + "KB";

                File.Delete(filepath);
            }


            // 大きい画像ならサムネイル化
            if (bmp.Size.Height > thumbnailPictureBox.Size.Height || bmp.Size.Width > thumbnailPictureBox.Size.Width)
            {
                // Height is fitted first and width second, keeping the ratio. With a 100x100 box,
                // a 400x200 picture becomes 200x100 and then 100x50.
                if (bmp.Size.Height > thumbnailPictureBox.Size.Height)
                {
                    float magnification = (float)thumbnailPictureBox.Size.Height / (float)bmp.Size.Height;
                    Bitmap thumbnail = new Bitmap(bmp, new Size((int)(bmp.Size.Width * magnification), (int)(bmp.Size.Height * magnification)));
                    bmp.Dispose();
                    bmp = thumbnail;
                }
                if (bmp.Size.Width > thumbnailPictureBox.Size.Width)
                {
                    float magnification = (float)thumbnailPictureBox.Size.Width / (float)bmp.Size.Width;
                    Bitmap thumbnail = new Bitmap(bmp, new Size((int)(bmp.Size.Width * magnification), (int)(bmp.Size.Height * magnification)));
                    bmp.Dispose();
                    bmp = thumbnail;
                }

                this.thumbnailPictureBox.Image = bmp;
            }
            else
            {
                this.thumbnailPictureBox.Image = bmp;
            }

            // 画像選択クリアボタンを有効化
            this.clearButton.Enabled = true;

            // 縮小ボタン
            if (this.IsBigBitmap)
            {
                this.reduceButton.Enabled = true;
            }
            else
            {
                this.reduceButton.Enabled = false;
            }
        }
        #endregion

        #region 画像のクリア
        /// <summary>
        /// Resets the picture state without disposing anything, which suits the constructor, where
        /// no picture is loaded yet. It also empties the static temp file slot.
        /// </summary>
        private void InitPictureControl()
        {
            this.pictureFilepath = "";
            this.size1Label.Text = "";
            this.size2Label.Text = "";
            this.originalBitmap = null;
            this.thumbnailPictureBox.Image = null;
            this.clearButton.Enabled = false;
            this.reduceButton.Enabled = false;
            this.pictureSend = false;
            this.pictureSelected = false;
            this.pictureReduced = false;
            this.picturePasted = false;

            DeleteTempFile();
        }

        /// <summary>
        /// Like InitPictureControl, but disposes the bitmaps first, for cases where a picture may
        /// be loaded. It does not close the picture area.
        /// </summary>
        private void ClearPictureControl()
        {
            this.pictureFilepath = "";
            this.size1Label.Text = "";
            this.size2Label.Text = "";

            if (this.originalBitmap != null)
            {
                this.originalBitmap.Dispose();
                this.originalBitmap = null;
            }

            if (this.thumbnailPictureBox.Image != null)
            {
                this.thumbnailPictureBox.Image.Dispose();
                this.thumbnailPictureBox.Image = null;
            }            

            this.clearButton.Enabled = false;
            this.reduceButton.Enabled = false;

            this.pictureSend = false;
            this.pictureSelected = false;
            this.pictureReduced = false;
            this.picturePasted = false;

            DeleteTempFile();
        }

        private void ClearButton_Click(object sender, EventArgs e)
        {
            this.ClearPictureControl();

            this.SetFocusToEditBox();
        }
        #endregion

        #region サムネイル選択
        /// <summary>
        /// Clicking the thumbnail opens the same file dialog as the picture button.
        /// </summary>
        private void ThumbnailPictureBox_Click(object sender, EventArgs e)
        {
            this.PictureButton_Click(sender, e);
        }
        #endregion

        #region 画像縮小
        private void ReduceButton_Click(object sender, EventArgs e)
        {
            this.ReducePicture();
        }

        /// <summary>
        /// Scales originalBitmap down in two steps, height to 768 first and then width to 1024,
        /// keeping the ratio each time. A 3000x1000 picture becomes 2304x768 and then 1024x341. The
        /// thumbnail stays; the labels get the new pixel size and the JPEG size measured through a
        /// temp file.
        /// </summary>
        private void ReducePicture()
        {
            if (this.IsBigBitmap)
            {
                if (originalBitmap.Size.Height > EditForm.STD_BITMAP_HEIGHT)
                {
                    // 768 / 1536 = 0.5 turns 2048x1536 into 1024x768, and the width step is then
                    // skipped.
                    float magnification = (float)EditForm.STD_BITMAP_HEIGHT / (float)originalBitmap.Size.Height;
                    Bitmap reduced = new Bitmap(originalBitmap,
                        new Size((int)(originalBitmap.Size.Width * magnification),
                        (int)(originalBitmap.Size.Height * magnification)));
                    originalBitmap.Dispose();
                    originalBitmap = reduced;
                }
                if (originalBitmap.Size.Width > EditForm.STD_BITMAP_WIDTH)
                {
                    float magnification = (float)EditForm.STD_BITMAP_WIDTH / (float)originalBitmap.Size.Width;
                    Bitmap reduced = new Bitmap(originalBitmap,
                        new Size((int)(originalBitmap.Size.Width * magnification),
                        (int)(originalBitmap.Size.Height * magnification)));
                    originalBitmap.Dispose();
                    originalBitmap = reduced;
                }

                this.pictureReduced = true;

                this.size1Label.Text = Convert.ToString(originalBitmap.Size.Width) + "x" + Convert.ToString(originalBitmap.Size.Height);
                
                string tmpFile = "";
                tmpFile = Microsoft.VisualBasic.FileIO.FileSystem.GetTempFileName();
                originalBitmap.Save(tmpFile, System.Drawing.Imaging.ImageFormat.Jpeg);
                FileInfo fileInfo = new FileInfo(tmpFile);
                this.size2Label.Text = Convert.ToString(fileInfo.Length / 1024) + "KB";

                File.Delete(tmpFile);

                // After both steps each side is within its limit, so the check turns the button
                // off.
                if (this.IsBigBitmap)
                {
                    this.reduceButton.Enabled = true;
                }
                else
                {
                    this.reduceButton.Enabled = false;
                }
            }
        }
        #endregion

        #region 画像貼り付け
        /// <summary>
        /// Takes a picture from memory on edit forms: the path is emptied, the flags mark it as
        /// pasted, and the picture area opens. A null bitmap, or a reply or DM form, is ignored.
        /// Any exception clears the picture and closes the area.
        /// </summary>
        public void PasteImage(Bitmap bitmap)
        {
            try
            {
                if (mension == false && directMessage == false && bitmap != null)
                {
                    // An empty path makes SetBitmap measure the size through a temp JPEG, and it
                    // makes EditHide save the picture.
                    this.pictureFilepath = "";
                    
                    this.pictureSend = true;
                    this.pictureSelected = true;
                    this.pictureReduced = false;
                    this.picturePasted = true;

                    this.SetBitmap(bitmap);
                    this.ShowPictureControl();
                }
            }
            catch
            {
                this.ClearPictureControl();
                this.HidePictureControl();
            }
        }

        /// <summary>
        /// Loads a file and hands it to PasteImage(Bitmap), so the picture counts as pasted and is
        /// sent from memory. Load failures are ignored, and GDI+ ones are logged.
        /// </summary>
        public void PasteImage(string file)
        {
            Bitmap bitmap = null;
            try
            {
                if (mension == false && directMessage == false)
                {
                    bitmap = new Bitmap(file);
                    if (bitmap != null)
                    {
                        PasteImage(bitmap);
                    }
                }
            }
            catch (System.Runtime.InteropServices.ExternalException e)
            {
                Log log = new Log();
                log.LogWrite(e.StackTrace);
                log.LogClose();
                log = null;
            }
            catch
            {
            }
        }
        #endregion

        #region 一時画像ファイルの削除
        /// <summary>
        /// Removes the file named in the static slot when its name ends in "tmp" (any case) and it
        /// exists; other names are left alone. Errors are swallowed.
        /// </summary>
        public static void DeleteTempFile()
        {
            if (deleteTempPictureFile != null && deleteTempPictureFile.Length > 0)
            {
                try
                {
                    if (deleteTempPictureFile.EndsWith("tmp", StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(deleteTempPictureFile))
                        {
                            File.Delete(deleteTempPictureFile);
                        }
                    }
                }
                catch
                {
                }
            }
            // The slot is emptied in every case, so a name is tried only once.
            deleteTempPictureFile = "";
        }
        #endregion
        #endregion

        private void toLabel_Click(object sender, EventArgs e)
        {
            
        }

        private void EditTextBox_TextChanged(object sender, EventArgs e)
        {
            // Only reply and DM forms mark edits with "*", once the text differs from the received
            // one. Ctrl+O removes the mark again.
            if ((this.mension == true) || (this.directMessage == true))
            {
                if (this.label1.Text.StartsWith("*") == false && this.editTextBox.Text != this.originalText)
                {
                    this.label1.Text = "*" + this.label1.Text;
                    this.editTextChanged = true;
                }
            }

            // EditTextBoxの範囲だけ描画
            Rectangle rect = new Rectangle(0, editTextBox.Location.Y - 3, this.Width, editTextBox.Height + 6);

            // The strip reaches 3 pixels past the box above and below, so the red frame drawn just
            // outside the box is repainted or erased too. For a box at Y 30 and 50 high, rows 27
            // to 82 are repainted.
            this.Invalidate(rect);
        }

        #region コンテキストメニュー
        #region editTextBoxコンテキストメニューの操作
        private void CutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.editTextBox.Cut();
        }

        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.editTextBox.Copy();
        }

        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.editTextBox.PlainTextPaste();
        }

        private void AllSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.editTextBox.SelectAll();
        }

        /// <summary>
        /// Posts a key-down with Ctrl+V to the edit box rather than pasting directly, so the paste
        /// goes through the box's own key handling.
        /// </summary>
        private void PasteShortUrlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ctrl+Vのキー押下を送る
            EditForm.NativeMethods.PostMessage(this.editTextBox.Handle, EditForm.NativeMethods.WM_KEYDOWN, (IntPtr)(int)(Keys.Control | Keys.V), (IntPtr)0);
        }

        /// <summary>
        /// Posts Ctrl+G to the form, so the search takes the same path as the shortcut in
        /// ProcessCmdKey; the Wikipedia item below does the same with Ctrl+W.
        /// </summary>
        private void GoogleSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ctrl+Gのキー押下を送る
            EditForm.NativeMethods.PostMessage(this.Handle, EditForm.NativeMethods.WM_KEYDOWN, (IntPtr)(int)(Keys.Control | Keys.G), (IntPtr)0);
        }

        private void WikiSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ctrl+Wのキー押下を送る
            EditForm.NativeMethods.PostMessage(this.Handle, EditForm.NativeMethods.WM_KEYDOWN, (IntPtr)(int)(Keys.Control | Keys.W), (IntPtr)0);
        }
        #endregion

        #region addressCustomTextBoxコンテキストメニューの操作
        private void AddressCutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addressCustomTextBox.Cut();
        }

        private void AddressCopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addressCustomTextBox.Copy();
        }

        private void AddressPasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addressCustomTextBox.PlainTextPaste();
        }

        private void AddressAllSelectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addressCustomTextBox.SelectAll();
        }
        #endregion
        #endregion

        #region Drag&Drop
        /// <summary>
        /// A drag is accepted only on edit forms, and only if the first dropped file opens as a
        /// Bitmap. That test bitmap is disposed again at once, and the edit box takes focus during
        /// the drag.
        /// </summary>
        private void EditForm_DragEnter(object sender, DragEventArgs e)
        {
            if (this.mension == false && this.directMessage == false)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] filepaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                    if (filepaths != null && filepaths.Length > 0)
                    {
                        // Only the first of several dropped files is considered.
                        if (File.Exists(filepaths[0]))
                        {
                            this.editTextBox.Focus();

                            // 戻らない例外用にtry, catchを複数使っている
                            Bitmap bitmap = null;
                            try
                            {
                                try
                                {
                                    bitmap = new Bitmap(filepaths[0]);
                                    e.Effect = DragDropEffects.Copy;
                                }
                                catch (System.Runtime.InteropServices.ExternalException ex)
                                {
                                    e.Effect = DragDropEffects.None;
                                    Log log = new Log();
                                    log.LogWrite(ex.StackTrace);
                                    log.LogClose();
                                    log = null;
                                }
                                catch
                                {
                                    e.Effect = DragDropEffects.None;
                                }
                            }
                            finally
                            {
                                if (bitmap != null)
                                {
                                    bitmap.Dispose();
                                }
                            }
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Opens the picture area and loads the first dropped file; if loading fails, the area
        /// closes again. A dropped file counts as chosen, not pasted, and is sent by path.
        /// </summary>
        private void EditForm_DragDrop(object sender, DragEventArgs e)
        {
            if (this.mension == false && this.directMessage == false)
            {
                string[] filepaths = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (filepaths != null && filepaths.Length > 0)
                {
                    this.pictureSend = true;
                    this.pictureSelected = true;
                    this.pictureReduced = false;

                    this.ShowPictureControl();
                    this.SetPicture(filepaths[0], false);
                    // Set after SetPicture, so a failed load ends with all flags cleared.
                    this.picturePasted = false;

                    if (!this.pictureSelected)
                    {
                        this.HidePictureControl();
                    }

                    this.SetFocusToEditBox();
                }
            }
        }
        #endregion

        /// <summary>
        /// Replaces the selection, or inserts at the caret when nothing is selected, and leaves the
        /// caret after the new text.
        /// </summary>
        public void InsertString(string str)
        {
            this.editTextBox.SelectedText = str;
            this.editTextBox.SelectionLength = 0;
        }

        /// <summary>
        /// A link copied to the clipboard, put in as Settings.UrlInsert says: 1 inserted at the
        /// caret, 2 updated, 3 as UrlInsertConfirmForm answers; anything else skips it. It goes in
        /// shortened, after the page's title with UrlInsertWithTitle. An update replaces what the
        /// last link put in, where that still stands, and otherwise inserts.
        /// </summary>
        public void InsertUrl(string url)
        {
            int mode = Settings.Default.UrlInsert;
            if (mode == 3)
            {
                using (UrlInsertConfirmForm form = new UrlInsertConfirmForm())
                {
                    mode = form.ShowConfirmDialog(this);
                }
            }
            if (mode != 1 && mode != 2)
            {
                return;
            }
            // An empty result from the shortener leaves the full URL.
            string text = this.bitly.Shorten(url, AlverioMainForm.Proxy);
            if (text.Length == 0)
            {
                text = url;
            }
            string title = Settings.Default.UrlInsertWithTitle ? GetPageTitle(url) : "";
            if (title.Length > 0)
            {
                text = title + " " + text;
            }
            // Looks for the last text the previous insert put in. If that text was removed or
            // changed, the index is -1 and an update inserts at the caret instead. With an earlier
            // title and short link still in the box, mode 2 selects exactly that and replaces it.
            int index = this.urlText == null ? -1 : this.editTextBox.Text.LastIndexOf(this.urlText);
            if (mode == 2 && index >= 0)
            {
                this.editTextBox.Select(index, this.urlText.Length);
            }
            this.InsertString(text);
            // Remembered after mode 1 too, so a later update can replace this insert.
            this.urlText = text;
        }

        /// <summary>
        /// The page's title, fetched on plain http through the program's proxy; "" on any failure.
        /// </summary>
        private string GetPageTitle(string url)
        {
            try
            {
                // The scheme is swapped for plain "http" followed by everything from "://" on. A
                // URL without "://" makes Substring throw, and the result is "".
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http" + url.Substring(url.IndexOf("://")));
                // Both the connect and the read timeout use bitly's timeout.
                request.Timeout = request.ReadWriteTimeout = this.bitly.Timeout;
                if (AlverioMainForm.Proxy != null)
                {
                    request.Proxy = AlverioMainForm.Proxy;
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // Takes the first title element, across line breaks and with any attributes.
                    // Without one the group is empty, and so is the result. Entities are decoded
                    // and whitespace runs collapsed, so "  A &amp;\n B " gives "A & B".
                    Match match = Regex.Match(reader.ReadToEnd(), "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    return Regex.Replace(HttpUtility.HtmlDecode(match.Groups[1].Value), "\\s+", " ").Trim();
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Inserts the text in the given font, then sets the selection font back, so text typed
        /// after the emoji uses the normal font.
        /// </summary>
        public void InsertEmoji(string str, Font font)
        {
            Font saveFont = editTextBox.Font;
            this.editTextBox.SelectionFont = font;
            this.editTextBox.SelectedText = str;
            this.editTextBox.SelectionLength = 0;
            this.editTextBox.SelectionFont = saveFont;
        }

        private delegate void LocalFunc();

        private delegate void TimelineLimitRateUpdateMethod();

        #region ネイティブメソッド
        /// <summary>
        /// Win32 interop used by the context menu items that post key presses.
        /// </summary>
        internal static class NativeMethods
        {
            internal const uint WM_KEYDOWN = 0x0100;
            internal const uint WM_KEYUP = 0x0101;
            
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            internal static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        }
        #endregion

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the two context menus created in InitializeComponent, so they are
            // disposed with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditForm));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.UrlFindStateLabel = new System.Windows.Forms.Label();
            this.toLabel = new System.Windows.Forms.Label();
            this.pictureButton = new System.Windows.Forms.Button();
            this.thumbnailPictureBox = new System.Windows.Forms.PictureBox();
            this.clearButton = new System.Windows.Forms.Button();
            this.size1Label = new System.Windows.Forms.Label();
            this.size2Label = new System.Windows.Forms.Label();
            this.reduceButton = new System.Windows.Forms.Button();
            this.editContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteShortUrlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.googleSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wikiSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addressContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addressCutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addressCopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addressPasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addressAllSelectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.addressCustomTextBox = new AlveRio.CustomTextBox();
            this.editTextBox = new AlveRio.CustomTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailPictureBox)).BeginInit();
            this.editContextMenuStrip.SuspendLayout();
            this.addressContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            this.label1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditForm_MouseDown);
            this.label1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditForm_MouseMove);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.XImage_Click);
            // 
            // UrlFindStateLabel
            // 
            resources.ApplyResources(this.UrlFindStateLabel, "UrlFindStateLabel");
            this.UrlFindStateLabel.BackColor = System.Drawing.Color.Transparent;
            this.UrlFindStateLabel.ForeColor = System.Drawing.Color.Red;
            this.UrlFindStateLabel.Name = "UrlFindStateLabel";
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.BackColor = System.Drawing.Color.Transparent;
            this.toLabel.Name = "toLabel";
            this.toLabel.Click += new System.EventHandler(this.toLabel_Click);
            // 
            // pictureButton
            // 
            resources.ApplyResources(this.pictureButton, "pictureButton");
            this.pictureButton.Name = "pictureButton";
            this.pictureButton.UseVisualStyleBackColor = true;
            this.pictureButton.Click += new System.EventHandler(this.PictureButton_Click);
            // 
            // thumbnailPictureBox
            // 
            this.thumbnailPictureBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.thumbnailPictureBox, "thumbnailPictureBox");
            this.thumbnailPictureBox.Name = "thumbnailPictureBox";
            this.thumbnailPictureBox.TabStop = false;
            this.thumbnailPictureBox.Click += new System.EventHandler(this.ThumbnailPictureBox_Click);
            // 
            // clearButton
            // 
            resources.ApplyResources(this.clearButton, "clearButton");
            this.clearButton.Name = "clearButton";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // size1Label
            // 
            resources.ApplyResources(this.size1Label, "size1Label");
            this.size1Label.BackColor = System.Drawing.Color.Transparent;
            this.size1Label.Name = "size1Label";
            // 
            // size2Label
            // 
            resources.ApplyResources(this.size2Label, "size2Label");
            this.size2Label.BackColor = System.Drawing.Color.Transparent;
            this.size2Label.Name = "size2Label";
            // 
            // reduceButton
            // 
            resources.ApplyResources(this.reduceButton, "reduceButton");
            this.reduceButton.Name = "reduceButton";
            this.reduceButton.UseVisualStyleBackColor = true;
            this.reduceButton.Click += new System.EventHandler(this.ReduceButton_Click);
            // 
            // editContextMenuStrip
            // 
            this.editContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteShortUrlToolStripMenuItem,
            this.allSelectToolStripMenuItem,
            this.toolStripSeparator1,
            this.googleSearchToolStripMenuItem,
            this.wikiSearchToolStripMenuItem});
            this.editContextMenuStrip.Name = "editContextMenuStrip";
            resources.ApplyResources(this.editContextMenuStrip, "editContextMenuStrip");
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.CutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // pasteShortUrlToolStripMenuItem
            // 
            this.pasteShortUrlToolStripMenuItem.Name = "pasteShortUrlToolStripMenuItem";
            resources.ApplyResources(this.pasteShortUrlToolStripMenuItem, "pasteShortUrlToolStripMenuItem");
            this.pasteShortUrlToolStripMenuItem.Click += new System.EventHandler(this.PasteShortUrlToolStripMenuItem_Click);
            // 
            // allSelectToolStripMenuItem
            // 
            this.allSelectToolStripMenuItem.Name = "allSelectToolStripMenuItem";
            resources.ApplyResources(this.allSelectToolStripMenuItem, "allSelectToolStripMenuItem");
            this.allSelectToolStripMenuItem.Click += new System.EventHandler(this.AllSelectToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // googleSearchToolStripMenuItem
            // 
            this.googleSearchToolStripMenuItem.Name = "googleSearchToolStripMenuItem";
            resources.ApplyResources(this.googleSearchToolStripMenuItem, "googleSearchToolStripMenuItem");
            this.googleSearchToolStripMenuItem.Click += new System.EventHandler(this.GoogleSearchToolStripMenuItem_Click);
            // 
            // wikiSearchToolStripMenuItem
            // 
            this.wikiSearchToolStripMenuItem.Name = "wikiSearchToolStripMenuItem";
            resources.ApplyResources(this.wikiSearchToolStripMenuItem, "wikiSearchToolStripMenuItem");
            this.wikiSearchToolStripMenuItem.Click += new System.EventHandler(this.WikiSearchToolStripMenuItem_Click);
            // 
            // addressContextMenuStrip
            // 
            this.addressContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addressCutToolStripMenuItem,
            this.addressCopyToolStripMenuItem,
            this.addressPasteToolStripMenuItem,
            this.addressAllSelectToolStripMenuItem});
            this.addressContextMenuStrip.Name = "addressContextMenuStrip";
            resources.ApplyResources(this.addressContextMenuStrip, "addressContextMenuStrip");
            // 
            // addressCutToolStripMenuItem
            // 
            this.addressCutToolStripMenuItem.Name = "addressCutToolStripMenuItem";
            resources.ApplyResources(this.addressCutToolStripMenuItem, "addressCutToolStripMenuItem");
            this.addressCutToolStripMenuItem.Click += new System.EventHandler(this.AddressCutToolStripMenuItem_Click);
            // 
            // addressCopyToolStripMenuItem
            // 
            this.addressCopyToolStripMenuItem.Name = "addressCopyToolStripMenuItem";
            resources.ApplyResources(this.addressCopyToolStripMenuItem, "addressCopyToolStripMenuItem");
            this.addressCopyToolStripMenuItem.Click += new System.EventHandler(this.AddressCopyToolStripMenuItem_Click);
            // 
            // addressPasteToolStripMenuItem
            // 
            this.addressPasteToolStripMenuItem.Name = "addressPasteToolStripMenuItem";
            resources.ApplyResources(this.addressPasteToolStripMenuItem, "addressPasteToolStripMenuItem");
            this.addressPasteToolStripMenuItem.Click += new System.EventHandler(this.AddressPasteToolStripMenuItem_Click);
            // 
            // addressAllSelectToolStripMenuItem
            // 
            this.addressAllSelectToolStripMenuItem.Name = "addressAllSelectToolStripMenuItem";
            resources.ApplyResources(this.addressAllSelectToolStripMenuItem, "addressAllSelectToolStripMenuItem");
            this.addressAllSelectToolStripMenuItem.Click += new System.EventHandler(this.AddressAllSelectToolStripMenuItem_Click);
            // 
            // usernameLabel
            // 
            this.usernameLabel.AutoEllipsis = true;
            this.usernameLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.usernameLabel, "usernameLabel");
            this.usernameLabel.Name = "usernameLabel";
            this.usernameLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditForm_MouseDown);
            this.usernameLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditForm_MouseMove);
            // 
            // addressCustomTextBox
            // 
            this.addressCustomTextBox.BackColor = System.Drawing.Color.Transparent;
            this.addressCustomTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.addressCustomTextBox.ContextMenuStrip = this.addressContextMenuStrip;
            this.addressCustomTextBox.EditFormParent = null;
            resources.ApplyResources(this.addressCustomTextBox, "addressCustomTextBox");
            this.addressCustomTextBox.ForeColor = System.Drawing.Color.DarkRed;
            this.addressCustomTextBox.IsEdit = false;
            this.addressCustomTextBox.Name = "addressCustomTextBox";
            this.addressCustomTextBox.SolidBorder = false;
            this.addressCustomTextBox.Enter += new System.EventHandler(this.AddressTextBox_Enter);
            // 
            // editTextBox
            // 
            this.editTextBox.BackColor = System.Drawing.Color.Transparent;
            this.editTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editTextBox.ContextMenuStrip = this.editContextMenuStrip;
            this.editTextBox.EditFormParent = null;
            resources.ApplyResources(this.editTextBox, "editTextBox");
            this.editTextBox.IsEdit = false;
            this.editTextBox.Name = "editTextBox";
            this.editTextBox.SolidBorder = false;
            this.editTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.EditTextBox_LinkClicked);
            this.editTextBox.TextChanged += new System.EventHandler(this.EditTextBox_TextChanged);
            this.editTextBox.Enter += new System.EventHandler(this.CustomTextBox_Enter);
            // 
            // EditForm
            // 
            this.AllowDrop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.SkyBlue;
            this.Controls.Add(this.usernameLabel);
            this.Controls.Add(this.reduceButton);
            this.Controls.Add(this.size2Label);
            this.Controls.Add(this.size1Label);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.thumbnailPictureBox);
            this.Controls.Add(this.pictureButton);
            this.Controls.Add(this.toLabel);
            this.Controls.Add(this.addressCustomTextBox);
            this.Controls.Add(this.UrlFindStateLabel);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.editTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "EditForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.EditForm_Activated);
            this.Deactivate += new System.EventHandler(this.EditForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditForm_Closing);
            this.LocationChanged += new System.EventHandler(this.EditForm_LocationChanged);
            this.VisibleChanged += new System.EventHandler(this.EditForm_VisibleChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.EditForm_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.EditForm_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EditForm_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EditForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EditForm_MouseMove);
            this.Resize += new System.EventHandler(this.EditForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thumbnailPictureBox)).EndInit();
            this.editContextMenuStrip.ResumeLayout(false);
            this.addressContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion

    }
}

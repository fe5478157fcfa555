/*
 * Extends RichTextBox for EditForm: it drives the parent's mention and hashtag suggestion lists,
 * sends Ctrl+V to plain-text or image pasting, and pops up an expanded address when the mouse
 * rests on a link. On each key-up outside an input-method composition, WndProc looks back from the
 * caret for the nearest '@', '#' or '＃' and shows or hides the lists. AutoComplete and
 * AutoCompleteHashtag later write the chosen entry over that token. The imeInput flag is toggled
 * by the composition messages, read by both key paths, and pauses link hovering while composing.
 * Boxes built with userAddress true have no link popup.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace AlveRio
{
    public class CustomTextBox : RichTextBox
    {
        /// <summary>
        /// Standard Win32 message identifiers compared against Message.Msg in WndProc; the IME pair
        /// brackets one input-method composition.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_IME_STARTCOMPOSITION = 0x010D;
        private const int WM_IME_ENDCOMPOSITION = 0x010E;

        /// <summary>
        /// Created only when userAddress is false, together with urlForm and the mouse handlers;
        /// boxes built with userAddress true leave all three null.
        /// </summary>
        BitlyApi bitly = null;
        ExpandUrlForm urlForm = null;

        /// <summary>
        /// Kept in a field so the same delegate instance can be detached and re-attached around
        /// each IME composition.
        /// </summary>
        MouseEventHandler mouseMoveHandler = null;

        /// <summary>
        /// True between WM_IME_STARTCOMPOSITION and WM_IME_ENDCOMPOSITION; while set, key-ups do
        /// not update the suggestion lists, and ProcessCmdKey passes keys straight through when the
        /// IME mode is on.
        /// </summary>
        bool imeInput = false;

        /// <summary>
        /// Fixed in the constructor; WndProc uses it to know whether there is a mouse-move handler
        /// to detach and re-attach.
        /// </summary>
        bool userAddress = false;
        bool solidBorder = false;
        /// <summary>
        /// Receives pasted images and files, and is the form whose visibility WndProc checks before
        /// letting key messages through.
        /// </summary>
        EditForm editFromParent = null;

        public EditForm EditFormParent
        {
            get { return editFromParent; }
            set { editFromParent = value; }
        }

        public bool SolidBorder
        {
            get { return solidBorder; }
            set { solidBorder = value; }
        }

		/// <summary>
		/// Gates the bitmap and file branches of Ctrl+V; text is pasted whatever its value.
		/// </summary>
		public bool IsEdit {
			get;
			set;
		}

        /// <summary>
        /// Default construction gives a box with link hovering enabled.
        /// </summary>
        public CustomTextBox()
            : this(false)
        {
        }

        /// <summary>
        /// With userAddress false the box gets the link-expansion object, the popup form and both
        /// mouse handlers; otherwise none of them is created, so the hover code never runs for it.
        /// </summary>
        public CustomTextBox(bool userAddress)
        {
            if (userAddress == false)
            {
                bitly = new BitlyApi(3000);
                urlForm = new ExpandUrlForm();

                imeInput = false;

                mouseMoveHandler = new MouseEventHandler(CustomTextBox_MouseMove);
                this.MouseMove += mouseMoveHandler;
                this.MouseLeave += new EventHandler(CustomTextBox_MouseLeave);

                this.userAddress = false;
            }
            else
            {
                imeInput = false;
                this.userAddress = true;
            }
            
            // Lets a BackColor with an alpha component be assigned to the control.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Runs before normal key handling; returning true consumes the key so the RichTextBox
        /// never acts on it.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the parent form is hidden, every command key is swallowed.
            if (((EditForm)(this.Parent)) != null)
            {
                if (((EditForm)(this.Parent)).Visible == false)
                {
                    return true;
                }
            }

            // Keys.ProcessKey is what arrives when the IME is handling the keystroke, so it is
            // handed on untouched.
            if (keyData.Equals(Keys.ProcessKey))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // Keys go straight to the box only while the input method is composing.
            if (imeInput && ImeContext.GetImeMode(this.Handle).Equals(ImeMode.On))
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }

            // With a suggestion list visible, Down moves focus into that list instead of moving
            // the caret. Mentions are checked before hashtags, and the key is consumed only when a
            // list takes focus.
            if (keyData.Equals(Keys.Down))
            {
                // No selection and a caret past the start are the same conditions under which
                // WndProc opens the lists.
                if (this.SelectionLength == 0 && this.SelectionStart > 0)
                {
                    if (((EditForm)(this.Parent)).AutoCompForm.Visible)
                    {
                        ((EditForm)(this.Parent)).AutoCompleteFocused = true;
                        ((EditForm)(this.Parent)).AutoCompForm.SetFocus();

                        return true;
                    }
                    else if (((EditForm)(this.Parent)).AutoCompHashtagForm.Visible)
                    {
                        ((EditForm)(this.Parent)).AutoCompleteHashtagFocused = true;
                        ((EditForm)(this.Parent)).AutoCompHashtagForm.SetFocus();

                        return true;
                    }
                }
            }
            else if((keyData == (Keys.V | Keys.Control)))
            {
                // Ctrl+V is always consumed below, so the RichTextBox's own paste, which would
                // carry rich formatting, never runs. When the clipboard offers several formats,
                // text wins over a bitmap and a bitmap over files.
                IDataObject objCBData = Clipboard.GetDataObject();
                if (objCBData != null)
                {
                    if (objCBData.GetDataPresent(DataFormats.Text))
                    {
                        PlainTextPaste();
                    }
                    else if (objCBData.GetDataPresent(DataFormats.Bitmap))
                    {
                        if (IsEdit)
	                    {
	                        // Any failure while reading or pasting the image is discarded, and the
	                        // key is still consumed.
	                        try
	                        {
	                            Bitmap objBMPBitmap = (Bitmap)objCBData.GetData(DataFormats.Bitmap);
	                            if (objBMPBitmap != null && editFromParent != null)
	                            {
	                                editFromParent.PasteImage(objBMPBitmap);
	                            }
	                        }
	                        catch
	                        {
	
	                        }
	                    }
                    }
                    else if (objCBData.GetDataPresent(DataFormats.FileDrop))
                    {
                        if (IsEdit)
                        {
                            try
                            {
                                // Only the first of several copied files is handed to PasteImage;
                                // an empty list does nothing.
                                String[] strFiles = (String[])objCBData.GetData(DataFormats.FileDrop);

                                if (strFiles != null && strFiles.Length > 0 && editFromParent != null)
                                {
                                    editFromParent.PasteImage(strFiles[0]);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Updates the suggestion lists on key-up and tracks IME composition state; every message
        /// not dropped at the top still reaches base.WndProc at the end.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Unlike ProcessCmdKey, this check reads EditFormParent rather than Parent; while that
            // form is hidden, key messages are dropped without reaching the base class.
            if (EditFormParent != null)
            {
                if (EditFormParent.Visible == false)
                {
                    if (m.Msg.Equals(WM_KEYUP) || m.Msg.Equals(WM_KEYDOWN))
                    {
                        return;
                    }
                }
            }

            // Key-ups typed during a composition are skipped, so the lists follow only committed
            // text.
            if (m.Msg.Equals(WM_KEYUP) && imeInput == false)
            {
                if (this.SelectionLength == 0 && this.SelectionStart > 0)
                {
                    // Each search covers only the text before the caret, so the sign found is the
                    // one nearest the caret on its left. Example: with text 'hey @bo' and the
                    // caret at 7, offset is 4 and both hashtag offsets are -1, so the mention
                    // branch runs with '@bo'.
                    int offset = this.Text.Substring(0, this.SelectionStart).LastIndexOf("@");
                    int offsetHashtag = this.Text.Substring(0, this.SelectionStart).LastIndexOf("#");
                    int offsetHashtagFull = this.Text.Substring(0, this.SelectionStart).LastIndexOf("＃");
                    
                    if (offset < 0 && offsetHashtag < 0 && offsetHashtagFull < 0)
                    {
                        ((EditForm)(this.Parent)).AutoCompForm.HideForm();
                        ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
                    }
                    else
                    {
                        // The sign closest to the caret decides which list opens: a mention wins
                        // only when its '@' lies after both hash signs.
                        if (offset > offsetHashtag && offset > offsetHashtagFull)
                        {
                            // Takes everything from the '@' up to the caret, spaces included.
                            // IsMatch accepts any string containing '@', so '@bo' and a bare '@'
                            // both pass, and whatever follows the '@' becomes the search.
                            string mention = this.Text.Substring(offset, this.SelectionStart - offset);
                            if (System.Text.RegularExpressions.Regex.IsMatch(mention, @"@\w*"))
                            {
                                // Friends.SearchFriend receives the text without the '@', for
                                // example 'bo'. Focus is then pulled back from the list so typing
                                // can continue.
                                mention = mention.Replace("@", "");
                                ((EditForm)(this.Parent)).AutoCompForm.ShowForm(Friends.SearchFriend(mention), ((EditForm)(this.Parent)));
                                ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();

                                this.Focus();
                            }
                            else
                            {
                                ((EditForm)(this.Parent)).AutoCompForm.HideForm();
                                ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
                            }
                        }
                        else if (((EditForm)(this.Parent)).EditTextBoxFocused)
                        {
                            // Reached only when a hash sign is nearer than any '@' and
                            // EditTextBoxFocused is true; the nearer of '#' and '＃' marks the
                            // start. Example: 'hi #ab' with the caret at 6 gives offsetHashtag 3
                            // and the substring '#ab', which reaches the hashtag list as 'ab'.
                            string hashtag = "";
                            if (offsetHashtag > offsetHashtagFull)
                            {
                                hashtag = this.Text.Substring(offsetHashtag, this.SelectionStart - offsetHashtag);
                            }
                            else
                            {
                                hashtag = this.Text.Substring(offsetHashtagFull, this.SelectionStart - offsetHashtagFull);
                            }
                            if (System.Text.RegularExpressions.Regex.IsMatch(hashtag, @"[#＃]\w*"))
                            {
                                // Both sign widths are stripped, so the list gets the bare tag
                                // whichever sign was typed.
                                hashtag = hashtag.Replace("#", "");
                                hashtag = hashtag.Replace("＃", "");
                                ((EditForm)(this.Parent)).AutoCompHashtagForm.ShowForm(hashtag, ((EditForm)(this.Parent)));
                                ((EditForm)(this.Parent)).AutoCompForm.HideForm();

                                this.Focus();
                            }
                            else
                            {
                                ((EditForm)(this.Parent)).AutoCompForm.HideForm();
                                ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
                            }
                        }
                        else
                        {
                            ((EditForm)(this.Parent)).AutoCompForm.HideForm();
                            ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
                        }
                    }
                }
                else
                {
                    ((EditForm)(this.Parent)).AutoCompForm.HideForm();
                    ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
                }
            }
            else if (m.Msg.Equals(WM_IME_STARTCOMPOSITION))
            {
                // The mouse-move handler exists only when userAddress is false; detaching it
                // pauses link hovering during composition.
                if (userAddress == false)
                {
                    this.MouseMove -= mouseMoveHandler;
                }
                imeInput = true;
            }
            else if (m.Msg.Equals(WM_IME_ENDCOMPOSITION))
            {
                if (userAddress == false)
                {
                    this.MouseMove += mouseMoveHandler;
                }
                imeInput = false;
            }

            base.WndProc(ref m);
            return;
        }

        public void AutoComplete(string screenName)
        {
            int offset = this.Text.Substring(0, this.SelectionStart).LastIndexOf("@");

            // With no '@' before the caret nothing is written, but the list is still closed and
            // focus returns here.
            if (offset < 0)
            {
                ((EditForm)(this.Parent)).AutoCompleteFocused = false;
                ((EditForm)(this.Parent)).AutoCompForm.HideForm();
                this.Focus();
                return;
            }

            string mention = this.Text.Substring(offset, this.SelectionStart - offset);

            if (System.Text.RegularExpressions.Regex.IsMatch(mention, @"@\w*"))
            {
                this.SelectionStart = offset;
                this.SelectionLength = mention.Length;
                // Setting the selection font first makes the inserted name use the box's base font
                // instead of the replaced text's formatting.
                this.SelectionFont = this.Font;
                this.SelectedText = "@" + screenName;
                // Assigning SelectedText leaves the caret after the inserted text; clearing the
                // length ensures nothing stays selected.
                this.SelectionLength = 0;
            }

            ((EditForm)(this.Parent)).AutoCompleteFocused = false;
            ((EditForm)(this.Parent)).AutoCompForm.HideForm();
            this.Focus();
        }

        /// <summary>
        /// Hashtag counterpart of AutoComplete: whichever of '#' or '＃' is nearer the caret is kept
        /// as the prefix, so a tag begun with the full-width sign stays full-width after
        /// completion.
        /// </summary>
        public void AutoCompleteHashtag(string hashtag)
        {
            int offsetHash = this.Text.Substring(0, this.SelectionStart).LastIndexOf("#");
            int offsetHashFull = this.Text.Substring(0, this.SelectionStart).LastIndexOf("＃");

            // As in AutoComplete, when no sign precedes the caret the list is only closed.
            if (offsetHash < 0 && offsetHashFull < 0)
            {
                ((EditForm)(this.Parent)).AutoCompleteHashtagFocused = false;
                ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
                this.Focus();
                return;
            }

            string hashtagString = "";
            string hashtagPrefix = "";
            if (offsetHash > offsetHashFull)
            {
                hashtagString = this.Text.Substring(offsetHash, this.SelectionStart - offsetHash);
                hashtagPrefix = "#";
            }
            else
            {
                hashtagString = this.Text.Substring(offsetHashFull, this.SelectionStart - offsetHashFull);
                hashtagPrefix = "＃";
            }

            if (System.Text.RegularExpressions.Regex.IsMatch(hashtagString, @"[#＃]\w*"))
            {
                if (offsetHash > offsetHashFull)
                {
                    this.SelectionStart = offsetHash;
                }
                else
                {
                    this.SelectionStart = offsetHashFull;
                }
                this.SelectionLength = hashtagString.Length;
                this.SelectionFont = this.Font;
                this.SelectedText = hashtagPrefix + hashtag;
                this.SelectionLength = 0;
            }

            ((EditForm)(this.Parent)).AutoCompleteHashtagFocused = false;
            ((EditForm)(this.Parent)).AutoCompHashtagForm.HideForm();
            this.Focus();
        }

        /// <summary>
        /// Finds the space- or tab-delimited word under the mouse. If it looks like a link and the
        /// expansion object returns a non-empty result, that result is shown in urlForm just above
        /// the word; every other outcome hides the popup.
        /// </summary>
        private void CustomTextBox_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = new Point(e.X, e.Y);

            int index = this.GetCharIndexFromPosition(p);
            int head = 0;
            int tail = 0;

            // LastIndexOf searches backward from index, and head moves one past the separator
            // found. Tabs are searched only when no space precedes the point. Example: 'ab cd ef'
            // with the mouse over index 4 gives head 3, tail 4 and the word 'cd'.
            head = this.Text.LastIndexOf(" ", index);
            if (head < 0)
            {
                head = this.Text.LastIndexOf("\t", index);
                if (head < 0)
                {
                    head = 0;
                }
                else
                {
                    head++;
                }
            }
            else
            {
                head++;
            }

            // tail ends one before the next separator, or at the last character when none follows.
            tail = this.Text.IndexOf(" ", head);
            if (tail < 0)
            {
                tail = this.Text.IndexOf("\t", head);
                if (tail < 0)
                {
                    tail = this.Text.Length - 1;
                }
                else
                {
                    tail--;
                }
            }
            else
            {
                tail--;
            }

            if (tail >= 0)
            {
                Point headP = this.GetPositionFromCharIndex(head);
                Point tailP = this.GetPositionFromCharIndex(tail);

                int rightEdge = 0;
                // headP to the right of tailP means the word wraps onto another line, so the hit
                // area extends to the box's width; otherwise it stops at the left edge of the
                // word's last character. The mouse must also be above the bottom of the last line,
                // one font height below tailP.Y.
                if (headP.X > tailP.X)
                {
                    rightEdge = this.Width;
                }
                else if (tailP.X >= headP.X)
                {
                    rightEdge = tailP.X;
                }

                if (e.X < rightEdge && e.Y < tailP.Y + (int)Math.Ceiling(this.Font.GetHeight()))
                {
                    string uri = this.Text.Substring(head, tail - head + 1);

                    if (UrlMatchTool.IsMatchUrl(uri))
                    {
                        // Called on every move over a link-like word; an empty result hides the
                        // popup.
                        string expandUrl = bitly.Expand(uri, AlverioMainForm.Proxy);

                        if (expandUrl.Length > 0)
                        {
                            // An already visible popup is left where it is, so moving within the
                            // same word does not reposition it.
                            if (urlForm.Visible == false)
                            {
                                // Adds the parent's and the box's locations to the word's client
                                // position, lifted by one line height so the popup sits above the
                                // word.
                                Point popupPoint = new Point(
                                    this.Parent.Location.X + this.Location.X + headP.X,
                                    this.Parent.Location.Y + this.Location.Y + headP.Y - (int)Math.Ceiling(this.Font.GetHeight())
                                    );

                                urlForm.SetUrl(expandUrl);
                                urlForm.Location = popupPoint;
                                urlForm.Show();

                                // Form.Show activates the popup, so focus is handed back to the
                                // box.
                                this.Focus();
                            }
                        }
                        else
                        {
                            if (urlForm.Visible == true)
                            {
                                urlForm.SetUrl("");
                                urlForm.Hide();
                            }
                        }
                    }
                    else
                    {
                        if (urlForm.Visible == true)
                        {
                            urlForm.SetUrl("");
                            urlForm.Hide();
                        }
                    }
                }
                else
                {
                    if (urlForm.Visible == true)
                    {
                        urlForm.SetUrl("");
                        urlForm.Hide();
                    }
                }
            }
            else
            {
                if (urlForm.Visible == true)
                {
                    urlForm.SetUrl("");
                    urlForm.Hide();
                }
            }
        }

        /// <summary>
        /// Leaving the box always clears and hides the popup.
        /// </summary>
        private void CustomTextBox_MouseLeave(object sender, EventArgs e)
        {
            urlForm.SetUrl("");
            urlForm.Hide();
        }

        /// <summary>
        /// Pastes only the clipboard's plain-text format, so styles and images from the source are
        /// dropped; with no text present it does nothing.
        /// </summary>
        public void PlainTextPaste()
        {
            IDataObject data = Clipboard.GetDataObject();
            if (data != null && data.GetDataPresent(DataFormats.Text))
            {
                this.Paste(DataFormats.GetFormat(DataFormats.Text));
            }
        }
    }
}

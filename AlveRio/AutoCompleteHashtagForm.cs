/*
 * Shows a borderless, topmost popup of earlier hashtags that match what the user is typing in an
 * EditForm, and keeps that history. The EditForm calls ShowForm with the current fragment.
 * SearchHashList filters the history, one HashtagControl is built per match, and the popup is
 * sized, placed at the parent's AutoCompleteHashtagLocation and its first row focused. Up and Down
 * move the focused row, Return hands the chosen tag back through parent.AutoCompleteHashtag, and
 * Left gives focus back to the parent. AddHashtags updates the history, which is read from and
 * written to the application settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Specialized;

namespace AlveRio
{
    public partial class AutoCompleteHashtagForm : Form
    {
        /// <summary>
        /// Number of rows shown before the popup stops growing and scrolls instead; with the
        /// 33-pixel rows of HashtagControl, 5 rows give the 165-pixel height that matches the
        /// form's MaximumSize.
        /// </summary>
        private const int MAX_COUNT = 5;
        /// <summary>
        /// Index of the focused row in flowLayoutPanel.Controls; ShowForm resets it to 0 and
        /// ProcessCmdKey wraps it so it stays in range.
        /// </summary>
        private int selectedIndex;
        private EditForm parent;
        private bool mension;
        public bool Mension
        {
            get {
                return mension;
            }
            set {
                mension = value;
            }
        }
        private object syncObject = new object();
        private StringCollection hashtagList = new StringCollection();
        /// <summary>
        /// Set when Return picks a row, so the Deactivate handler then neither hides the popup nor
        /// clears the parent's focus flag; every ShowForm call clears it.
        /// </summary>
        private bool selected;

        public AutoCompleteHashtagForm()
        {
            InitializeComponent();
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            this.BackColor = AlveRioSkin.HashAutoCompleteBackColor;
            if (AlveRioSkin.HashAutoCompleteBackgroundImage != null)
            {
                this.BackgroundImage = new Bitmap(AlveRioSkin.HashAutoCompleteBackgroundImage);
                this.BackgroundImageLayout = AlveRioSkin.HashAutoCompleteBackgroundImageLayout;
            }
            selectedIndex = 0;
            selected = false;
            // History comes from the saved Hashtags setting; a null setting is replaced by an
            // empty collection so later searches never see null.
            hashtagList = Properties.Settings.Default.Hashtags;
            if (hashtagList == null)
            {
                hashtagList = new StringCollection();
            }
            // Starts at the inactive opacity; Activated and Enter raise it, Deactivate and Leave
            // lower it again.
            SetDefaultColor();
        }

        public void SetParent(EditForm parent)
        {
            this.parent = parent;
            this.Location = this.parent.AutoCompleteHashtagLocation;
        }

        public void ShowForm(String hashtag, EditForm parent)
        {
            List<String> list = SearchHashList(hashtag);
            this.parent = parent;
            selected = false;
            // Old rows are dropped before the new matches are added, so each call shows only the
            // current search result.
            this.flowLayoutPanel.Controls.Clear();
            this.Location = this.parent.AutoCompleteHashtagLocation;
            foreach (String h in list)
            {
                HashtagControl f = new HashtagControl(h);
                // Each row takes the parent's Mension flag, which picks its highlight colour.
                f.Mension = parent.Mension;
                this.flowLayoutPanel.Controls.Add(f);
            }
            if (this.flowLayoutPanel.Controls.Count > 0)
            {
                this.Show();
                selectedIndex = 0;
                // Example with 33-pixel rows: 3 matches give a 99-pixel popup with no scrollbar; 8
                // matches give a 165-pixel popup over a 264-pixel panel, so the form's AutoScroll
                // adds a scrollbar and the width grows by its width.
                if (this.flowLayoutPanel.Controls.Count <= MAX_COUNT)
                {
                    this.Height = this.flowLayoutPanel.Controls[0].Height * this.flowLayoutPanel.Controls.Count;
                    this.flowLayoutPanel.Height = this.Height;
                    this.Width = this.flowLayoutPanel.Controls[0].Width;
                }
                else
                {
                    this.Height = this.flowLayoutPanel.Controls[0].Height * MAX_COUNT;
                    this.flowLayoutPanel.Height = (this.flowLayoutPanel.Controls[0].Height * this.flowLayoutPanel.Controls.Count);
                    this.Width = this.flowLayoutPanel.Controls[0].Width + SystemInformation.VerticalScrollBarWidth;
                }
                // Focusing the first row matches selectedIndex = 0 and raises that row's Enter
                // highlight.
                this.flowLayoutPanel.Controls[0].Select();
            }
            else
            {
                // No matches, including an exact match of the typed text, hides the popup rather
                // than showing it empty.
                this.Hide();
            }
        }

        public void BringToTop()
        {
            this.TopMost = true;
        }

        public void HideForm()
        {
            this.Hide();
        }

        public void SetFocus()
        {
            if (this.IsDisposed == false)
            {
                this.Focus();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys are intercepted only while rows exist; with no rows they get the default
            // handling.
            if (flowLayoutPanel.Controls.Count > 0)
            {
                // Down on the last row goes to row 0 and Up on row 0 goes to the last row; the
                // form then scrolls the new row into view.
                if (keyData == Keys.Down)
                {
                    selectedIndex++;
                    if (selectedIndex >= flowLayoutPanel.Controls.Count)
                    {
                        selectedIndex = 0;
                    }
                    flowLayoutPanel.Controls[selectedIndex].Select();
                    this.ScrollToControl(flowLayoutPanel.Controls[selectedIndex]);
                    return true;
                }
                else if (keyData == Keys.Up)
                {
                    selectedIndex--;
                    if (selectedIndex < 0)
                    {
                        selectedIndex = flowLayoutPanel.Controls.Count - 1;
                    }
                    flowLayoutPanel.Controls[selectedIndex].Select();
                    this.ScrollToControl(flowLayoutPanel.Controls[selectedIndex]);
                    return true;
                }
                if (keyData == Keys.Left)
                {
                    if (parent != null)
                    {
                        parent.AutoCompleteHashtagFocused = false;
                        parent.Focus();
                    }
                    return true;
                }
                else if (keyData == Keys.Return)
                {
                    if (parent != null)
                    {
                        selected = true;
                        // The tag passed back is the bare text, without the leading # the row
                        // displays.
                        parent.AutoCompleteHashtag(((HashtagControl)flowLayoutPanel.Controls[selectedIndex]).Hashtag);
                    }
                    return true;
                }
                // Every other command key is swallowed while rows are shown.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void AutoCompleteForm_Activated(object sender, EventArgs e)
        {
            SetActiveColor();
        }

        private void AutoCompleteForm_Deactivate(object sender, EventArgs e)
        {
            SetDefaultColor();
            // Losing activation hides the popup only while the parent marks it as focused and no
            // row has been picked; after Return, selected keeps it visible here.
            if (parent.AutoCompleteHashtagFocused && !selected)
            {
                this.HideForm();
                parent.AutoCompleteHashtagFocused = false;
            }
        }

        private void SetActiveColor()
        {
            this.Opacity = AlveRioSkin.HashAutoCompleteActiveOpacity;
        }

        private void SetDefaultColor()
        {
            this.Opacity = AlveRioSkin.HashAutoCompleteDeactiveOpacity;
        }

        private void AutoCompleteForm_Leave(object sender, EventArgs e)
        {
            SetDefaultColor();
        }

        private void AutoCompleteForm_Enter(object sender, EventArgs e)
        {
            SetActiveColor();
        }

        private void AutoCompleteForm_Load(object sender, EventArgs e)
        {

        }

        private void flowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        public void AddHashtags(List<String> hashtags)
        {
            // Each incoming tag is moved to or inserted at the front, so the history stays
            // newest-first without duplicates and the last tag in the argument ends up first.
            // Example: history [a, b, c] with input [b, d] gives [b, a, c], then [d, b, a, c].
            for (int i = 0; i < hashtags.Count; i++)
            {
                if (hashtagList.Contains(hashtags[i]))
                {
                    hashtagList.Remove(hashtags[i]);
                }
                hashtagList.Insert(0, hashtags[i]);
                int num = hashtagList.Count;
                // Caps the history at 20 entries; removing at index 20 once per extra entry drops
                // the oldest ones from the end.
                if (num > 20)
                {
                    for (int j = 20; j < num; j++)
                    {
                        hashtagList.RemoveAt(20);
                    }
                }
            }
            Properties.Settings.Default.Hashtags = hashtagList;
        }

        public List<String> SearchHashList(String hashtag)
        {
            List<String> list = new List<String>();
            // A null or empty fragment returns the whole history in its newest-first order.
            if (hashtag == null)
            {
                list.AddRange(hashtagList.Cast<String>());
                return list;
            }
            if (hashtag.Length <= 0)
            {
                list.AddRange(hashtagList.Cast<String>());
                return list;
            }
            // An exact, case-sensitive match returns no suggestions, so ShowForm hides the popup
            // once a full known tag is typed.
            if (hashtagList.Contains(hashtag))
            {
                return list;
            }
            for (int i = 0; i < hashtagList.Count; i++)
            {
                // Prefix matching ignores case using the current culture, so "Win" matches
                // "windows".
                if (hashtagList[i].StartsWith(hashtag, true, null))
                {
                    list.Add(hashtagList[i]);
                }
            }
            return list;
        }
    }
}

/*
 * A borderless top-most popup lists friend candidates for an EditForm and lets the keyboard pick
 * one. ShowForm rebuilds the list from FriendControl instances, sizes the window to at most four
 * rows and then shows or hides it. ProcessCmdKey then moves the selection, hands focus back to the
 * editor, or sends the chosen screen name to EditForm.AutoComplete. On Deactivate the editor's
 * AutoCompleteFocused flag and the selected field together decide whether losing focus hides the
 * popup. Opacity switches between two skin values as the form gains and loses activation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    public class AutoCompleteForm : Form
    {
        /// <summary>
        /// Rows visible at once; longer lists scroll inside the form.
        /// </summary>
        private const int MAX_COUNT = 4;

        /// <summary>
        /// Index into flowLayoutPanel.Controls of the highlighted row, kept between ShowForm calls
        /// unless it falls out of range.
        /// </summary>
        private int selectedIndex;
        private EditForm parent;
        private bool mension;
        /// <summary>
        /// Set when Return chooses a row so the next Deactivate leaves the popup visible; cleared
        /// by ShowForm.
        /// </summary>
        private bool selected;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;

        public AutoCompleteForm()
        {
            InitializeComponent();

            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            this.BackColor = AlveRioSkin.AccountAutoCompleteBackColor;
            if (AlveRioSkin.AccountAutoCompleteBackgroundImage != null)
            {
                // A new Bitmap copy of the skin image serves as the background.
                this.BackgroundImage = new System.Drawing.Bitmap(AlveRioSkin.AccountAutoCompleteBackgroundImage);
                this.BackgroundImageLayout = AlveRioSkin.AccountAutoCompleteBackgroundImageLayout;
            }

            this.selectedIndex = 0;
            this.selected = false;
            this.SetDefaultColor();
        }

        public void SetParent(EditForm parent)
        {
            this.parent = parent;
            // Moves the popup to the point the editor supplies without touching the list.
            this.Location = this.parent.AutoCompleteLocation;
        }

        public void ShowForm(List<Friend> friendList, EditForm parent)
        {
            this.parent = parent;
            this.selected = false;

            // Each FriendControl is cleared before removal, because the rows come from Friend
            // objects and are added again on later calls.
            for (int i = 0; i < this.flowLayoutPanel.Controls.Count; ++i)
            {
                if (this.flowLayoutPanel.Controls[i] is FriendControl)
                {
                    (this.flowLayoutPanel.Controls[i] as FriendControl).Clear();
                }
            }

            this.flowLayoutPanel.Controls.Clear();
            // AutoCompleteLocation is read again on every call, so the popup follows the editor's
            // current value.
            this.Location = this.parent.AutoCompleteLocation;

            FriendControl fc;

            foreach (Friend friend in friendList)
            {
                fc = friend.Control;
                fc.Mension = parent.Mension;
                this.flowLayoutPanel.Controls.Add(fc);
            }

            // An empty friend list hides the popup instead of showing an empty window.
            if (this.flowLayoutPanel.Controls.Count > 0)
            {
                this.Show();

                if (this.selectedIndex >= this.flowLayoutPanel.Controls.Count)
                {
                    this.selectedIndex = 0;
                }

                // Sizing takes every row to be as tall and wide as the first. With 40 px rows, 3
                // friends give a 120 px form; 6 friends give a 160 px form over a 240 px panel,
                // plus the scroll bar width so the bar does not cover the rows.
                if (this.flowLayoutPanel.Controls.Count <= MAX_COUNT)
                {
                    this.Height
                        = this.flowLayoutPanel.Controls[0].Height * this.flowLayoutPanel.Controls.Count;
                    this.flowLayoutPanel.Height = this.Height;

                    this.Width = this.flowLayoutPanel.Controls[0].Width;
                }
                else
                {
                    this.Height
                        = this.flowLayoutPanel.Controls[0].Height * MAX_COUNT;
                    this.flowLayoutPanel.Height
                        = this.flowLayoutPanel.Controls[0].Height * this.flowLayoutPanel.Controls.Count;
                    this.Width
                        = this.flowLayoutPanel.Controls[0].Width + SystemInformation.VerticalScrollBarWidth;
                }

                // Highlights the remembered row, or row 0 after the reset above.
                this.flowLayoutPanel.Controls[this.selectedIndex].Select();
            }
            else
            {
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
            if (!this.IsDisposed)
            {
                this.Focus();
            }
        }

        /// <summary>
        /// While the list has rows every command key is consumed and goes no further; with no rows
        /// keys get the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (this.flowLayoutPanel.Controls.Count > 0)
            {
                if (keyData == Keys.Down)
                {
                    // Down past the last row wraps to row 0 and Up above row 0 wraps to the last
                    // row; ScrollToControl keeps the new row among the visible four.
                    ++this.selectedIndex;
                    if (this.selectedIndex >= this.flowLayoutPanel.Controls.Count)
                    {
                        this.selectedIndex = 0;
                    }
                    this.flowLayoutPanel.Controls[this.selectedIndex].Select();
                    this.ScrollToControl(this.flowLayoutPanel.Controls[this.selectedIndex]);
                    return true;
                }
                else if (keyData == Keys.Up)
                {
                    --this.selectedIndex;
                    if (this.selectedIndex < 0)
                    {
                        this.selectedIndex = this.flowLayoutPanel.Controls.Count - 1;
                    }
                    this.flowLayoutPanel.Controls[this.selectedIndex].Select();
                    this.ScrollToControl(this.flowLayoutPanel.Controls[this.selectedIndex]);
                    return true;
                }
                else if (keyData == Keys.Left)
                {
                    if (this.parent != null)
                    {
                        // Clears the editor's flag before handing focus back, so the Deactivate
                        // that follows does not hide the popup.
                        this.parent.AutoCompleteFocused = false;
                        this.parent.Focus();
                    }
                    return true;
                }
                else if (keyData == Keys.Return)
                {
                    if (this.parent != null)
                    {
                        // Marks the choice before passing the row's ScreenName to the editor, so
                        // Deactivate neither hides the popup nor clears the editor's flag.
                        this.selected = true;
                        this.parent.AutoComplete((this.flowLayoutPanel.Controls[this.selectedIndex] as FriendControl).ScreenName);
                    }
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }        
        }

        private void AutoCompleteForm_Activated(object sender, EventArgs e)
        {
            this.SetActiveColor();
        }

        private void AutoCompleteForm_Deactivate(object sender, EventArgs e)
        {
            this.SetDefaultColor();

            // Losing activation hides the popup only when the editor expected focus here and no
            // row was chosen, and then resets that flag.
            if (this.parent.AutoCompleteFocused && !this.selected)
            {
                this.HideForm();
                this.parent.AutoCompleteFocused = false;
            }
        }

        private void SetActiveColor()
        {
            // Active and inactive opacity values both come from the skin.
            this.Opacity = AlveRioSkin.AccountAutoCompleteActiveOpacity;
        }

        private void SetDefaultColor()
        {
            this.Opacity = AlveRioSkin.AccountAutoCompleteDeactiveOpacity;
        }

        private void AutoCompleteForm_Leave(object sender, EventArgs e)
        {
            this.SetDefaultColor();
        }

        private void AutoCompleteForm_Enter(object sender, EventArgs e)
        {
            this.SetActiveColor();
        }

        private object syncObject = new object();

        public bool Mension
        {
            get
            {
                return this.mension;
            }
            set
            {
                this.mension = value;
            }
        }

        private void flowLayoutPanel_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoCompleteForm));
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();

            // flowLayoutPanel
            this.flowLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.MinimumSize = new System.Drawing.Size(200, 44);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(200, 44);
            this.flowLayoutPanel.TabIndex = 0;
            this.flowLayoutPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayoutPanel_Paint);

            // AutoCompleteForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(200, 220);
            this.Controls.Add(this.flowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximumSize = new System.Drawing.Size(240, 220);
            this.MinimumSize = new System.Drawing.Size(200, 44);
            this.Name = "AutoCompleteForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "AutoCompleteForm";
            this.TopMost = true;
            this.Deactivate += new System.EventHandler(this.AutoCompleteForm_Deactivate);
            this.Activated += new System.EventHandler(this.AutoCompleteForm_Activated);
            this.Enter += new System.EventHandler(this.AutoCompleteForm_Enter);
            this.Leave += new System.EventHandler(this.AutoCompleteForm_Leave);
            this.ResumeLayout(false);
        }
    }
}

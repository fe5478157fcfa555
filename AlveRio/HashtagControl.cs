/*
 * One selectable row of the hashtag popup: it shows the tag with a leading #, keeps the bare tag
 * for the Hashtag property, and colours its background while it holds focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    public partial class HashtagControl : UserControl
    {
        /// <summary>
        /// Copied from the edit form; picks the highlight colour used in HashtagControl_Enter.
        /// </summary>
        private bool mension;
        private String hashtag;


        public String Hashtag
        {
            get 
            {
                return hashtag;
            }
        }
        
        public bool Mension
        {
            get {
                return mension;
            }
            set {
                mension = value;
            }
        }

        public HashtagControl(String hashtag)
        {
            InitializeComponent();
            this.hashtagLabel.ForeColor = AlveRioSkin.HashAutoCompleteForeColor;
            // TabStop lets the popup's Select calls move focus onto this row, which raises Enter
            // and Leave.
            this.TabStop = true;
            this.hashtag = hashtag;
            // Only the label gets the #; Hashtag returns the text as passed in.
            hashtagLabel.Text = "#" + hashtag;
        }

        private void HashtagControl_Enter(object sender, EventArgs e)
        {
            if (mension)
            {
                this.BackColor = AlveRioSkin.HashAutoCompleteMensionSelectColor;
            }
            else
            {
                this.BackColor = AlveRioSkin.HashAutoCompleteSelectColor;
            }
        }

        private void HashtagControl_Leave(object sender, EventArgs e)
        {
            // Transparent lets the popup's background show through again once focus moves to
            // another row.
            this.BackColor = Color.Transparent;
        }

        private void HashtagControl_Load(object sender, EventArgs e)
        {

        }

        private void hashtagLabel_Click(object sender, EventArgs e)
        {

        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    public partial class HashtagControl : UserControl
    {
        /// <summary>
        /// Copied from the edit form; picks the highlight colour used in FriendControl_Enter.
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
            // Must be focusable: the popup moves between entries with Select(), and the highlight
            // comes from Enter and Leave.
            this.TabStop = true;
            this.hashtag = hashtag;
            // The stored tag has no '#'. Only the label shows it, and Hashtag returns the bare
            // text.
            hashtagLabel.Text = "#" + hashtag;
        }

        private void FriendControl_Enter(object sender, EventArgs e)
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

        private void FriendControl_Leave(object sender, EventArgs e)
        {
            this.BackColor = Color.Transparent;
        }

        private void FriendControl_Load(object sender, EventArgs e)
        {

        }

        private void hashtagLabel_Click(object sender, EventArgs e)
        {

        }
    }
}

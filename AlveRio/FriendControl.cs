using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// One row of the @name list: "@screenName" and the name. Selected, it takes the skin's
    /// select colour (the reply colour on a reply form).
    /// </summary>
    public class FriendControl : UserControl
    {
        private Label screenNameLabel = new Label();
        private Label nameLabel = new Label();

        public string ScreenName { get; private set; }

        public bool Mension { get; set; }

        public FriendControl(string screenName, string name)
        {
            this.ScreenName = screenName;
            this.screenNameLabel.Text = "@" + screenName;
            this.screenNameLabel.Font = new Font("MS UI Gothic", 12F);
            this.screenNameLabel.SetBounds(5, 3, 190, 20);
            this.nameLabel.Text = name;
            this.nameLabel.SetBounds(5, 25, 190, 16);
            this.screenNameLabel.ForeColor = this.nameLabel.ForeColor = AlveRioSkin.AccountAutoCompleteForeColor;
            this.Controls.Add(this.screenNameLabel);
            this.Controls.Add(this.nameLabel);
            this.BackColor = Color.Transparent;
            this.Margin = new Padding(0);
            this.Size = new Size(200, 44);
            this.TabStop = true;
            this.Enter += (sender, e) => this.BackColor = Mension ? AlveRioSkin.AccountAutoCompleteMensionSelectColor : AlveRioSkin.AccountAutoCompleteSelectColor;
            this.Leave += (sender, e) => this.Clear();
        }

        /// <summary>
        /// Takes the selection colour off before the row leaves the list.
        /// </summary>
        public void Clear()
        {
            this.BackColor = Color.Transparent;
        }
    }
}

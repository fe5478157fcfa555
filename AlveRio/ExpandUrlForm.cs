using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// A one-line popup that shows the expanded form of the short link under the mouse.
    /// </summary>
    public class ExpandUrlForm : Form
    {
        private Label urlLabel = new Label();

        public ExpandUrlForm()
        {
            this.urlLabel.AutoSize = true;
            this.urlLabel.Location = new Point(2, 2);
            this.Controls.Add(this.urlLabel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.BackColor = SystemColors.Info;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows url and fits the popup to it; "" clears it.
        /// </summary>
        public void SetUrl(string url)
        {
            this.urlLabel.Text = url;
            this.ClientSize = new Size(this.urlLabel.PreferredWidth + 4, this.urlLabel.PreferredHeight + 4);
        }
    }
}

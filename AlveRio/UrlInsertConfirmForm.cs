/*
 * Modal, borderless, topmost prompt that asks about inserting a URL and reports the pressed button
 * as a number. ShowConfirmDialog focuses the insert button and blocks in ShowDialog until one of
 * the three button handlers stores its code and closes the form, then returns that code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace AlveRio
{
    public partial class UrlInsertConfirmForm : Form
    {
        /// <summary>
        /// Result code: 0 as set by the constructor and the no-insert button, 1 for insert, 2 for
        /// update.
        /// </summary>
        private int iRet;

        public UrlInsertConfirmForm()
        {
            InitializeComponent();
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }
            this.BackColor = AlveRioSkin.UrlInsertBackColor;
            this.label1.ForeColor = AlveRioSkin.UrlInsertForeColor;
            this.label2.ForeColor = AlveRioSkin.UrlInsertForeColor;
            if (AlveRioSkin.UrlInsertBackgroundImage != null)
            {
                this.BackgroundImage = new Bitmap(AlveRioSkin.UrlInsertBackgroundImage);
                this.BackgroundImageLayout = AlveRioSkin.UrlInsertBackgroundImageLayout;
            }
            if (AlveRioSkin.UrlInsertTransparentKeyEnable)
            {
                this.TransparencyKey = AlveRioSkin.UrlInsertTransparentKey;
            }
            this.Opacity = AlveRioSkin.UrlInsertOpacity;
            iRet = 0;
        }

        public int ShowConfirmDialog(Form owner)
        {
            // With the insert button focused first, pressing Return chooses insert.
            this.insertButton.Select();
            this.ShowDialog(owner);

            return iRet;
        }

        private void InsertButton_Click(object sender, EventArgs e)
        {
            iRet = 1;
            Close();
        }

        private void NoInsertButton_Click(object sender, EventArgs e)
        {
            iRet = 0;
            Close();
        }

        private void UpdateButton_Click(object sender, EventArgs e)
        {
            iRet = 2;
            Close();

        }

        private void UrlInsertConfirmForm_Shown(object sender, EventArgs e)
        {
            // Runs once the window is shown and its Handle exists, passing that handle to
            // Program.SetForceForegroundWindow.
            Program.SetForceForegroundWindow(this.Handle);
        }
    }
}
